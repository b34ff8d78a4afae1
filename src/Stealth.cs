/*
 * Treats playerHealth, clamped to the range 0 to 1, as a signal strength that drains while the
 * player stays inside a trigger named VisionMesh with a clear line to it, and refills otherwise.
 * Each frame it turns health into static volume, a percentage label and a noise overlay opacity.
 * At zero it shows the connection-lost label and reloads the level once deathTimer runs out.
 */
using System;
using UnityEngine;

[Serializable]
public class Stealth : MonoBehaviour
{
    public float playerHealth;
    public GUIText stength;
    public GUITexture noise;
    public AudioSource staticAudio;
    private int signalStrength;
    public float killSpeed;
    public float deathTimer;
    public bool dead;
    public GUIText connectionLost;

    public Stealth()
    {
        playerHealth = 1;
        killSpeed = 1.5f;
        deathTimer = 2f;
        dead = false;
    }

    public void Update()
    {
        if (playerHealth < 0)
        {
            playerHealth = 0;
            dead = true;
            connectionLost.enabled = true;
        }
        if (playerHealth > 1)
        {
            playerHealth = 1;
        }
        staticAudio.volume = 1 - playerHealth;
        // For example, health 0.456 becomes 45 and is shown as "045".
        signalStrength = (int)(playerHealth * 100);
        stength.text = "Signal " + signalStrength.ToString("000") + "%";
        // Opacity reaches 0.5 at zero health.
        float alpha = (1 - playerHealth) / 2;
        Color color = noise.color;
        color.a = alpha;
        noise.color = color;
        if (playerHealth < 1 && !dead)
        {
            // Refill runs at a quarter of the drain rate: with killSpeed 1.5 that is 0.375 per
            // second, so an empty signal refills in under 3 seconds.
            playerHealth += killSpeed / 4 * Time.deltaTime;
        }
        if (dead)
        {
            deathTimer -= Time.deltaTime;
            if (deathTimer < 0)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.name == "VisionMesh")
        {
            RaycastHit raycastHit = default(RaycastHit);
            if (!Physics.Linecast(other.transform.position + new Vector3(0, 1, 0), transform.position + new Vector3(0, 1, 0), out raycastHit))
            {
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
        if (other.name == "VisionMesh")
        {
            RaycastHit raycastHit = default(RaycastHit);
            // The line is cast 1 unit above both points, and any collider between them blocks the
            // drain.
            if (!Physics.Linecast(other.transform.position + new Vector3(0, 1, 0), transform.position + new Vector3(0, 1, 0), out raycastHit))
            {
                playerHealth -= killSpeed * Time.deltaTime;
            }
        }
    }
}
