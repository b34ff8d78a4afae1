/*
 * Reacts to level two's trigger volumes by the name of the collider entered: triggerExit loads
 * Cutscene2, triggerKey collects the key card, and triggerElevator opens the lift. keyFound and
 * elevatorOpen make the pickup and the opening happen at most once, and the lift opens only after
 * the key has been found. Messages reach the HelpMessage object by SendMessage to its ShowMessage
 * method.
 */
using System;
using UnityEngine;

[Serializable]
public class Level2Logic : MonoBehaviour
{
    public bool keyFound;
    public bool elevatorOpen;
    public Level2Logic()
    {
        this.keyFound = false;
        this.elevatorOpen = false;
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        String triggerName = other.name;
        if (String.Equals(triggerName, "triggerExit"))
        {
            Application.LoadLevel("Cutscene2");
        }
        else
        {
            if (String.Equals(triggerName, "triggerKey"))
            {
                if (!this.keyFound)
                {
                    this.keyFound = true;
                    GameObject.Find("KeyCardMesh").renderer.enabled = false;
                    GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Key Card Collected");
                }
            }
            else
            {
                if (String.Equals(triggerName, "triggerElevator"))
                {
                    if (!this.elevatorOpen)
                    {
                        if (this.keyFound)
                        {
                            this.elevatorOpen = true;
                            GameObject.Find("Lift").animation.Play("OpenLift");
                            GameObject.Find("soundOpenDoors").audio.Play();
                        }
                        else
                        {
                            // Without the key the lift stays shut, and because elevatorOpen stays
                            // false this hint is shown again on every entry.
                            GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Key Card Required");
                        }
                    }
                }
            }
        }
    }
}
