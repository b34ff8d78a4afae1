/*
 * Moves whichever body the player controls through its CharacterController, grows a bubble on Jump
 * and, when the bubble is large enough, takes over the first object tagged Controllable within 3
 * units. The field currentBody starts as this object and is switched by swapBodySphere, then
 * switched back by a second Jump or by a fall. While bodySwap is true, Update drives the other
 * body's controller instead of this one and keeps a thought line floating above it. The possessed
 * body and the main camera are steered only through SendMessage, so they must have matching
 * receivers.
 */
using System;
using UnityEngine;

[UnityEngine.RequireComponent(typeof(CharacterController))]
[Serializable]
public class PlayerWalk : MonoBehaviour
{
    public float speed;
    public float jumpSpeed;
    public float gravity;
    public bool bodySwap;
    public GameObject currentBody;
    public GUIText thoughtText;
    public GameObject weaponSphere;
    /// <summary>
    /// True from a Jump press until the sphere's scale passes 6; while it is true, further presses
    /// do not restart the bubble.
    /// </summary>
    private bool blowingBubble;
    /// <summary>
    /// Scale units added per second on each axis; at 10, growing from 0.5 to past 6 takes about
    /// 0.55 seconds (5.5 / 10).
    /// </summary>
    private float bubbleSpeed;
    /// <summary>
    /// Kept across frames so gravity keeps adding to y while airborne; horizontal input only
    /// replaces it on grounded frames.
    /// </summary>
    private Vector3 moveDirection;
    /// <summary>
    /// Comes from the previous frame's Move result, so this frame's input is applied using last
    /// frame's contact.
    /// </summary>
    private bool grounded;

    public PlayerWalk()
    {
        speed = 6f;
        jumpSpeed = 8f;
        gravity = 20f;
        bodySwap = false;
        blowingBubble = false;
        bubbleSpeed = 10;
        moveDirection = Vector3.zero;
        grounded = false;
    }

