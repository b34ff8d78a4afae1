/*
 * Runs level three's puzzle from the names of the trigger volumes entered. Five terminals,
 * triggerPC1 to triggerPC5, each give one code piece, triggerPanel lowers the fence once all five
 * are held, triggerDoor plays the vault door animation, and triggerVault loads Cutscene3. Each
 * terminal has its own flag so that its piece counts only once, and codeCount tallies the distinct
 * pieces for the panel check. Feedback goes to ShowMessage on the HelpMessage object by
 * SendMessage, with soundBeep3 for a new piece, soundBeep1 for the fence, and soundBeep2 for each
 * refusal or repeat.
 */
using System;
using UnityEngine;

[Serializable]
public class Level3Logic : MonoBehaviour
{
    /// <summary>
    /// One flag per terminal. It is set the first time its trigger is entered and is never cleared.
    /// </summary>
    public bool code1;
    public bool code2;
    public bool code3;
    public bool code4;
    public bool code5;
    public bool doorOpen;
    /// <summary>
    /// Raised only when a flag goes from false to true, so it stays between 0 and 5 and reaches 5
    /// only when all five flags are set.
    /// </summary>
    public int codeCount;
    public bool vaultOpen;
    public Level3Logic()
    {
        this.code1 = false;
        this.code2 = false;
        this.code3 = false;
        this.code4 = false;
        this.code5 = false;
        this.doorOpen = false;
        this.codeCount = 0;
        this.vaultOpen = false;
    }
    public virtual void Update()
    {
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        String triggerName = other.name;
        // Checked first, so entering the vault trigger loads Cutscene3 whatever the state of the
        // fence, the pieces or the vault.
        if (String.Equals(triggerName, "triggerVault"))
        {
            Application.LoadLevel("Cutscene3");
        }
        else
        {
            if (String.Equals(triggerName, "triggerPC1"))
            {
                if (!this.code1)
                {
                    this.code1 = true;
                    this.codeCount++;
                    GameObject.Find("soundBeep3").audio.Play();
                    // The number is the count so far, not the terminal's number: visiting
                    // triggerPC4 first reports Code Piece 1 Found.
                    GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece " + this.codeCount + " Found");
                }
                else
                {
                    // A repeat visit leaves codeCount unchanged and only plays the refusal beep
                    // with a notice.
                    GameObject.Find("soundBeep2").audio.Play();
                    GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece Already Collected");
                }
            }
            else
            {
                if (String.Equals(triggerName, "triggerPC2"))
                {
                    if (!this.code2)
                    {
                        this.code2 = true;
                        this.codeCount++;
                        GameObject.Find("soundBeep3").audio.Play();
                        // If triggerPC1 and triggerPC3 were already used, this reports Code Piece
                        // 3 Found.
                        GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece " + this.codeCount + " Found");
                    }
                    else
                    {
                        GameObject.Find("soundBeep2").audio.Play();
                        GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece Already Collected");
                    }
                }
                else
                {
                    if (String.Equals(triggerName, "triggerPC3"))
                    {
                        if (!this.code3)
                        {
                            this.code3 = true;
                            this.codeCount++;
                            GameObject.Find("soundBeep3").audio.Play();
                            // Terminal three follows the same rule, and the piece number it
                            // reports can be anything from 1 to 5 depending on visit order.
                            GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece " + this.codeCount + " Found");
                        }
                        else
                        {
                            GameObject.Find("soundBeep2").audio.Play();
                            GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece Already Collected");
                        }
                    }
                    else
                    {
                        if (String.Equals(triggerName, "triggerPC4"))
                        {
                            if (!this.code4)
                            {
                                this.code4 = true;
                                this.codeCount++;
                                GameObject.Find("soundBeep3").audio.Play();
                                GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece " + this.codeCount + " Found");
                            }
                            else
                            {
                                // Re-entering triggerPC4 after collecting its piece changes no
                                // state.
                                GameObject.Find("soundBeep2").audio.Play();
                                GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece Already Collected");
                            }
                        }
                        else
                        {
                            if (String.Equals(triggerName, "triggerPC5"))
                            {
                                if (!this.code5)
                                {
                                    this.code5 = true;
                                    this.codeCount++;
                                    GameObject.Find("soundBeep3").audio.Play();
                                    // If the other four pieces are already taken, this brings
                                    // codeCount to 5, the value the panel check needs.
                                    GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece " + this.codeCount + " Found");
                                }
                                else
                                {
                                    GameObject.Find("soundBeep2").audio.Play();
                                    GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Code Piece Already Collected");
                                }
                            }
                            else
                            {
                                if (String.Equals(triggerName, "triggerPanel"))
                                {
                                    if (!this.doorOpen)
                                    {
                                        // The exact match with 5 relies on codeCount never passing
                                        // five, which the per-terminal flags ensure.
                                        if (this.codeCount == 5)
                                        {
                                            // Set before the fence moves, so a second entry takes
                                            // the Fence Is Already Open branch and cannot lower
                                            // the fence another 5 units.
                                            this.doorOpen = true;
                                            // Lowers the fence by 5 units instead of hiding it.
                                            // For example, a fence at y 2 moves to y -3.
                                            // Vector3 is a struct, so the edited copy must be
                                            // assigned back to the transform to take effect.
                                            Vector3 fencePosition = GameObject.Find("Fence").transform.position;
                                            fencePosition.y = fencePosition.y - 5;
                                            GameObject.Find("Fence").transform.position = fencePosition;
                                            // soundBeep1 plays only here and marks the fence
                                            // opening.
                                            GameObject.Find("soundBeep1").audio.Play();
                                            GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Fence Opened");
                                        }
                                        else
                                        {
                                            // With, say, 3 pieces held, the fence stays up,
                                            // doorOpen stays false, and the panel can be tried
                                            // again later.
                                            GameObject.Find("soundBeep2").audio.Play();
                                            GameObject.Find("HelpMessage").SendMessage("ShowMessage", "5 Code Pieces Required To Open Fence");
                                        }
                                    }
                                    else
                                    {
                                        GameObject.Find("soundBeep2").audio.Play();
                                        GameObject.Find("HelpMessage").SendMessage("ShowMessage", "Fence Is Already Open");
                                    }
                                }
                                else
                                {
                                    if (String.Equals(triggerName, "triggerDoor"))
                                    {
                                        // vaultOpen makes the door animation and sound play only
                                        // on the first entry. Later entries do nothing and show no
                                        // message.
                                        if (!this.vaultOpen)
                                        {
                                            this.vaultOpen = true;
                                            GameObject.Find("Vault").animation.Play("VaultDoor");
                                            GameObject.Find("soundVault").audio.Play();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
