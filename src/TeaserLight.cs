/*
 * Runs a teaser scene: the light fades by one unit per second after Flashlight sets it to 0.5,
 * Return loads Level1, Escape quits, and the other methods play a named sound or load Intro.
 */
using System;
using UnityEngine;

[Serializable]
public class TeaserLight : MonoBehaviour
{
    public void Update()
    {
        if (light.intensity > 0)
        {
            light.intensity = light.intensity - 1 * Time.deltaTime;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Application.LoadLevel("Level1");
        }
    }

    public void PlayCrash()
    {
        GameObject.Find("soundTeaserCrash").audio.Play();
    }

    public void Flashlight()
    {
        light.intensity = 0.5f;
    }

    public void LoadIntro()
    {
        Application.LoadLevel("Intro");
    }
}
