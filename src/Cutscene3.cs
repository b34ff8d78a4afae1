/*
 * Runs a dialogue cutscene between RYUHEI and MARKUS. In Update, Escape quits and Return loads the
 * "Cutscene4" scene, the same scene nextScene loads. Methods called from outside show one line at
 * a time or hide the dialogue. showMissingCard stops the background music, plays a scratch sound
 * and reveals an overlay image.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene3 : MonoBehaviour
{
    
    public GUITexture dialogueBox;
    public GUIText dialogueText;
    public GUITexture[] portraits;
    public GUITexture missingCard;
    
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();                               
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("Cutscene4");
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
    
    public void HideDialogue()
    {
        dialogueBox.enabled = false;
        dialogueText.enabled = false;  
        showPort(9);
    }  
    
    public void DialogueLine1()
    {        
        // Here the portrait is chosen before the text is written, but both happen in the same
        // frame, so the order has no visible effect; RYUHEI uses portrait 0 and MARKUS portrait 1.
        showPort(0);
        dialogueText.text = "RYUHEI\nMarkus. I'm in the vault.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
    }
    
    public void DialogueLine2()
    {        
        showPort(1);
        dialogueText.text = "MARKUS\nHow does it look?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
    }
    
    public void DialogueLine3()
    {        
        showPort(0);
        dialogueText.text = "RYUHEI\nNot good. Laser fencing, defenesive turrets, motion sensors,\nthe works.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
    }
    
    public void DialogueLine4()
    {        
        showPort(1);
        dialogueText.text = "MARKUS\nI've got a plan. This is going to be quite tricky, and\npossibly very exciting.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
    }
    
    public void DialogueLine5()
    {        
        showPort(0);
        dialogueText.text = "RYUHEI\nOh great! Well let's hear it then.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
    }
    
    public void showMissingCard()
    {
        // Both sound objects are found by name on each call, and a missing one makes Find return
        // null so the audio access throws; the card stays visible because nothing here disables it
        // again.
        GameObject.Find("soundBGM").audio.Stop();   
        GameObject.Find("soundScratch").audio.Play();   
        missingCard.enabled = true;
    }
    
    public void nextScene()
    {
        Application.LoadLevel("Cutscene4");
    }
}
