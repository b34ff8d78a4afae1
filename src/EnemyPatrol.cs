/*
 * Moves an enemy around a looping list of waypoints and can walk it back to the first waypoint
 * along a route taken from the AI_path component of a given object. Each Update turns the enemy in
 * the horizontal plane toward the current target, moves it forward at pathSpeed units per second,
 * and switches target once it is within one unit. StopPatrol halts the loop. PathFindHome loads
 * homePoints and sets homeWalk, and when that route runs out the patrol starts again from the
 * first waypoint. KillVision and EnableVision switch an assigned visionCone object off and on.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyPatrol : MonoBehaviour
{
    public Vector3[] patrolPoints;
    public int pathStep;
    public float pathSpeed;
    public float pathDistance;
    public bool patrolEnabled;
    public GameObject visionCone;
    public UnityScript.Lang.Array homePoints;
    public bool homeWalk;
    public int homeStep;
    public EnemyPatrol()
    {
        this.pathStep = 0;
        this.pathSpeed = 1f;
        this.pathDistance = 0;
        this.patrolEnabled = true;
        this.homeWalk = false;
        this.homeStep = 0;
    }
    public virtual void Update()
    {
        if (this.patrolEnabled)
        {
            // The target takes the enemy's own height, so LookAt only turns it about the vertical
            // axis and the distance check ignores height differences.
            this.transform.LookAt(new Vector3(this.patrolPoints[this.pathStep].x, this.transform.position.y, this.patrolPoints[this.pathStep].z));
            this.transform.Translate(Vector3.forward * Time.deltaTime * this.pathSpeed);
            this.pathDistance = Vector3.Distance(this.transform.position, new Vector3(this.patrolPoints[this.pathStep].x, this.transform.position.y, this.patrolPoints[this.pathStep].z));
            // Arrival radius is 1 unit. With three waypoints pathStep runs 0, 1, 2 and then wraps
            // back to 0.
            if (this.pathDistance < 1)
            {
                this.pathStep++;
                if (!(this.pathStep < this.patrolPoints.Length))
                {
                    this.pathStep = 0;
                }
            }
        }
        if (this.homeWalk)
        {
            this.transform.LookAt(new Vector3(((Vector3) this.homePoints[this.homeStep]).x, this.transform.position.y, ((Vector3) this.homePoints[this.homeStep]).z));
            this.transform.Translate(Vector3.forward * Time.deltaTime * this.pathSpeed);
            this.pathDistance = Vector3.Distance(this.transform.position, new Vector3(((Vector3) this.homePoints[this.homeStep]).x, this.transform.position.y, ((Vector3) this.homePoints[this.homeStep]).z));
            if (this.pathDistance < 1)
            {
                this.homeStep++;
                if (!(this.homeStep < this.homePoints.length))
                {
                    // pathStep, not homeStep, is reset because the home route was searched toward
                    // patrolPoints[0], so the patrol resumes heading to that waypoint.
                    this.pathStep = 0;
                    this.homeWalk = false;
                    this.patrolEnabled = true;
                }
            }
        }
    }
    public virtual void StopPatrol()
    {
        this.patrolEnabled = false;
    }
    public virtual void PathFindHome(GameObject playerControl)
    {
        // Cell size 2 is twice the 1-unit arrival radius that Update walks the route with.
        ((AI_path) playerControl.GetComponent(typeof(AI_path))).startFind(this.transform.position, this.patrolPoints[0], 2f);
        this.homePoints = ((AI_path) playerControl.GetComponent(typeof(AI_path))).points;
        this.homeStep = 0;
        this.homeWalk = true;
    }
    public virtual void KillVision()
    {
        if (this.visionCone != null)
        {
            this.visionCone.active = false;
        }
    }
    public virtual void EnableVision()
    {
        if (this.visionCone != null)
        {
            this.visionCone.active = true;
        }
    }
}
