/*
 * Drives each level's logic component by calling its trigger and frame methods directly with named
 * colliders. Each test then checks what the player would notice: the loaded level name, the help
 * text, sounds and animations, lights, and the camera's pan target. Every test builds its scene
 * through the SceneTest helpers, which start from an empty scene, so objects are found by the
 * names given here, such as HelpMessage, Lift or soundBeep2. The help message test instead drives
 * the HelpBox frame by frame with a fixed deltaTime to check how long a message lasts.
 */
using UnityEngine;
using Xunit;

/// <summary>The levels' triggers and the help messages.</summary>
public class LevelTests : SceneTest
{
    [Fact]
    public void Level1ElevatorLoadsCutscene1()
    {
        Level1Logic level = Make<Level1Logic>("Player");
        level.OnTriggerEnter(Trigger("triggerKey"));
        // The key trigger by itself must not load a level, so the name is still null here; only
        // the elevator afterwards loads Cutscene1.
        Assert.Null(Application.loadedLevelName);
        level.OnTriggerEnter(Trigger("triggerElevator"));
        Assert.Equal("Cutscene1", Application.loadedLevelName);
    }

    [Fact]
    public void Level2ElevatorOpensOnceOnlyWithTheKeyCard()
    {
        Level2Logic level = Make<Level2Logic>("Player");
        GUIText help = HelpMessage();
        Renderer keyCard = Make<Renderer>("KeyCardMesh");
        Animation lift = Make<Animation>("Lift");
        AudioSource doors = Make<AudioSource>("soundOpenDoors");

        level.OnTriggerEnter(Trigger("triggerElevator"));
        Assert.Equal("Key Card Required", help.text);
        // Entering the elevator before the key only warns, and must start neither the OpenLift
        // animation nor the door sound.
        Assert.False(lift.IsPlaying("OpenLift") || doors.isPlaying);
        level.OnTriggerEnter(Trigger("triggerKey"));
        Assert.False(keyCard.enabled);
        Assert.Equal("Key Card Collected", help.text);
        // Clearing the text makes a repeated pickup visible: the second key trigger must leave it
        // empty, so the card counts only once.
        help.text = "";
        level.OnTriggerEnter(Trigger("triggerKey"));
        Assert.Equal("", help.text);

        level.OnTriggerEnter(Trigger("triggerElevator"));
        Assert.True(lift.IsPlaying("OpenLift") && doors.isPlaying);
        // The sound is stopped first so the next entry shows whether the doors open again; they
        // must not, and no message appears.
        doors.Stop();
        level.OnTriggerEnter(Trigger("triggerElevator"));
        Assert.False(doors.isPlaying);
        Assert.Equal("", help.text);
        level.OnTriggerEnter(Trigger("triggerExit"));
        Assert.Equal("Cutscene2", Application.loadedLevelName);
    }

    [Fact]
    public void Level3FenceOpensOnlyWithAllFiveCodePieces()
    {
        Level3Logic level = Make<Level3Logic>("Player");
        GUIText help = HelpMessage();
        AudioSource beep1 = Make<AudioSource>("soundBeep1");
        AudioSource beep2 = Make<AudioSource>("soundBeep2");
        AudioSource beep3 = Make<AudioSource>("soundBeep3");
        AudioSource vaultSound = Make<AudioSource>("soundVault");
        Animation vault = Make<Animation>("Vault");
        Transform fence = new GameObject("Fence").transform;
        // The fence starts at height 2 so the later checks can tell that the panel lowered it to
        // -3 and that a second use did not move it.
        fence.position = new Vector3(0, 2, 0);

        level.OnTriggerEnter(Trigger("triggerPanel"));
        Assert.Equal("5 Code Pieces Required To Open Fence", help.text);
        Assert.True(beep2.isPlaying);
        // The warning plays beep2, and it is stopped here so that the later check on beep2 can
        // only be satisfied by the repeated pickup.
        beep2.Stop();
        int found = 0;
        // The pieces are taken out of order, 4, 1, 5, 2, 3, to show that the message counts how
        // many are found, not which ones: Code Piece 1 Found up to Code Piece 5 Found.
        foreach (int pc in new[] { 4, 1, 5, 2, 3 })
        {
            level.OnTriggerEnter(Trigger("triggerPC" + pc));
            // ++found runs before the concatenation, so the first pass expects Code Piece 1 Found.
            Assert.Equal("Code Piece " + ++found + " Found", help.text);
        }
        // The fifth piece plays beep3 rather than beep2.
        Assert.True(beep3.isPlaying);
        Assert.False(beep2.isPlaying);
        level.OnTriggerEnter(Trigger("triggerPC2"));
        Assert.Equal("Code Piece Already Collected", help.text);
        Assert.True(beep2.isPlaying);
        // Holding all five pieces does not move the fence; only using the panel does.
        Assert.Equal(2f, fence.position.y);

        level.OnTriggerEnter(Trigger("triggerPanel"));
        Assert.Equal("Fence Opened", help.text);
        Assert.True(beep1.isPlaying);
        Assert.Equal(-3f, fence.position.y);
        level.OnTriggerEnter(Trigger("triggerPanel"));
        Assert.Equal("Fence Is Already Open", help.text);
        Assert.Equal(-3f, fence.position.y);

        level.OnTriggerEnter(Trigger("triggerDoor"));
        Assert.True(vault.IsPlaying("VaultDoor") && vaultSound.isPlaying);
        vaultSound.Stop();
        level.OnTriggerEnter(Trigger("triggerDoor"));
        Assert.False(vaultSound.isPlaying);
        level.OnTriggerEnter(Trigger("triggerVault"));
        Assert.Equal("Cutscene3", Application.loadedLevelName);
    }

