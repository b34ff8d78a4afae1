/*
 * Checks the teaser, intro and cutscene scripts against a built scene of named objects. Each test
 * makes the objects a script works on, calls the script's methods directly or by name through
 * SendMessage, and asserts on enabled flags, playing sounds and animations, colour alphas and the
 * level name that Application recorded. The theories run one body over several script types,
 * adding the component by its Type and setting its fields by reflection. Per-frame effects are
 * driven by setting Time.deltaTime and calling Update a counted number of times.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The teaser, the intro and the cutscenes.</summary>
public class CutsceneTests : SceneTest
{
    [Fact]
    public void TeaserLightsDimsCrashesAndLoadsIntro()
    {
        TeaserLight teaser = Make<TeaserLight>("Teaser");
        Light light = teaser.gameObject.AddComponent<Light>();
        AudioSource crash = Make<AudioSource>("soundTeaserCrash");
        teaser.Flashlight();
        Assert.Equal(0.5f, light.intensity);
        // Flashlight sets the intensity to 0.5, and one Update at deltaTime 0.2 leaves 0.3. The
        // check compares to four decimal places because 0.5f − 0.2f is not exactly 0.3f in float.
        Time.deltaTime = 0.2f;
        teaser.Update();
        Assert.Equal(0.3f, light.intensity, 4);
        teaser.PlayCrash();
        Assert.True(crash.isPlaying);
        teaser.LoadIntro();
        Assert.Equal("Intro", Application.loadedLevelName);
    }

    [Fact]
    public void IntroStartsOnTheFirstPlayerAndSwitchesCamerasMeshesAndPlayers()
    {
        IntroScript intro = Make<IntroScript>("Intro");
        intro.dialogueBox = Make<GUITexture>("dialogueBox");
        intro.dialogueText = Make<GUIText>("dialogueText");
        intro.titleBox = Make<GUITexture>("titleBox");
        intro.portraits = Portraits(2);
        intro.cameras = new Camera[5];
        for (int i = 0; i < 5; i++)
        {
            intro.cameras[i] = Make<Camera>("camera" + i);
        }
        intro.players = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            intro.players[i] = Make<Animation>("player" + i).gameObject;
        }
        Renderer v1 = Make<Renderer>("PlayerV1Mesh");
        Renderer v2 = Make<Renderer>("PlayerV2Mesh");
        Renderer v3 = Make<Renderer>("PlayerV3Mesh");

        // Start is called here by hand, like every script method in these tests. After it, the
        // dialogue is hidden, player 1 is inactive and only the V1 mesh renders.
        intro.Start();
        Assert.False(intro.dialogueBox.enabled || intro.dialogueText.enabled);
        AssertOnlyEnabled(intro.portraits, -1);
        Assert.False(intro.players[1].active);
        Assert.True(v1.enabled);
        Assert.False(v2.enabled || v3.enabled);

        // This direct call checks the mesh and walk changes of showCam2: V3 renders instead of V2,
        // and player 2 plays IntroWalk. The loop below calls it again in its turn.
        intro.showCam2();
        Assert.True(v3.enabled);
        Assert.False(v2.enabled);
        Assert.True(intro.players[2].animation.IsPlaying("IntroWalk"));
        // SendMessage reaches showCam1 to showCam5 by name, and showCamN leaves only camera N−1
        // enabled; for example, showCam3 leaves cameras[2].
        for (int shown = 0; shown < 5; shown++)
        {
            intro.SendMessage("showCam" + (shown + 1));
            AssertOnlyEnabled(intro.cameras, shown);
        }
        // Once all five cameras have been shown, V2 has replaced V1, and player 1 has taken over
        // from player 0 with IntroPlayerDrip playing.
        Assert.False(v1.enabled);
        Assert.True(v2.enabled);
        Assert.False(intro.players[0].active);
        Assert.True(intro.players[1].active);
        Assert.True(intro.players[1].animation.IsPlaying("IntroPlayerDrip"));

        intro.showTitle();
        Assert.True(intro.titleBox.enabled);
        intro.hideTitle();
        Assert.False(intro.titleBox.enabled);
        intro.StarGame();
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(typeof(IntroScript), 7)]
    [InlineData(typeof(Cutscene1), 5)]
    [InlineData(typeof(Cutscene2), 5)]
    [InlineData(typeof(Cutscene3), 5)]
    [InlineData(typeof(Cutscene4), 7)]
    [InlineData(typeof(Cutscene5), 3)]
    [InlineData(typeof(Cutscene6), 14)]
    public void DialogueLinesShowTheSpeakersTextAndPortraitAndHideDialogueHidesAll(Type type, int lines)
    {
        // The type comes from InlineData, so the component is added through the Type overload and
        // its fields are set by reflection. Type.GetField finds public fields only, so each scene
        // type needs public dialogueBox, dialogueText and portraits fields.
        Component scene = new GameObject("Director").AddComponent(type);
        GUITexture box = Make<GUITexture>("dialogueBox");
        GUIText text = Make<GUIText>("dialogueText");
        GUITexture[] portraits = Portraits(2);
        type.GetField("dialogueBox").SetValue(scene, box);
        type.GetField("dialogueText").SetValue(scene, text);
        type.GetField("portraits").SetValue(scene, portraits);
        // lines is the count of DialogueLine methods, DialogueLine1 to DialogueLineN. Each is
        // called by name through SendMessage, since no shared type declares them.
        for (int line = 1; line <= lines; line++)
        {
            scene.SendMessage("DialogueLine" + line);
            // The text must begin with one of the three speaker names, then a newline, then at
            // least one character of the line.
            Assert.Matches("^(RYUHEI|MARKUS|MAN)\n.", text.text);
            Assert.True(box.enabled && text.enabled);
            // RYUHEI's portrait is 0 and the other speaker's is 1.
            AssertOnlyEnabled(portraits, text.text.StartsWith("RYUHEI") ? 0 : 1);
        }
        scene.SendMessage("HideDialogue");
        Assert.False(box.enabled || text.enabled);
        AssertOnlyEnabled(portraits, -1);
    }

    [Theory]
    [InlineData(typeof(TeaserLight), "Level1")]
    [InlineData(typeof(IntroScript), "Level1")]
    [InlineData(typeof(Cutscene1), "Level2")]
    [InlineData(typeof(Cutscene2), "Level3")]
    [InlineData(typeof(Cutscene3), "Cutscene4")]
    [InlineData(typeof(Cutscene4), "Level4")]
    [InlineData(typeof(Cutscene5), "Level5")]
    [InlineData(typeof(Cutscene6), null)]
    public void ReturnSkipsToTheNextLevelAndEscapeQuits(Type type, string next)
    {
        GameObject director = Make<Light>("Director").gameObject;
        director.AddComponent(type);
        // The script type is known only at run time, so Update is reached through SendMessage
        // rather than a typed call.
        Action update = () => director.SendMessage("Update");
        // A frame with no key down must leave no level name recorded.
        update();
        Assert.Null(Application.loadedLevelName);
        Press(KeyCode.Return, update);
        // For Cutscene6, next is null. Application records a null name either when nothing is
        // loaded or when a level is loaded by an index that has no recorded name.
        Assert.Equal(next, Application.loadedLevelName);
        // Return loads a level without quitting; only Escape sets the quit flag.
        Assert.False(Application.quit);
        Press(KeyCode.Escape, update);
        Assert.True(Application.quit);
    }

    [Fact]
    public void Cutscene1DropsTheMonitorThenLoadsLevel2()
    {
        Cutscene1 scene = Make<Cutscene1>("Director");
        Animation monitor = Make<Animation>("Monitor");
        scene.DropMonitor();
        Assert.True(monitor.IsPlaying("MonitorDrop"));
        scene.LoadNextLevel();
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void Cutscene3ShowsTheMissingCardThenLoadsCutscene4()
    {
        Cutscene3 scene = Make<Cutscene3>("Director");
        AudioSource music = Make<AudioSource>("soundBGM");
        AudioSource scratch = Make<AudioSource>("soundScratch");
        scene.missingCard = Make<GUITexture>("missingCard");
        // Behaviour.enabled starts true, so the card is turned off first; that way the check at
        // 851 shows that showMissingCard enabled it.
        scene.missingCard.enabled = false;
        // The music is started so that the check at 849 shows showMissingCard stopped it.
        music.Play();
        scene.showMissingCard();
        Assert.False(music.isPlaying);
        Assert.True(scratch.isPlaying);
        Assert.True(scene.missingCard.enabled);
        scene.nextScene();
        Assert.Equal("Cutscene4", Application.loadedLevelName);
    }

    [Fact]
    public void Cutscene4SwitchesCamerasStartsTheFountainFadesPhotoAndBlack()
    {
        Cutscene4 scene = Make<Cutscene4>("Director");
        scene.cameras = new[] { Make<Camera>("camera0"), Make<Camera>("camera1") };
        // showCamera takes a zero-based index, and showCam2 leaves cameras[1] on.
        scene.showCamera(0);
        AssertOnlyEnabled(scene.cameras, 0);
        scene.showCam2();
        AssertOnlyEnabled(scene.cameras, 1);

        AudioSource fountainSound = Make<AudioSource>("soundFountain");
        scene.fountain = Make<ParticleEmitter>("Fountain").gameObject;
        scene.startFountain();
        Assert.True(fountainSound.isPlaying && scene.fountain.particleEmitter.emit);

        AudioSource photoSound = Make<AudioSource>("soundPhoto");
        scene.evidence = Make<GUITexture>("Evidence");
        scene.evidence.enabled = false;
        // Evidence starts at alpha 0.5. After fadePhoto and startFade, one Update takes evidence
        // to 0.47 and the black image to 0.1, both compared to four decimals.
        scene.evidence.color = new Color(1, 1, 1, 0.5f);
        scene.blackImage = Make<GUITexture>("Black");
        scene.showPhoto();
        Assert.True(photoSound.isPlaying && scene.evidence.enabled);
        scene.fadePhoto();
        scene.startFade();
        scene.Update();
        Assert.Equal(0.47f, scene.evidence.color.a, 4);
        Assert.Equal(0.1f, scene.blackImage.color.a, 4);
        // 0.5 falls below 0 on the 17th frame, and the fade stops there.
        for (int frame = 1; frame < 20; frame++)
        {
            scene.Update();
        }
        Assert.False(scene.photoFade);
        // 0.5 − 17 × 0.03 = −0.01, and the three updates after the fade stops leave the alpha
        // there (1 + 19 = 20 updates in all).
        Assert.Equal(-0.01f, scene.evidence.color.a, 4);
        scene.nextLevel();
        Assert.Equal("Level4", Application.loadedLevelName);
    }

    [Fact]
    public void Cutscene5MakesTheManJumpThenLoadsLevel5()
    {
        Cutscene5 scene = Make<Cutscene5>("Director");
        scene.targetMan = Make<Animation>("TargetMan").gameObject;
        scene.manJump();
        Assert.True(scene.targetMan.animation.IsPlaying("TargetJump"));
        scene.LoadNextLevel();
        Assert.Equal("Level5", Application.loadedLevelName);
    }

    [Fact]
    public void Cutscene6FlashesWhiteIntoTheFinalStateAndEndsOnTheTitle()
    {
        Cutscene6 scene = Make<Cutscene6>("Director");
        scene.whiteScreen = Make<GUITexture>("WhiteScreen");
        // Each of these objects starts disabled, so the check at 927 shows that FlashWhite turned
        // it on.
        scene.whiteScreen.enabled = false;
        scene.whiteScreen.color = new Color(1, 1, 1, 1);
        scene.titleLogo = Make<GUITexture>("TitleLogo");
        scene.titleLogo.enabled = false;
        scene.scanLines = Make<GUITexture>("ScanLines");
        scene.gardenCap = Make<Renderer>("GardenCap").gameObject;
        scene.finalLight = Make<Light>("FinalLight");
        scene.finalLight.enabled = false;
        scene.fakeWall = Make<Renderer>("FakeWall").gameObject;
        scene.beam = Make<ParticleEmitter>("Beam").gameObject;
        scene.targetCharacter = Make<Animation>("Target").gameObject;
        AudioSource flash = Make<AudioSource>("soundFlash");
        AudioSource ambient = Make<AudioSource>("soundAmbient");
        AudioSource music = Make<AudioSource>("soundBGM");
        // The ambient sound is started so that the check at 928 shows FlashWhite stopped it.
        ambient.Play();

        scene.FlashWhite();
        Assert.True(scene.whiteScreen.enabled && flash.isPlaying && music.isPlaying && scene.finalLight.enabled);
        Assert.False(scene.scanLines.enabled || scene.gardenCap.renderer.enabled || ambient.isPlaying || scene.fakeWall.renderer.enabled);
        // Steps of 0.25 are exact in float, so the alpha is compared without a precision: 1 − 0.25
        // = 0.75 after one Update.
        Time.deltaTime = 0.25f;
        scene.Update();
        Assert.Equal(0.75f, scene.whiteScreen.color.a);
        Assert.True(scene.whiteScreen.enabled);
        // Three more updates bring the alpha to 1 − 4 × 0.25 = 0. By then the white screen is off
        // and its alpha is back at 1.
        for (int frame = 0; frame < 3; frame++)
        {
            scene.Update();
        }
        Assert.False(scene.whiteScreen.enabled);
        Assert.Equal(1f, scene.whiteScreen.color.a);

        scene.StartParticles();
        Assert.True(scene.beam.particleEmitter.emit);
        scene.WalkIntoBeam();
        Assert.True(scene.targetCharacter.animation.IsPlaying("TargetLeave"));
        // EndGame followed by one Update must show the white screen and the title logo together.
        scene.EndGame();
        scene.Update();
        Assert.True(scene.whiteScreen.enabled && scene.titleLogo.enabled);
    }
}
