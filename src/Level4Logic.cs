/*
 * Each frame writes VIDEO and a random whole number from 0 to 98 into videoText, since the integer
 * Random.Range excludes its upper bound. The triggerPanBack trigger sends PanBack to the main
 * camera once, passing a height 15 units above the camera's current y, and triggerEnd loads
 * Cutscene5.
 */
using System;
using UnityEngine;

[Serializable]
public class Level4Logic : MonoBehaviour
{
    public bool panBackDone;
    public GUIText videoText;
    public Level4Logic()
    {
        this.panBackDone = false;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        this.videoText.text = "VIDEO " + UnityEngine.Random.Range(0, 99);
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        String triggerName = other.name;
        if (String.Equals(triggerName, "triggerPanBack"))
        {
            if (!this.panBackDone)
            {
                Camera.main.SendMessage("PanBack", Camera.main.transform.position.y + 15);
                this.panBackDone = true;
            }
        }
        else
        {
            if (String.Equals(triggerName, "triggerEnd"))
            {
                Application.LoadLevel("Cutscene5");
            }
        }
    }
}
