using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part for Level 3: builds the objects that Level3Logic looks up, has the player
/// enter its triggers in turn with a few HelpBox frames between them, and prints what is shown.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Level3Logic level = new GameObject("Player").AddComponent<Level3Logic>();
        GameObject helpMessage = new GameObject("HelpMessage");
        GUIText helpText = helpMessage.AddComponent<GUIText>();
        HelpBox helpBox = helpMessage.AddComponent<HelpBox>();
        foreach (string sound in new[] { "soundBeep1", "soundBeep2", "soundBeep3", "soundVault" })
        {
            new GameObject(sound).AddComponent<AudioSource>();
        }
        Transform fence = new GameObject("Fence").transform;
        fence.position = new Vector3(0, 2, 0);
        new GameObject("Vault").AddComponent<Animation>();

        Console.WriteLine("Fence height: " + fence.position.y);
        string[] triggers =
        {
            "triggerPanel", "triggerPC1", "triggerPC2", "triggerPC3", "triggerPC4", "triggerPC5",
            "triggerPC2", "triggerPanel", "triggerDoor", "triggerVault",
        };
        Time.deltaTime = 1;
        foreach (string trigger in triggers)
        {
            level.OnTriggerEnter(new GameObject(trigger).AddComponent<Collider>());
            Console.WriteLine(trigger + ": " + (helpText.text.Length > 0 ? helpText.text : "(no message)"));
            // Six seconds of frames, so each message has timed out before the next trigger.
            for (int frame = 0; frame < 6; frame++)
            {
                helpBox.Update();
            }
        }
        Console.WriteLine("Fence height: " + fence.position.y);
        Console.WriteLine("Level asked for: " + Application.loadedLevelName);
    }
}
