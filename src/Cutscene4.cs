/*
 * Drives a cutscene with dialogue, camera cuts, a fountain particle effect and two timed image
 * fades. Update quits on Escape, loads "Level4" on Return, and advances whichever fade flags are
 * set. startFade and fadePhoto only raise those flags, so the fading itself happens over later
 * frames. showCamera and showPort each enable one array slot and disable the rest, and each
 * dialogue method pairs a line with a portrait.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene4 : MonoBehaviour
{    
    public GUITexture dialogueBox;
    public GUIText dialogueText;
    public Camera[] cameras;
    public GUITexture[] portraits;
    public GameObject fountain;
    public GUITexture evidence;
    /// <summary>
    /// Set by fadePhoto and cleared by Update once the evidence image's alpha drops below zero.
    /// </summary>
    public bool photoFade = false;
    public GUITexture blackImage;
    /// <summary>
    /// Set by startFade; Update clears it once the black overlay's alpha passes 1.
    /// </summary>
    public bool blackFade = false;
    
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();                               
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("Level4");
        }        
        if (photoFade)
        {
            Color evidenceColor = evidence.color;
            // Alpha falls 0.3 per second, so an image that starts fully opaque takes about 1 / 0.3
            // ≈ 3.3 seconds to reach zero.
            evidenceColor.a = evidence.color.a - 0.3f * Time.deltaTime;
            evidence.color = evidenceColor;
            // The check is strict, so on the last frame the alpha ends slightly below zero rather
            // than exactly at it.
            if (evidence.color.a < 0)
            {
                photoFade = false;
            }
        }  
        if (blackFade)
        {
            Color blackColor = blackImage.color;
            // Alpha rises 1 per second, so a black overlay that starts transparent turns opaque in
            // about one second.
            blackColor.a = blackImage.color.a + 1 * Time.deltaTime;
            blackImage.color = blackColor;
            if (blackImage.color.a > 1)
            {
                blackFade = false;
            }
        }
    }
    
    public void startFade()
    {
        blackFade = true;    
    }
    
    public void showCamera(int camNum)
    {
        // Every camera except the chosen index is disabled, so only that one renders; an index
        // outside the array disables every camera.
        for (int i = 0; i < cameras.Length; i++)
        {
            if (i == camNum)
            {
                cameras[i].enabled = true;
            }
            else
            {
                cameras[i].enabled = false;
            }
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
    
    public void showCam2()
    {
        // Index 1 is the second camera in the array.
        showCamera(1);
    }
    
    public void startFountain()
    {
        GameObject.Find("soundFountain").audio.Play();
        // Setting emit starts the legacy particle emitter spawning continuously, and nothing here
        // turns it off again.
        fountain.particleEmitter.emit = true;   
    }
    
    public void showPhoto()
    {
        GameObject.Find("soundPhoto").audio.Play();
        evidence.enabled = true;    
    }
    
    public void fadePhoto()
    {
        photoFade = true;   
    }
    
    public void nextLevel()
    {
        Application.LoadLevel("Level4");
    }
    
    public void DialogueLine1()
    {        
        dialogueText.text = "MAN\nWhy did you come here?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine2()
    {        
        dialogueText.text = "RYUHEI\nI want you to look at it.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine3()
    {        
        dialogueText.text = "MAN\nNo. I've seen it before.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine4()
    {        
        dialogueText.text = "RYUHEI\nYou went to a lot of trouble to hide this.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine5()
    {        
        dialogueText.text = "MAN\nAll I wanted was to be left alone.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine6()
    {        
        dialogueText.text = "RYUHEI\nLook at the picture!";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine7()
    {        
        dialogueText.text = "MAN\nNO! This is my world. I wont let you... Stop this!!!.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
}
