// Stand-in for the Unity engine (UnityEngine): only the members that src/ and example/ call, with
// the engine rules that the scripts rely on. Nothing is drawn, no physics runs, no sound is heard;
// a position is a plain world position that children do not inherit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        private bool destroyed;

        /// <summary>
        /// A destroyed object equals null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Destroys a game object with its components and children at once.
        /// </summary>
        public static void Destroy(Object target)
        {
            // Unity delays destruction until after the current frame's updates; here the object
            // equals null at once. Unity also removes a destroyed component from its object. Here
            // a component passed to Destroy is only flagged and stays in the list, so GetComponent
            // still finds it, though it compares equal to null.
            target.destroyed = true;
            GameObject gameObject = target as GameObject;
            if (!(gameObject is null))
            {
                GameObject.all.Remove(gameObject);
                gameObject.transform.SetParent(null);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component component ? component.gameObject : (GameObject)target).kept = true;
        }

        /// <summary>
        /// The components of type T on every active game object.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal bool awoken;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Transform : Component
    {
        public Vector3 position;

        internal readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        internal bool kept;

        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// On an active object the new component's Awake runs at once; on an inactive one it waits
        /// for the object's first activation.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Wake();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy)
            {
                Wake();
            }
        }

        /// <summary>
        /// Calls the named method, private ones too, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= SendMessageTo(component, methodName, value);
            }
            if (!received)
            {
                // Unity's SendMessage, by default, logs a missing receiver as an error rather than
                // a plain message.
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        private void Wake()
        {
            foreach (Component component in components.ToArray())
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    SendMessageTo(component, "Awake", null);
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Wake();
                }
            }
        }

        private static bool SendMessageTo(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            return true;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity saves PlayerPrefs to disk so they outlast the run; here they start empty on every
        /// run.
        /// </summary>
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) && value is int stored ? stored : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) && value is float stored ? stored : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object value) && value is string stored ? stored : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// Every frame lasts a fixed sixtieth of a second of play, scaled by timeScale.
        /// </summary>
        public static float deltaTime
        {
            // Unity measures each frame's real duration, so there the number of frames per second
            // of play varies.
            get { return timeScale / 60f; }
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad; the host builds the new scene.
        /// </summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject gameObject in GameObject.all.Where(g => g.transform.parent is null && !g.kept).ToArray())
            {
                Object.Destroy(gameObject);
            }
            loadedLevel = index;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Prints what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play()
        {
            Debug.Log("music: " + clip.name + " at volume " + volume);
        }

        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            Debug.Log("sound: " + sound.name + " at volume " + volumeScale);
        }
    }
}
