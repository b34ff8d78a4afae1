/*
 * Keeps a followed object framed by moving the object this script is on across world x and z,
 * based on where the followed object lands in the main camera's viewport. Each Update projects the
 * object and nudges x or z at a fixed speed while it sits outside a central window. It then steps
 * height toward destY and, if screenLock is set, clamps z to maxZ. FollowThis and PanBack only
 * change the target; the movement happens on later frames.
 */
using UnityEngine;

[System.Serializable]
public class CameraPan : MonoBehaviour
{
    
    public GameObject followObject;
    public Vector2 screenPos;
    public float destY;
    public bool screenLock = false;
    public float maxZ = 0;
    /// <summary>
    /// Units per second on every axis; at 60 frames per second each step is about 5 × 0.0167 ≈
    /// 0.083 units.
    /// </summary>
    private float panSpeed = 5;
    
    public void Start()
    {
        destY = transform.position.y;        
    }
    
    public void Update()
    {
        screenPos = Camera.main.WorldToViewportPoint(followObject.transform.position);
        // Viewport y runs from 0 at the bottom to 1 at the top, so between 0.35 and 0.45 z is left
        // alone.
        if (screenPos.y > 0.45f)
        {
            Vector3 pos = transform.position;
            pos.z = transform.position.z - panSpeed * Time.deltaTime;
            transform.position = pos;
        }
        if (screenPos.y < 0.35f)
        {
            Vector3 pos = transform.position;
            pos.z = transform.position.z + panSpeed * Time.deltaTime;
            transform.position = pos;
        }
        if (screenPos.x > 0.6f)
        {
            Vector3 pos = transform.position;
            pos.x = transform.position.x - panSpeed * Time.deltaTime;
            transform.position = pos;
        }
        if (screenPos.x < 0.4f)
        {
            Vector3 pos = transform.position;
            pos.x = transform.position.x + panSpeed * Time.deltaTime;
            transform.position = pos;
        }
        if (destY > transform.position.y)
        {
            Vector3 pos = transform.position;
            pos.y = transform.position.y + panSpeed * Time.deltaTime;
            transform.position = pos;
        }
        if (destY < transform.position.y)
        {
            Vector3 pos = transform.position;
            pos.y = transform.position.y - panSpeed * Time.deltaTime;
            transform.position = pos;
        }
        if (screenLock)
        {
            if (transform.position.z > maxZ)
            {
                Vector3 pos = transform.position;
                pos.z = maxZ;
                transform.position = pos;
            }
        }
    }

    public void FollowThis(GameObject newObject)
    {
        followObject = newObject;
    }

    public void PanBack(float yValue)
    {
        destY = yValue;
    }
}