    [Fact]
    public void Level4ShowsVideoNumbersAndPansBackOnce()
    {
        Level4Logic level = Make<Level4Logic>("Player");
        level.videoText = Make<GUIText>("VideoText");
        // Over 300 frames the pattern accepts only VIDEO followed by a number from 0 to 98 with no
        // leading zero, for example VIDEO 7 or VIDEO 98, but not VIDEO 99 or VIDEO 07.
        for (int frame = 0; frame < 300; frame++)
        {
            level.Update();
            Assert.Matches("^VIDEO ([0-9]|[1-8][0-9]|9[0-8])$", level.videoText.text);
        }
        CameraPan pan = MainCamera(new Vector3(0, 10, 10));
        level.OnTriggerEnter(Trigger("triggerPanBack"));
        // With the camera at height 10, the first pan back sets the destination height to 25.
        Assert.Equal(25f, pan.destY);
        // The camera is moved to 20 and the trigger is entered again; destY must stay 25, so the
        // pan back happens once.
        pan.transform.position = new Vector3(0, 20, 10);
        level.OnTriggerEnter(Trigger("triggerPanBack"));
        Assert.Equal(25f, pan.destY);
        level.OnTriggerEnter(Trigger("triggerEnd"));
        Assert.Equal("Cutscene5", Application.loadedLevelName);
    }

    [Fact]
    public void Level5LightsPassOnWithThoughtsThatFollowThePlayer()
    {
        Level5Logic level = Make<Level5Logic>("Player");
        level.thoughtText = Make<GUIText>("ThoughtText");
        level.lights = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            level.lights[i] = Make<Light>("light" + i).gameObject;
            // Only light0 starts lit, so each light trigger can be checked to pass the light on to
            // the next one.
            level.lights[i].light.enabled = i == 0;
        }
        AudioSource bong = Make<AudioSource>("soundBong");
        MainCamera(new Vector3(0, 10, 10));

        level.Start();
        // Start hides the thought text until the first light trigger.
        Assert.False(level.thoughtText.enabled);
        level.OnTriggerEnter(Trigger("TriggerLight1"));
        Assert.True(bong.isPlaying && level.thoughtText.enabled);
        Assert.StartsWith("Leave me alone.", level.thoughtText.text);
        Assert.True(!level.lights[0].light.enabled && level.lights[1].light.enabled);
        level.Update();
        Vector3 shown = level.thoughtText.transform.position;
        // After one Update the thought text sits at viewport x 0.5 and between 0.6 and 0.61 on y,
        // allowing 1e-4 for rounding.
        Assert.Equal(0.5f, shown.x, 4);
        Assert.InRange(shown.y, 0.6f - 1e-4f, 0.61f + 1e-4f);

        level.OnTriggerEnter(Trigger("TriggerLight2"));
        level.OnTriggerEnter(Trigger("TriggerLight3"));
        Assert.True(!level.lights[2].light.enabled && level.lights[3].light.enabled);
        level.OnTriggerEnter(Trigger("TriggerLight4"));
        Assert.StartsWith("She deserved it.", level.thoughtText.text);
        // The fourth trigger leaves all four lights off, including light3, which the third trigger
        // turned on.
        Assert.All(level.lights, light => Assert.False(light.light.enabled));

        level.OnTriggerEnter(Trigger("TriggerEnterGarden"));
        Assert.False(level.thoughtText.enabled);
        // After the garden trigger the text is hidden and no longer follows: moving the player to
        // x 3 leaves it where it was last shown.
        level.transform.position = new Vector3(3, 0, 0);
        level.Update();
        Assert.Equal(shown, level.thoughtText.transform.position);
        level.OnTriggerEnter(Trigger("TriggerEnd"));
        Assert.Equal("Cutscene6", Application.loadedLevelName);
    }

    [Fact]
    public void HelpMessageStaysFiveSecondsAndANewOneRestartsThem()
    {
        GUIText help = HelpMessage();
        help.SendMessage("ShowMessage", "First");
        // With deltaTime 1, each Update counts as one second, and after four seconds First is
        // still shown.
        Time.deltaTime = 1;
        for (int second = 0; second < 4; second++)
        {
            help.SendMessage("Update");
        }
        Assert.Equal("First", help.text);
        // A new message restarts the count: five seconds later Second is still shown, which is
        // nine seconds after First, and the sixth Update clears it.
        help.SendMessage("ShowMessage", "Second");
        for (int second = 0; second < 5; second++)
        {
            help.SendMessage("Update");
        }
        Assert.Equal("Second", help.text);
        help.SendMessage("Update");
        Assert.Equal("", help.text);
    }
}
