/*
 * Runs the first dialogue cutscene. Update polls the keyboard every frame, quitting on Escape and
 * skipping to the "Level2" scene on Return. The other public methods are entry points called from
 * outside this class: they show each spoken line, hide the box, drop the monitor or load the next
 * level. Each DialogueLine sets the text, shows the box and text, and picks one portrait through
 * showPort.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene1 : MonoBehaviour
{
    
    public GUITexture dialogueBox;
    public GUIText dialogueText;
    public GUITexture[] portraits;
    
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();                               
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("Level2");
        }        
    }

    public void DropMonitor()
    {
        // Looks the object up by name on every call and plays its "MonitorDrop" clip; if no active
        // object named "Monitor" exists, Find returns null and this line throws.
        GameObject.Find("Monitor").animation.Play("MonitorDrop");
    }
    
    public void LoadNextLevel()
    {
        Application.LoadLevel("Level2");    
    }
    
    public void HideDialogue()
    {
        dialogueBox.enabled = false;
        dialogueText.enabled = false;
        // Index 9 matches no slot unless the array holds ten or more portraits, so normally every
        // portrait is turned off.
        showPort(9);
    }
    
    public void showPort(int portNum)
    {
        for (int i = 0; i < portraits.Length; i++)
        {
            if (i == portNum)
            {
                portraits[i].enabled = true;
            }
            else
            {
                portraits[i].enabled = false;
            }
        }           
    }
    
    public void DialogueLine1()
    {
        dialogueText.text = "MAN\nWho told you where to find this place?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(1);
    }
    
    public void DialogueLine2()
    {
        dialogueText.text = "RYUHEI\nYou must have known someone would come?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(0);
    }
    
    public void DialogueLine3()
    {
        dialogueText.text = "MAN\nYou're wasting your time here.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(1);
    }
    
    public void DialogueLine4()
    {
        dialogueText.text = "RYUHEI\nI will find it you know. It's what I do.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(0);
    }
    
    public void DialogueLine5()
    {
        dialogueText.text = "MAN\nNothing good will come from this. My men will stop you.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(1);
    }
}
