/*
 * Plays the second dialogue cutscene. In Update, Escape quits and Return jumps straight to the
 * "Level3" scene, the same scene LoadNextLevel loads. The other public methods are called from
 * outside this class in whatever order the scene drives. Each DialogueLine writes a line with the
 * speaker's name first, shows the box and picks a portrait, and HideDialogue clears them.
 */
using UnityEngine;

[System.Serializable]
public class Cutscene2 : MonoBehaviour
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
            Application.LoadLevel("Level3");
        }        
    }
    
    public void LoadNextLevel()
    {
        Application.LoadLevel("Level3");    
    }
    
    public void HideDialogue()
    {
        dialogueBox.enabled = false;
        dialogueText.enabled = false;
        showPort(9);
    }
    
    public void showPort(int portNum)
    {
        // Exactly one portrait stays lit, the one whose index equals portNum; any number outside
        // the array, such as 9 from HideDialogue with fewer than ten entries, turns every portrait
        // off.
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
        // The speaker name sits on its own first line before the \n break; MAN lines select
        // portrait 1 and RYUHEI lines portrait 0.
        dialogueText.text = "MAN\nWhat do you want from me? Money? I can give you money.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(1);
    }
    
    public void DialogueLine2()
    {
        dialogueText.text = "RYUHEI\nI want what's in the vault.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(0);
    }
    
    public void DialogueLine3()
    {
        dialogueText.text = "MAN\nWhy? Why would do this to me? Who told you?";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(1);
    }
    
    public void DialogueLine4()
    {
        dialogueText.text = "RYUHEI\nYou can't bury this forever.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(0);
    }
    
    public void DialogueLine5()
    {
        dialogueText.text = "MAN\nI will make you sure you regret this.";
        dialogueBox.enabled = true;
        dialogueText.enabled = true;
        showPort(1);
    }
}
