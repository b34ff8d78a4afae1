using System;
using UnityEngine;
using Xunit;

// The stand-in's scene, input and level record are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene and plays the engine's part itself.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.EmptyScene();
        Time.deltaTime = 0.1f;
    }

    protected static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static Collider Box(string name, Vector3 position, Vector3 size)
    {
        Collider box = Make<Collider>(name);
        box.transform.position = position;
        box.size = size;
        return box;
    }

    protected static Collider Trigger(string name)
    {
        return Make<Collider>(name);
    }

    /// <summary>The HelpMessage object that the levels send their messages to.</summary>
    protected static GUIText HelpMessage()
    {
        return Make<HelpBox>("HelpMessage").gameObject.AddComponent<GUIText>();
    }

    /// <summary>One frame with the key down.</summary>
    protected static void Press(KeyCode key, Action frame)
    {
        Input.keysDown.Add(key);
        frame();
        Input.keysDown.Remove(key);
    }

    protected static GUITexture[] Portraits(int count)
    {
        GUITexture[] portraits = new GUITexture[count];
        for (int i = 0; i < count; i++)
        {
            portraits[i] = Make<GUITexture>("portrait" + i);
        }
        return portraits;
    }

    protected static void AssertOnlyPortrait(GUITexture[] portraits, int shown)
    {
        for (int i = 0; i < portraits.Length; i++)
        {
            Assert.Equal(i == shown, portraits[i].enabled);
        }
    }
}
