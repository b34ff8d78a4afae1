/*
 * Drives PlayerRefCode's point and click by setting the mouse over chosen world points, and calls
 * AI_path's startFind directly. The tests check the hover text, the cursor, the walked route, the
 * sprite's facing and where routes end. PointAt projects through Camera.main, so the main camera
 * must exist before it is called. AssertRouteIsClear linecasts each leg of a route, so any
 * collider between consecutive points fails the test.
 */
using UnityEngine;
using Xunit;

/// <summary>Point and click, and the rules of AI_path that it and the walk home rest on.</summary>
public class PathTests : SceneTest
{
    /// <summary>Puts the mouse over a world point, as Camera.main sees it.</summary>
    private static void PointAt(Vector3 world)
    {
        Vector3 seen = Camera.main.WorldToViewportPoint(world);
        // Viewport coordinates run from 0 to 1, so scaling them by the screen size gives pixels; z
        // is 0 because a mouse position has no depth.
        Input.mousePosition = new Vector3(seen.x * Screen.width, seen.y * Screen.height, 0);
    }

    /// <summary>Nothing stands between any two points of the route, at its start's height.</summary>
    private static void AssertRouteIsClear(UnityScript.Lang.Array points)
    {
        for (int i = 1; i < points.length; i++)
        {
            Vector3 from = (Vector3)points[i - 1];
            Vector3 to = (Vector3)points[i];
            // Each leg is cast level at the height of its own start, so a leg from y 1 to an end
            // point at y 0 stays at height 1 and does not strike the floor.
            Assert.False(Physics.Linecast(from, new Vector3(to.x, from.y, to.z), out RaycastHit hit));
        }
    }

    [Fact]
    public void ClickOnThePlaneWalksRoundTheWallToThePointFacingTheWayItGoes()
    {
        Camera camera3D = (Camera)MainCamera(new Vector3(0, 500, 500)).GetComponent(typeof(Camera));
        // The sprite is seen by a separate 2D camera, and the test later checks that it appears at
        // the same viewport point as the walker does under the 3D camera.
        Camera camera2D = Make<Camera>("Camera2D");
        camera2D.transform.position = new Vector3(0, 0, -10);
        Box("Plane", new Vector3(0, -0.5f, 0), new Vector3(3000, 1, 3000));
        Box("Wall", new Vector3(-100, 50, -300), new Vector3(500, 100, 100));
        Box("Key", new Vector3(-500, 25, 0), new Vector3(50, 50, 50));
        Transform playerControl = Make<AI_path>("PlayerControl").transform;
        playerControl.position = new Vector3(0, 1, 0);
        PlayerRefCode sprite = Make<PlayerRefCode>("Sprite");
        sprite.playerControl = playerControl.gameObject;
        sprite.Camera3D = camera3D;
        sprite.Camera2D = camera2D;
        sprite.HoverText = Make<GUIText>("HoverText");
        sprite.Cursor = new GameObject("Cursor");
        sprite.Start();
        Time.deltaTime = 0.05f;

        PointAt(new Vector3(-500, 50, 0));
        sprite.Update();
        // Pointing at the key's upper half shows its name as the hover text.
        Assert.Equal("Key", sprite.HoverText.text);
        // Over the pixel (612, 768) nothing is hit, so the hover text clears and the cursor must
        // land at (100, 384, 100).
        Input.mousePosition = new Vector3(612, 768, 0);
        sprite.Update();
        Assert.Equal("", sprite.HoverText.text);
        Assert.Equal(new Vector3(100, 384, 100), sprite.Cursor.transform.position);

        Vector3 clicked = new Vector3(0, 0, -600);
        PointAt(clicked);
        // One pressed Mouse0 frame starts the walk; pathMode is 1 while walking and 0 once it
        // arrives.
        Press(KeyCode.Mouse0, sprite.Update);
        AssertRouteIsClear(sprite.pathPoints);
        float crossedAt = 0;
        for (int frame = 0; frame < 1000 && sprite.pathMode == 1; frame++)
        {
            float z = playerControl.position.z;
            sprite.Update();
            // crossedAt records x on the frame the walk passes z -300, the middle of the wall's
            // depth from -350 to -250.
            if (z > -300 && playerControl.position.z <= -300)
            {
                crossedAt = playerControl.position.x;
            }
        }
        // The wall spans x -350 to 150 across the straight way, so the walk passes its end.
        Assert.True(crossedAt > 150);
        Assert.Equal(0, sprite.pathMode);
        // Arrival is checked within 30 units of the clicked point, at the walker's height of 1.
        Assert.True(Vector3.Distance(playerControl.position, new Vector3(clicked.x, 1, clicked.z)) < 30);
        Vector3 stopped = playerControl.position;
        // Another Update after arrival must not move the walker.
        sprite.Update();
        Assert.Equal(stopped, playerControl.position);
        Vector3 spriteSeen = camera2D.WorldToViewportPoint(sprite.transform.position);
        Vector3 playerSeen = camera3D.WorldToViewportPoint(playerControl.position);
        // The sprite under the 2D camera must match the walker's viewport x and y under the 3D
        // camera, to 4 places.
        Assert.Equal(playerSeen.x, spriteSeen.x, 4);
        Assert.Equal(playerSeen.y, spriteSeen.y, 4);

        PointAt(new Vector3(300, 0, -600));
        Press(KeyCode.Mouse0, sprite.Update);
        // Clicking toward +x leaves localScale.x positive, and clicking toward -x flips it
        // negative, so the sprite faces the way it walks.
        Assert.True(sprite.transform.localScale.x > 0);
        PointAt(new Vector3(-300, 0, -600));
        Press(KeyCode.Mouse0, sprite.Update);
        Assert.True(sprite.transform.localScale.x < 0);
    }

    [Fact]
    public void RoutesGoRoundWhatIsInTheWayOrEndAtTheReachableCellNearestTheEnd()
    {
        AI_path finder = Make<AI_path>("Player");
        Vector3 start = new Vector3(0, 1, 0);
        Box("Wall", new Vector3(0, 1, 5), new Vector3(7, 3, 1));
        finder.startFind(start, new Vector3(0, 0, 10), 2);
        // The route must begin exactly at the start and end exactly at the requested end, and
        // every leg must clear the wall at z 5 that blocks the straight line.
        Assert.Equal(start, finder.points[0]);
        Assert.Equal(new Vector3(0, 0, 10), finder.points[finder.points.length - 1]);
        AssertRouteIsClear(finder.points);

        // An end inside a crate cannot be reached: the route stops at the cell nearest it.
        Box("Crate", new Vector3(0, 1, 20), new Vector3(3, 3, 3));
        finder.startFind(start, new Vector3(0, 0, 20), 2);
        // The crate spans z 18.5 to 21.5, so the route stops at z 18, two short of the end, and at
        // the start's height of 1 rather than the end's 0.
        Assert.Equal(new Vector3(0, 1, 18), finder.points[finder.points.length - 1]);
    }
}
