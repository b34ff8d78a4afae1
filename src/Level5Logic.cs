/*
 * Shows the player's thoughts as a GUIText that floats above this object on screen. Each of the
 * four TriggerLight volumes plays soundBong, sets a line of text, and passes the lit light along
 * the lights array. TriggerEnterGarden hides the text and TriggerEnd loads Cutscene6. Update
 * repositions the text only while it is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class Level5Logic : MonoBehaviour
{
    public GUIText thoughtText;
    public GameObject[] lights;
    public virtual void Start()
    {
        this.thoughtText.text = String.Empty;
        this.thoughtText.enabled = false;
    }
    public virtual void Update()
    {
        if (this.thoughtText.enabled)
        {
            // WorldToViewportPoint gives screen fractions from 0 to 1, which is the space that
            // GUIText positions use, so the text sits over this object.
            this.thoughtText.transform.position = Camera.main.WorldToViewportPoint(this.transform.position);
            Vector3 textPosition = this.thoughtText.transform.position;
            // Lifts the text by a tenth of the screen plus up to 0.01 of random jitter each frame.
            // An object at viewport y 0.5 puts the text between 0.6 and 0.61, so it trembles
            // slightly.
            textPosition.y = textPosition.y + (0.1f + UnityEngine.Random.Range(0f, 0.01f));
            this.thoughtText.transform.position = textPosition;
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        String triggerName = other.name;
        if (String.Equals(triggerName, "TriggerLight1"))
        {
            GameObject.Find("soundBong").audio.Play();
            this.thoughtText.text = "Leave me alone. I know what I did. That\'s why I\'m here.";
            this.thoughtText.enabled = true;
            // lights needs at least four entries. Each light trigger turns off the light matching
            // its own number and turns on the next one.
            this.lights[0].light.enabled = false;
            this.lights[1].light.enabled = true;
        }
        else
        {
            if (String.Equals(triggerName, "TriggerLight2"))
            {
                GameObject.Find("soundBong").audio.Play();
                this.thoughtText.text = "I locked it up but the memory is trapped in here with me.";
                this.thoughtText.enabled = true;
                this.lights[1].light.enabled = false;
                this.lights[2].light.enabled = true;
            }
            else
            {
                if (String.Equals(triggerName, "TriggerLight3"))
                {
                    GameObject.Find("soundBong").audio.Play();
                    this.thoughtText.text = "She was everything. I was nothing to her.";
                    this.thoughtText.enabled = true;
                    this.lights[2].light.enabled = false;
                    this.lights[3].light.enabled = true;
                }
                else
                {
                    if (String.Equals(triggerName, "TriggerLight4"))
                    {
                        GameObject.Find("soundBong").audio.Play();
                        this.thoughtText.text = "She deserved it. The pain, the slow death. That bitch.";
                        this.thoughtText.enabled = true;
                        // The last light trigger only turns lights[3] off and turns nothing on.
                        this.lights[3].light.enabled = false;
                    }
                    else
                    {
                        if (String.Equals(triggerName, "TriggerEnterGarden"))
                        {
                            // Disabling the text also stops Update from moving it.
                            this.thoughtText.enabled = false;
                        }
                        else
                        {
                            if (String.Equals(triggerName, "TriggerEnd"))
                            {
                                Application.LoadLevel("Cutscene6");
                            }
                        }
                    }
                }
            }
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        String triggerName = other.name;
        if (String.Equals(triggerName, "TriggerLight1"))
        {
        }
    }
}
