/*
 * Checks the camera's following and pan back, the player's walking, falling and key handling, and
 * the bubble that lets the player take over a Controllable guard. It also covers the guard's walk
 * home and patrol, and the Stealth signal drain. BodySwapScene and BlowBubble build the shared
 * setup: a floor, a camera following the player, and a guard whose feet start at the given point,
 * then one Jump frame and six Update frames that blow and end the bubble. BodySwapScene sets the
 * fields player, guard and pan, and the body swap tests read them afterwards. Input is set through
 * Input.axes and the Press helpers, one frame at a time.
 */
using UnityEngine;
using Xunit;

/// <summary>The camera, the player, the body swap, guards, their walk home and stealth.</summary>
public class MovementTests : SceneTest
{
    private PlayerWalk player;
    private EnemyPatrol guard;
    private CameraPan pan;

    /// <summary>
    /// A floor, the main camera following the player at the origin, and a Controllable guard
    /// patrolling from guardFeet toward -z.
    /// </summary>
    private void BodySwapScene(Vector3 guardFeet)
    {
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(40, 1, 40));
        pan = MainCamera(new Vector3(0, 10, 10));
        player = Body<PlayerWalk>("Player", Vector3.zero);
        player.gameObject.AddComponent<AI_path>();
        player.weaponSphere = Make<AudioSource>("WeaponSphere").gameObject;
        // The bubble starts hidden, so BlowBubble can check that Jump shows it.
        player.weaponSphere.AddComponent<Renderer>().enabled = false;
        player.thoughtText = Make<GUIText>("ThoughtText");
        guard = Body<EnemyPatrol>("CharacterGuard1", guardFeet);
        // The Controllable tag is set on every body that the bubble is expected to take over in
        // these tests.
        guard.gameObject.tag = "Controllable";
        guard.visionCone = new GameObject("VisionMesh");
        // The guard patrols between its start and a point 6 units toward -z, so its first patrol
        // point is where it later walks home to.
        guard.patrolPoints = new[] { guard.transform.position, guard.transform.position + new Vector3(0, 0, -6) };
        // Start runs before the camera is told to follow the player, and one Update with no input
        // runs before any test sets input.
        player.Start();
        pan.FollowThis(player.gameObject);
        player.Update();
    }

    /// <summary>Jump, then the frames that grow the bubble from 0.5 past 6.</summary>
    private void BlowBubble()
    {
        // The Jump frame shows the bubble at scale 0.5 and plays its sound; the six frames after
        // it keep it shown, and it is hidden once they have run.
        Press("Jump", player.Update);
        Assert.True(player.weaponSphere.renderer.enabled && player.weaponSphere.audio.isPlaying);
        Assert.Equal(0.5f, player.weaponSphere.transform.localScale.x);
        for (int frame = 0; frame < 6; frame++)
        {
            Assert.True(player.weaponSphere.renderer.enabled);
            player.Update();
        }
        Assert.False(player.weaponSphere.renderer.enabled);
    }

    [Fact]
    public void CameraPansToKeepItsTargetInTheMiddleBandPansBackAndLocksZ()
    {
        pan = MainCamera(new Vector3(0, 10, 10));
        Transform target = new GameObject("Player").transform;
        target.position = new Vector3(-6, 0, -8);
        pan.followObject = target.gameObject;
        // The target starts at (-6, 0, -8), well off centre, and 100 frames give the pan time to
        // bring it into the band from 0.4 to 0.6 on viewport x and 0.35 to 0.45 on y.
        for (int frame = 0; frame < 100; frame++)
        {
            pan.Update();
        }
        Vector2 seen = Camera.main.WorldToViewportPoint(target.position);
        Assert.InRange(seen.x, 0.4f, 0.6f);
        Assert.InRange(seen.y, 0.35f, 0.45f);
        Vector3 settled = pan.transform.position;
        // The target lies to the left and toward -z, so the camera ends left of 0 and forward of
        // its start at z 10.
        Assert.True(settled.x < 0 && settled.z < 10);
        // Once the target is inside the band, another frame must not move the camera.
        pan.Update();
        Assert.Equal(settled, pan.transform.position);

        // PanBack to 5 above the current height moves up 0.5 on the first frame, and ten frames in
        // all reach the new height to 3 places.
        pan.SendMessage("PanBack", settled.y + 5);
        pan.Update();
        Assert.Equal(settled.y + 0.5f, pan.transform.position.y, 4);
        for (int frame = 1; frame < 10; frame++)
        {
            pan.Update();
        }
        Assert.Equal(settled.y + 5, pan.transform.position.y, 3);

        // With screenLock on and maxZ set to the current z, a target that would pan the camera
        // toward +z must leave z at maxZ on every frame.
        pan.screenLock = true;
        pan.maxZ = pan.transform.position.z;
        // Low on the screen, which pans the camera toward +z.
        target.position = new Vector3(target.position.x, 0, pan.maxZ - 6);
        for (int frame = 0; frame < 10; frame++)
        {
            pan.Update();
            Assert.Equal(pan.maxZ, pan.transform.position.z);
        }
    }

    [Fact]
    public void PlayerWalksFacingTheMoveFallsOffTheFloorAndReloadsTheLevel()
    {
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
        player = Body<PlayerWalk>("Player", Vector3.zero);
        player.Start();
        // Level2 is loaded first so the fall has a level to reload; loadCount is then 1.
        Application.LoadLevel("Level2");
        player.Update();
        // Five frames with Horizontal at 1 must end at x -3 and height 1, which is the centre of a
        // body 2 tall standing on the floor top at y 0.
        Input.axes["Horizontal"] = 1;
        for (int frame = 0; frame < 5; frame++)
        {
            player.Update();
        }
        Assert.Equal(-3f, player.transform.position.x, 4);
        Assert.Equal(1f, player.transform.position.y, 4);
        Vector3 before = player.transform.position;
        // Translate moves along the player's own forward, so a drop of 1 in x shows that the
        // player faces -x, the way it moved.
        player.transform.Translate(Vector3.forward);
        Assert.Equal(before.x - 1, player.transform.position.x, 4);

        // The walk carries on past the floor's edge at x -5; the loop stops at the first reload,
        // which must come only after the player drops below -30.
        for (int frame = 0; frame < 100 && Application.loadCount == 1; frame++)
        {
            player.Update();
        }
        Assert.True(player.transform.position.y < -30);
        Assert.Equal(2, Application.loadCount);
        Assert.Equal("Level2", Application.loadedLevelName);

        bool fullScreen = Screen.fullScreen;
        // F toggles full screen and Escape quits, each on a single pressed frame.
        Press(KeyCode.F, player.Update);
        Assert.NotEqual(fullScreen, Screen.fullScreen);
        Press(KeyCode.Escape, player.Update);
        Assert.True(Application.quit);
    }

    [Fact]
    public void BubbleTakesOverTheGuardWhoseBodyTheAxesMoveUntilJumpGivesItBack()
    {
        // The guard's feet are at x 2, within the 3 units the bubble reaches.
        BodySwapScene(new Vector3(2, 0, 0));
        BlowBubble();
        // Taking over stops the guard's patrol, hides its vision cone and makes the camera follow
        // it.
        Assert.False(guard.patrolEnabled);
        Assert.False(guard.visionCone.active);
        Assert.Same(guard.gameObject, pan.followObject);
        Assert.True(player.thoughtText.enabled);
        Assert.StartsWith("So quiet around here", player.thoughtText.text);
        Vector3 guardSeen = Camera.main.WorldToViewportPoint(guard.transform.position);
        // The thought text sits between 0.2 and 0.21 above the guard's viewport height, with 1e-4
        // for rounding.
        Assert.InRange(player.thoughtText.transform.position.y, guardSeen.y + 0.2f - 1e-4f, guardSeen.y + 0.21f + 1e-4f);

        // With Vertical at -1 the axes now move the guard from z 0 to z 3 in five frames, while
        // the player stays at z 0.
        Input.axes["Vertical"] = -1;
        for (int frame = 0; frame < 5; frame++)
        {
            player.Update();
        }
        Assert.Equal(3f, guard.transform.position.z, 4);
        Assert.Equal(0f, player.transform.position.z, 4);

        Input.axes.Clear();
        // Jump while the guard is taken hands control back: the vision cone returns, the camera
        // follows the player and the thought is hidden.
        Press("Jump", player.Update);
        Assert.True(guard.visionCone.active);
        Assert.Same(player.gameObject, pan.followObject);
        Assert.False(player.thoughtText.enabled);
    }

    [Fact]
    public void BodySwapRules()
    {
        // Nothing Controllable within 3 units: the bubble ends and the player keeps control.
        BodySwapScene(new Vector3(4, 0, 0));
        BlowBubble();
        // The guard at x 4 is out of reach, so it keeps patrolling and the camera stays on the
        // player.
        Assert.True(guard.patrolEnabled);
        Assert.Same(player.gameObject, pan.followObject);

        // A taken body that falls below -30 hands control back without reloading the level.
        guard.transform.position = new Vector3(2, 1, 0);
        BlowBubble();
        // Level2 is loaded once before the fall, so a loadCount of 1 afterwards shows that the
        // taken body's fall below -30 did not reload the level.
        Application.LoadLevel("Level2");
        guard.transform.position = new Vector3(2, -31, 0);
        player.Update();
        Assert.True(guard.visionCone.active);
        Assert.Same(player.gameObject, pan.followObject);
        Assert.False(player.thoughtText.enabled);
        Assert.Equal(1, Application.loadCount);

        // Of two Controllable bodies within 3 units, only the one taken stops and loses its vision.
        guard.transform.position = new Vector3(2, 1, 0);
        // The second guard at x -2 is also within 3 units; whichever one is taken, exactly one
        // vision cone is off, and only the followed guard has its patrol stopped.
        EnemyPatrol other = Body<EnemyPatrol>("CharacterGuard2", new Vector3(-2, 0, 0));
        other.gameObject.tag = "Controllable";
        other.visionCone = new GameObject("VisionMesh");
        BlowBubble();
        Assert.NotEqual(guard.visionCone.active, other.visionCone.active);
        Assert.Equal(pan.followObject == other.gameObject, !other.patrolEnabled);
    }

    [Fact]
    public void ReleasedGuardWalksHomeRoundAWallAndPatrolsAgain()
    {
        BodySwapScene(new Vector3(2, 0, 0));
        BlowBubble();
        Input.axes["Vertical"] = -1;
        for (int frame = 0; frame < 10; frame++)
        {
            player.Update();
        }
        Input.axes.Clear();
        // The guard has walked to about z 6 in ten frames, so this wall, 6 wide and 0.8 deep at z
        // 3, stands between it and its home at z 0.
        Box("Wall", new Vector3(2, 1, 3), new Vector3(6, 3, 0.8f));
        Press("Jump", player.Update);
        Assert.True(guard.homeWalk);
        Assert.False(guard.patrolEnabled);
        // Each frame of the walk home checks that the guard is outside the wall's footprint, x -1
        // to 5 and z 2.6 to 3.4; the loop ends when homeWalk clears or after 300 frames.
        for (int frame = 0; frame < 300 && guard.homeWalk; frame++)
        {
            guard.Update();
            Vector3 at = guard.transform.position;
            Assert.False(System.Math.Abs(at.x - 2) < 3 && System.Math.Abs(at.z - 3) < 0.4f, "inside the wall at " + at.x + ", " + at.z);
        }
        Assert.False(guard.homeWalk);
        Assert.True(guard.patrolEnabled);
        // The walk home ends within 1 unit of the first patrol point, and the next frame resumes
        // the patrol toward point 1.
        Assert.True(Vector3.Distance(guard.transform.position, guard.patrolPoints[0]) < 1);
        guard.Update();
        Assert.Equal(1, guard.pathStep);
    }

    [Fact]
    public void GuardPatrolsItsPointsInALoopUntilStopped()
    {
        EnemyPatrol patrol = Make<EnemyPatrol>("CharacterGuard1");
        patrol.transform.position = new Vector3(0, 1, 0);
        patrol.patrolPoints = new[] { new Vector3(4, 0, 0), new Vector3(4, 0, 4), new Vector3(0, 0, 4) };
        patrol.pathSpeed = 2;
        string reached = "";
        for (int frame = 0; frame < 100; frame++)
        {
            int step = patrol.pathStep;
            patrol.Update();
            // Whenever pathStep changes, the guard must be within 1 unit of the point it just
            // left, measured at the guard's height of 1.
            if (patrol.pathStep != step)
            {
                Vector3 point = patrol.patrolPoints[step];
                Assert.True(Vector3.Distance(patrol.transform.position, new Vector3(point.x, 1, point.z)) < 1);
                reached += step;
            }
        }
        // The steps reached begin 0, 1, 2 and then wrap to 0, 1, so the patrol loops.
        Assert.StartsWith("01201", reached);

        // After StopPatrol, the next Update must not move the guard.
        patrol.StopPatrol();
        Vector3 stopped = patrol.transform.position;
        patrol.Update();
        Assert.Equal(stopped, patrol.transform.position);
    }

    [Fact]
    public void SeenWithNothingBetweenTheSignalDrainsUntilTheConnectionIsLost()
    {
        Stealth stealth = Make<Stealth>("Player");
        stealth.stength = Make<GUIText>("Signal");
        stealth.noise = Make<GUITexture>("Noise");
        stealth.staticAudio = Make<AudioSource>("Static");
        stealth.connectionLost = Make<GUIText>("ConnectionLost");
        stealth.connectionLost.enabled = false;
        Collider vision = Box("VisionMesh", new Vector3(0, 0, 5), new Vector3(2, 1, 2));
        Collider wall = Box("Wall", new Vector3(0, 1, 2.5f), new Vector3(4, 3, 1));
        Application.LoadLevel("Level3");
        // deltaTime 0.125 gives exact values: one drained frame takes health from 1 to 0.859375,
        // and 16 frames make 2 seconds.
        Time.deltaTime = 0.125f;

        // The wall at z 2.5 stands between the player at the origin and the vision box at z 5, so
        // being inside the vision does not drain anything.
        stealth.OnTriggerStay(vision);
        stealth.Update();
        Assert.Equal(1f, stealth.playerHealth);

        // With the wall inactive, the same frame drains: the signal shows 081% padded to three
        // digits, the noise alpha becomes 0.09375 and the static volume 0.1875.
        wall.gameObject.active = false;
        stealth.OnTriggerStay(vision);
        stealth.Update();
        Assert.Equal("Signal 081%", stealth.stength.text);
        Assert.Equal(0.09375f, stealth.noise.color.a);
        Assert.Equal(0.1875f, stealth.staticAudio.volume);
        Assert.Equal(0.859375f, stealth.playerHealth);

        while (!stealth.connectionLost.enabled)
        {
            stealth.OnTriggerStay(vision);
            stealth.Update();
        }
        Assert.Equal("Signal 000%", stealth.stength.text);
        // The level is asked for again once 2 seconds, counted from the frame it was lost, have passed.
        for (int frame = 0; frame < 15; frame++)
        {
            stealth.Update();
        }
        // After 15 frames, 1.875 seconds, no reload has happened yet; the 16th frame reaches 2
        // seconds and reloads Level3.
        Assert.Equal(1, Application.loadCount);
        stealth.Update();
        Assert.Equal(2, Application.loadCount);
        Assert.Equal("Level3", Application.loadedLevelName);
    }
}
