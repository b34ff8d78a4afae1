/*
 * Shows a message in this object's GUIText for five seconds: ShowMessage writes the text and
 * restarts the timer, and Update counts it down and clears the text once it drops below zero.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpBox : MonoBehaviour
{
    public float timeOut;
    public bool displaying;
    public HelpBox()
    {
        this.timeOut = 0f;
        this.displaying = false;
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (this.displaying)
        {
            this.timeOut = this.timeOut - Time.deltaTime;
            if (this.timeOut < 0)
            {
                this.guiText.text = String.Empty;
                this.displaying = false;
            }
        }
    }
    public virtual void ShowMessage(String messageText)
    {
        this.guiText.text = messageText;
        this.timeOut = 5f;
        this.displaying = true;
    }
}
