/*
 * Drives the intro scene. Start hides the dialogue, deactivates players[1] and leaves only the
 * PlayerV1Mesh renderer on, and Update lets Escape quit and Return skip to Level1. The public
 * steps turn on one camera or one portrait at a time through showCamera and showPort, show or hide
 * the title, swap which player mesh and player object are visible, and put each dialogue line in
 * the box with its speaker's portrait. HideDialogue, also run from Start, clears the box and
 * portraits until a dialogue line turns them back on.
 */
using System;
using UnityEngine;

[Serializable]
public class IntroScript : MonoBehaviour
{
    public GUITexture dialogueBox;
    public GUIText dialogueText;
    public GUITexture titleBox;
    public Camera[] cameras;
    public GameObject[] players;
    public GUITexture[] portraits;
    public virtual void Start()
    {
        this.HideDialogue();
        this.players[1].active = false;
        GameObject.Find("PlayerV1Mesh").renderer.enabled = true;
        GameObject.Find("PlayerV2Mesh").renderer.enabled = false;
        GameObject.Find("PlayerV3Mesh").renderer.enabled = false;
    }
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("Level1");
        }
    }
    public virtual void StarGame()
    {
        // Loads Level1 the same way the Return key does in Update.
        Application.LoadLevel("Level1");
    }
    public virtual void showCamera(int camNum)
    {
        // Enables only the camera whose index equals camNum and disables all others, so a camNum
        // outside the array leaves every camera off.
        for (int i = 0; i < this.cameras.Length; ++i)
        {
            if (i == camNum)
            {
                this.cameras[i].enabled = true;
            }
            else
            {
                this.cameras[i].enabled = false;
            }
        }
    }
    public virtual void showPort(int portNum)
    {
        // Works like showCamera for portraits, so an index that no portrait has hides all of them.
        for (int i = 0; i < this.portraits.Length; ++i)
        {
            if (i == portNum)
            {
                this.portraits[i].enabled = true;
            }
            else
            {
                this.portraits[i].enabled = false;
            }
        }
    }
    public virtual void showTitle()
    {
        this.titleBox.enabled = true;
    }
    public virtual void hideTitle()
    {
        this.titleBox.enabled = false;
    }
    public virtual void showCam1()
    {
        this.showCamera(0);
    }
    public virtual void showCam2()
    {
        GameObject.Find("PlayerV2Mesh").renderer.enabled = false;
        GameObject.Find("PlayerV3Mesh").renderer.enabled = true;
        this.players[2].animation.Play("IntroWalk");
        this.showCamera(1);
    }
    public virtual void showCam3()
    {
        this.showCamera(2);
    }
    public virtual void showCam4()
    {
        this.showCamera(3);
    }
    public virtual void showCam5()
    {
        GameObject.Find("PlayerV1Mesh").renderer.enabled = false;
        GameObject.Find("PlayerV2Mesh").renderer.enabled = true;
        // players[1] was deactivated in Start, so this is the step where it takes over from
        // players[0] and plays its clip.
        this.players[0].active = false;
        this.players[1].active = true;
        this.players[1].animation.Play("IntroPlayerDrip");
        this.showCamera(4);
    }
    public virtual void HideDialogue()
    {
        this.dialogueBox.enabled = false;
        this.dialogueText.enabled = false;
        // Index 9 hides every portrait only if the array has at most nine entries; a tenth
        // portrait would stay visible.
        this.showPort(9);
    }
    public virtual void DialogueLine1()
    {
        // Portrait 1 marks one speaker and portrait 0 the other. The odd-numbered lines use 1 and
        // the even-numbered lines use 0, and each line re-enables the box and text that
        // HideDialogue turned off.
        this.showPort(1);
        this.dialogueText.text = "MARKUS\nWe\'re nearly at the drop point. I hope you\'re ready for this.";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
    public virtual void DialogueLine2()
    {
        this.showPort(0);
        this.dialogueText.text = "RYUHEI\nOh come on. This one\'s going to be a breeze.";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
    public virtual void DialogueLine3()
    {
        this.showPort(1);
        this.dialogueText.text = "MARKUS\nJust stick to the plan. What we need should be\nin the server room on the 3rd floor.";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
    public virtual void DialogueLine4()
    {
        this.showPort(0);
        this.dialogueText.text = "RYUHEI\nYeah yeah, I know. With the \"touch\" power though\nwhat\'s going to stop me?.";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
    public virtual void DialogueLine5()
    {
        this.showPort(1);
        this.dialogueText.text = "MARKUS\nJust be careful with that. Taking over other people\'s\nbodies isn\'t as fun as it sounds.";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
    public virtual void DialogueLine6()
    {
        this.showPort(0);
        this.dialogueText.text = "RYUHEI\nOh well, no time to worry about it now. I\'m taking off.";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
    public virtual void DialogueLine7()
    {
        this.showPort(1);
        this.dialogueText.text = "MARKUS\nDon\'t fuck this up!";
        this.dialogueBox.enabled = true;
        this.dialogueText.enabled = true;
    }
}
