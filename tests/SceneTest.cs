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

    /// <summary>
    /// The main camera, with CameraPan, above and behind position + (0, -10, -10), looking at it.
    /// </summary>
    protected static CameraPan MainCamera(Vector3 position)
    {
        CameraPan pan = Make<Camera>("Main Camera").gameObject.AddComponent<CameraPan>();
        pan.gameObject.tag = "MainCamera";
        pan.transform.position = position;
        pan.transform.LookAt(position + new Vector3(0, -10, -10));
        pan.Start();
        return pan;
    }

    /// <summary>A body of 1 x 2 x 1 with a CharacterController, standing with its feet at feet.</summary>
    protected static T Body<T>(string name, Vector3 feet) where T : Component
    {
        T body = Make<T>(name);
        CharacterController controller = (CharacterController)(body.GetComponent(typeof(CharacterController)) ?? body.gameObject.AddComponent<CharacterController>());
        controller.size = new Vector3(1, 2, 1);
        body.transform.position = feet + new Vector3(0, 1, 0);
        return body;
    }

    /// <summary>One frame with the button down.</summary>
    protected static void Press(string button, Action frame)
    {
        Input.buttonsDown.Add(button);
        frame();
        Input.buttonsDown.Remove(button);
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

    /// <summary>Only the portrait or camera at shown is enabled; -1 means none.</summary>
    protected static void AssertOnlyEnabled(Behaviour[] items, int shown)
    {
        for (int i = 0; i < items.Length; i++)
        {
            Assert.Equal(i == shown, items[i].enabled);
        }
    }
}