    public void Start()
    {
        // Control begins with the object that holds this script; Update reads currentBody every
        // frame and needs it set from here on.
        currentBody = gameObject;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            Screen.fullScreen = !Screen.fullScreen;
        }
        // A body below -30 has fallen out of the level: a possessed body hands control back to
        // this object, while this object's own body reloads the scene.
        if (currentBody.transform.position.y < -30)
        {
            if (bodySwap)
            {
                currentBody.SendMessage("EnableVision");
                bodySwap = false;
                currentBody = gameObject;
                Camera.main.SendMessage("FollowThis", currentBody);
                thoughtText.enabled = false;
            }
            else
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        }
        if (grounded)
        {
            // Both axes are negated, so pushing forward moves toward negative z. Rebuilding the
            // vector with y at 0 also discards the fall speed built up before landing.
            moveDirection = new Vector3(Input.GetAxis("Horizontal") * -1, 0, Input.GetAxis("Vertical") * -1);
            moveDirection *= speed;
            // Turns the body toward where it walks; with no input the target is its own position.
            currentBody.transform.LookAt(currentBody.transform.position + moveDirection);
        }
        // Gravity is applied even when grounded, so the controller keeps pressing into the floor
        // and keeps reporting Below. At 60 fps with gravity 20, y drops by about 0.33 per frame.
        moveDirection.y = moveDirection.y - gravity * Time.deltaTime;
        // Fetched from the current body every frame, so any body that can be possessed needs its
        // own CharacterController.
        CharacterController characterController = (CharacterController)(currentBody.GetComponent(typeof(CharacterController)));
        CollisionFlags collisionFlags = characterController.Move(moveDirection * Time.deltaTime);
        grounded = (collisionFlags & CollisionFlags.Below) != 0;
        if (blowingBubble)
        {
            Vector3 scale = weaponSphere.transform.localScale;
            scale.x += bubbleSpeed * Time.deltaTime;
            scale.y += bubbleSpeed * Time.deltaTime;
            scale.z += bubbleSpeed * Time.deltaTime;
            weaponSphere.transform.localScale = scale;
            // Once x exceeds 6 the sphere is hidden and a takeover is attempted, whether or not a
            // target is in range.
            if (weaponSphere.transform.localScale.x > 6)
            {
                blowingBubble = false;
                weaponSphere.renderer.enabled = false;
                swapBodySphere();
            }
        }
        // Jump does two jobs: in the player's own body it starts a bubble, and in a possessed body
        // it releases that body.
        if (Input.GetButtonDown("Jump"))
        {
            if (!bodySwap)
            {
                if (!blowingBubble)
                {
                    blowingBubble = true;
                    weaponSphere.renderer.enabled = true;
                    // Each new bubble restarts from 0.5, whatever size the last one reached.
                    weaponSphere.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    weaponSphere.audio.Play();
                }
            }
            else
            {
                currentBody.SendMessage("EnableVision");
                // The released body receives this object as the argument of PathFindHome.
                currentBody.SendMessage("PathFindHome", gameObject);
                bodySwap = false;
                currentBody = gameObject;
                Camera.main.SendMessage("FollowThis", currentBody);
                thoughtText.enabled = false;
            }
        }
        if (bodySwap)
        {
            // Viewport coordinates run from 0 to 1 across the screen, the same space a GUIText
            // position uses, so the text tracks the body on screen.
            thoughtText.transform.position = Camera.main.WorldToViewportPoint(currentBody.transform.position);
            Vector3 textPosition = thoughtText.transform.position;
            // Lifts the text 0.2 of the screen height above the body and adds a random 0 to 0.01
            // each frame, so it jitters slightly.
            textPosition.y = textPosition.y + (0.2f + UnityEngine.Random.Range(0f, 0.01f));
            thoughtText.transform.position = textPosition;
        }
    }

    public void swapBodySphere()
    {
        // The search is centred on this object with a radius of 3 units, and the order of the
        // returned colliders decides which body is taken.
        Collider[] colliders = Physics.OverlapSphere(transform.position, 3);
        // The loop stops at the first match, so only that body is stopped and taken over.
        for (int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].gameObject.tag == "Controllable")
            {
                currentBody = colliders[i].gameObject;
                currentBody.SendMessage("StopPatrol");
                currentBody.SendMessage("KillVision");
                Camera.main.SendMessage("FollowThis", currentBody);
                // The text shown depends only on the object's name.
                thoughtText.text = thoughtTextString(currentBody.name);
                thoughtText.enabled = true;
                bodySwap = true;
                break;
            }
        }
    }

    /// <summary>
    /// Matches the body's object name by exact, case-sensitive comparison. An unlisted name yields
    /// an empty string, so the text is still enabled but shows nothing.
    /// </summary>
    public string thoughtTextString(string characterName)
    {
        if (characterName == "CharacterGuard1")
        {
            return "So quiet around here, just how I like it. Nobody\nwould want to get in here anyway.";
        }
        else if (characterName == "CharacterGuard2")
        {
            return "Where's the boss, my shift ended ages ago?\nPeople are going to be wondering where I am.";
        }
        else if (characterName == "OfficeWorker1")
        {
            return "I wonder when I gave up? When did I accpept these walls?";
        }
        else if (characterName == "OfficeWorker2")
        {
            return "Haha! No one's noticed the tiny amounts of\npee I've added to the the water cooler.";
        }
        else if (characterName == "OfficeWorker3")
        {
            return "I wonder if she thinks of me like I think of her?";
        }
        else if (characterName == "OfficeWorker4")
        {
            return "Looking busy all day is actually quite a lot of hard work.";
        }
        else if (characterName == "OfficeWorker5")
        {
            return "I'm fed up of it here. I want to leave. What's stopping me?";
        }
        else if (characterName == "OfficeWorker6")
        {
            return "We really need to change water company. This doesn't taste right.";
        }
        else if (characterName == "Nerd1")
        {
            return "I left Google for this? Pressing a button every few hours.";
        }
        else if (characterName == "Nerd2")
        {
            return "Something is not right around here but I can't quite place it.";
        }
        else if (characterName == "Nerd3")
        {
            return "I wish I hadn't seen inside the vault. Mustn't think about it.";
        }
        else if (characterName == "Nerd4")
        {
            return "Don't want to ruin our friendship? Rejection\nhas hardly taken it to a new height.";
        }
        else if (characterName == "Nerd5")
        {
            return "One day I'll tear out a monitor and throw it\ninto these stupid servers.";
        }
        else if (characterName == "Demon1")
        {
            return "I hated her with such an incredible passion. Yet I still smiled for her.";
        }
        else if (characterName == "Demon2")
        {
            return "I checked her emails. I knew what she said about me to friends.";
        }
        else if (characterName == "Demon3")
        {
            return "I built it up in my head... When I crossed the line I felt nothing.";
        }
        else if (characterName == "Demon4")
        {
            return "The rush of it all, it was like... the best moment of my life.";
        }
        else if (characterName == "Demon5")
        {
            return "I watched the colour drain out of her sobbing face.";
        }
        else if (characterName == "Demon6")
        {
            return "Car metal and flesh. Me and her. We were finally one.";
        }
        else
        {
            return string.Empty;
        }
    }
}
