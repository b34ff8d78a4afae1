/*
 * Moves playerControl through mouse clicks and keeps this object over it as seen through a second
 * camera. Each frame, Cursor follows the mouse, this object is placed at the Camera2D point
 * matching the player's viewport position in Camera3D, and HoverText names a hovered Key or Fridge
 * collider. A left click on the Plane collider takes a route to the hit point from the AI_path
 * component of playerControl and sets pathMode to 1. After that, the player walks the route point
 * by point while this object's x scale is flipped to face its direction of travel.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRefCode : MonoBehaviour
{
    public GameObject playerControl;
    public Camera Camera3D;
    public Camera Camera2D;
    public GUIText HoverText;
    public UnityScript.Lang.Array pathPoints;
    public int pathStep;
    public int pathMode;
    public int pathSpeed;
    public float pathDistance;
    public GameObject Cursor;
    /// <summary>
    /// The x scale used when the next point lies at a larger x; walking the other way uses its
    /// negative.
    /// </summary>
    public float playerScale;
    public PlayerRefCode()
    {
        this.pathMode = 0;
        this.pathSpeed = 100;
    }
    public virtual void Start()
    {
        this.playerScale = this.transform.localScale.x;
    }
    public virtual void Update()
    {
        // Places Cursor at the mouse position relative to the screen centre, at depth 100. On an
        // 800 by 600 screen, a mouse at (500, 200) puts Cursor at (100, -100, 100).
        this.Cursor.transform.position = new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, 100);
        Vector3 viewportPoint = this.Camera3D.WorldToViewportPoint(this.playerControl.transform.position);
        // The viewport z is the distance from Camera3D and is reused as the depth in front of
        // Camera2D.
        this.transform.position = this.Camera2D.ViewportToWorldPoint(viewportPoint);
        Ray hoverRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hoverHit = new RaycastHit();
        if (Physics.Raycast(hoverRay, out hoverHit, 1000))
        {
            String hoverName = hoverHit.collider.name;
            if (hoverName == "Key")
            {
                this.HoverText.text = "Key";
            }
            else
            {
                if (hoverName == "Fridge")
                {
                    this.HoverText.text = "Fridge";
                }
                else
                {
                    this.HoverText.text = String.Empty;
                }
            }
        }
        else
        {
            this.HoverText.text = String.Empty;
        }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            Ray clickRay = this.Camera3D.ScreenPointToRay(Input.mousePosition);
            RaycastHit clickHit = new RaycastHit();
            if (Physics.Raycast(clickRay, out clickHit, 3000))
            {
                Debug.Log(clickHit.collider.name);
                String clickedName = clickHit.collider.name;
                if (clickedName == "Plane")
                {
                    ((AI_path) this.playerControl.GetComponent(typeof(AI_path))).startFind(this.playerControl.transform.position, clickHit.point, 100f);
                    // A click during a walk replaces the route and restarts it at index 1.
                    this.pathPoints = ((AI_path) this.playerControl.GetComponent(typeof(AI_path))).points;
                    // Index 1 skips the first entry of the points list, so the route needs at
                    // least two points.
                    this.pathStep = 1;
                    this.pathMode = 1;
                    if (this.playerControl.transform.position.x < ((Vector3) this.pathPoints[this.pathStep]).x)
                    {
                        Vector3 facingScale = this.transform.localScale;
                        facingScale.x = this.playerScale;
                        this.transform.localScale = facingScale;
                    }
                    else
                    {
                        Vector3 facingScale = this.transform.localScale;
                        facingScale.x = this.playerScale * -1;
                        this.transform.localScale = facingScale;
                    }
                }
            }
        }
        if (this.pathMode == 1)
        {
            this.playerControl.transform.LookAt(new Vector3(((Vector3) this.pathPoints[this.pathStep]).x, this.playerControl.transform.position.y, ((Vector3) this.pathPoints[this.pathStep]).z));
            this.playerControl.transform.Translate(Vector3.forward * Time.deltaTime * this.pathSpeed);
            this.pathDistance = Vector3.Distance(this.playerControl.transform.position, new Vector3(((Vector3) this.pathPoints[this.pathStep]).x, this.playerControl.transform.position.y, ((Vector3) this.pathPoints[this.pathStep]).z));
            // Arrival radius is 30 units. At 100 units per second and 60 frames a second, the
            // player moves about 1.7 units a frame, far less than the radius, so a point is not
            // stepped over.
            if (this.pathDistance < 30)
            {
                // Faces the next point, or the last one once it is reached.
                if (this.playerControl.transform.position.x < ((Vector3) this.pathPoints[Math.Min(this.pathStep + 1, this.pathPoints.length - 1)]).x)
                {
                    Vector3 facingScale = this.transform.localScale;
                    facingScale.x = this.playerScale;
                    this.transform.localScale = facingScale;
                }
                else
                {
                    Vector3 facingScale = this.transform.localScale;
                    facingScale.x = this.playerScale * -1;
                    this.transform.localScale = facingScale;
                }
                this.pathStep++;
                if (!(this.pathStep < this.pathPoints.length))
                {
                    // Once the last point is passed, the walk stops and pathStep stays at the list
                    // length until the next click.
                    this.pathMode = 0;
                }
            }
        }
    }
}
