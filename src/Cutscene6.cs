/*
 * Runs the final cutscene: a dialogue, a white flash that changes the set, a particle beam the
 * target character walks into, and an end screen with the title logo. FlashWhite switches several
 * scene objects and sounds at once and starts a fade. Update carries out that fade, lowering the
 * white overlay's alpha until it is gone and then resetting it. Update handles only Escape here,
 * with no Return shortcut and no scene load.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene6 : MonoBehaviour
{   
    public GUITexture dialogueBox;
    public GUIText dialogueText;
    public GUITexture whiteScreen;
    public GUITexture titleLogo;
    /// <summary>
    /// True while the white overlay is fading out; FlashWhite sets it and Update clears it.
    /// </summary>
    public bool whiteFading = false;
    public GUITexture scanLines;
    public GameObject gardenCap;
    public Light finalLight;
    public GameObject fakeWall;
    public GameObject beam;
    public GameObject targetCharacter;
    public GUITexture[] portraits;
    
    public void Update()
    {
        if (whiteFading)
        {
            Color whiteColor = whiteScreen.color;
            // Alpha falls 1 per second, so a flash that starts at full opacity clears in about one
            // second.
            whiteColor.a = whiteScreen.color.a - 1 * Time.deltaTime;
            whiteScreen.color = whiteColor;
            if (whiteScreen.color.a <= 0)            
            {
                whiteFading = false;
                whiteScreen.enabled = false;    
                // Restoring alpha to 1 after hiding the overlay means the next FlashWhite or
                // EndGame shows it fully opaque rather than invisible.
                Color resetColor = whiteScreen.color;
                resetColor.a = 1;
                whiteScreen.color = resetColor;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();                               
        }
    }
    
    public void FlashWhite()
    {
        // The overlay appears at its current alpha in this call, and Update fades it from the next
        // frame on.
        whiteScreen.enabled = true;
        whiteFading = true;
        scanLines.enabled = false;
        // Sounds are looked up by name on each call; the ambient sound stops and the background
        // music starts in the same frame.
        GameObject.Find("soundFlash").audio.Play();
        gardenCap.renderer.enabled = false;    
        GameObject.Find("soundAmbient").audio.Stop();
        GameObject.Find("soundBGM").audio.Play();
        // The reveal turns on the final light and hides the garden cap and fake wall by disabling
        // only their renderers, so those objects stay in the scene.
        finalLight.light.enabled = true;    
        fakeWall.renderer.enabled = false;
    }
    
    public void StartParticles()
    {
        beam.particleEmitter.emit = true;
    }
    
    public void WalkIntoBeam()
    {
        targetCharacter.animation.Play("TargetLeave");   
    }
    
    public void EndGame()
    {
        // No fade is started here, so the overlay keeps whatever alpha Update last left it at,
        // which is 1 after any completed flash.
        whiteScreen.enabled = true;    
        titleLogo.enabled = true;
    }
    
    public void HideDialogue()
    {
        dialogueBox.enabled = false;
        dialogueText.enabled = false; 
        // Index 9 hides every portrait provided the array has fewer than ten entries.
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
        dialogueText.text = "MAN\nI killed her.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine2()
    {
        dialogueText.text = "RYUHEI\nNo you didn't.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine3()
    {
        dialogueText.text = "MAN\nWhat? I thought you were...";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine4()
    {
        dialogueText.text = "RYUHEI\nIt was an accident. You didn't mean to crash the car.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine5()
    {
        dialogueText.text = "MAN\nNO! I wanted her dead.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine6()
    {
        dialogueText.text = "RYUHEI\nYou were angry, you lost control. She forgives you.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine7()
    {
        dialogueText.text = "MAN\nHOW DO YOU KNOW THAT?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine8()
    {
        dialogueText.text = "RYUHEI\nWho do you think sent me?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine9()
    {
        dialogueText.text = "MAN\n...";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine10()
    {
        dialogueText.text = "RYUHEI\nIt's time for you to move on.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine11()
    {
        dialogueText.text = "MAN\nI... I thought... I... I see.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine12()
    {
        // DialogueLine11 and DialogueLine12 both use MAN's portrait 1, and DialogueLine13 and
        // DialogueLine14 both use RYUHEI's portrait 0, so the same face stays up across each pair.
        dialogueText.text = "MAN\nWill she be there?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(1);
    }
    
    public void DialogueLine13()
    {
        dialogueText.text = "RYUHEI\nI honestly can't tell you what happens next.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
    
    public void DialogueLine14()
    {
        dialogueText.text = "RYUHEI\nGood luck.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true; 
        showPort(0);
    }
}
