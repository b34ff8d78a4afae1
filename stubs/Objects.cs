// Stand-in for the game engine (not the engine itself): objects, components and the scene, with
// only the members that the scripts in src/ call. The host (a test or the example) creates the
// objects and calls Start, Update and the other script methods itself.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool active = true;
        public readonly Transform transform;

        /// <summary>The new object joins the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.Find(gameObject => gameObject.active && gameObject.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null)
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;
        public Animation animation => GetComponent(typeof(Animation)) as Animation;
        public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;
        public Light light => GetComponent(typeof(Light)) as Light;
        public ParticleEmitter particleEmitter => GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
        public GUIText guiText => GetComponent(typeof(GUIText)) as GUIText;

        /// <summary>
        /// Calls the named method on each MonoBehaviour of this object that has one, with value
        /// where the method takes it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component is MonoBehaviour
                    ? component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    : null;
                // A method name that no MonoBehaviour has is passed over silently here, whereas
                // Unity's SendMessage by default logs an error that the message has no receiver.
                if (method != null)
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public AudioSource audio => gameObject.audio;
        public Animation animation => gameObject.animation;
        public Renderer renderer => gameObject.renderer;
        public Light light => gameObject.light;
        public ParticleEmitter particleEmitter => gameObject.particleEmitter;
        public GUIText guiText => gameObject.guiText;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Vector3 forward = Vector3.forward;
        internal Vector3 right => Vector3.Cross(new Vector3(0, 1, 0), forward).normalized;
        internal Vector3 up => Vector3.Cross(forward, right);

        /// <summary>Turns forward toward the point; a zero direction leaves it as it is.</summary>
        public void LookAt(Vector3 point)
        {
            Vector3 direction = point - position;
            if (direction.magnitude > 0)
            {
                forward = direction.normalized;
            }
        }

        /// <summary>Moves along this transform's own right, up and forward axes.</summary>
        public void Translate(Vector3 translation)
        {
            position = position + right * translation.x + up * translation.y + forward * translation.z;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here, whereas Unity's AudioSource stops playing by
        /// itself when a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animation : Behaviour
    {
        private string playing;
        /// <summary>
        /// Any name is accepted and reported as playing until the next Play, whereas Unity's
        /// Animation.Play returns false for a clip it does not have, and IsPlaying turns false when
        /// a non-looping clip ends.
        /// </summary>
        public void Play(string animation) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Color color;
    }
}
