/*
 * Loads the Cutscene1 scene when this object enters a trigger collider named triggerElevator;
 * other triggers are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class Level1Logic : MonoBehaviour
{
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        String triggerName = other.name;
        if (String.Equals(triggerName, "triggerElevator"))
        {
            Application.LoadLevel("Cutscene1");
        }
    }
}
