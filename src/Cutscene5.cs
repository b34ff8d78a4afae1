/*
 * Plays a short cutscene. Update quits on Escape and loads "Level5" on Return. Methods called from
 * outside this class show three dialogue lines, hide the box, load the next level or make the
 * target character jump.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene5 : MonoBehaviour
{
    
    public GUITexture dialogueBox;
    public GUIText dialogueText;
    public GameObject targetMan;
    public GUITexture[] portraits;
    
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();                               
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("Level5");
        }        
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
    public void LoadNextLevel()
    {
        Application.LoadLevel("Level5");    
    }
    
    public void manJump()
    {
        // Plays the "TargetJump" clip on the assigned object's legacy Animation component.
        targetMan.animation.Play("TargetJump");    
    }
    
    public void HideDialogue()
    {
        dialogueBox.enabled = false;
        dialogueText.enabled = false; 
        // Passing 9 switches off every portrait as long as fewer than ten are assigned.
        showPort(9);
    }
    
    public void DialogueLine1()
    {
        // Each line sets the text, shows the box and text, then picks portrait 1 for MAN or
        // portrait 0 for RYUHEI.
        dialogueText.text = "MAN\nThis is it. This is where I killed her.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine2()
    {        
        dialogueText.text = "RYUHEI\n...";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine3()
    {        
        dialogueText.text = "MAN\nGoodbye.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
}
