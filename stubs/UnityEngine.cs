// Stand-in for the Unity engine: only the members that the game's scripts call. Engine.Frame does
// the engine's part of running them; what a player would see or hear is printed through Debug.Log.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object tests false, as in the engine.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // Carried out at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Debug.Log(name + (value ? " shown" : " hidden"));
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // The component copies the object's name here, so its log lines carry the object's
            // name.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parent;
        public Vector3 localScale = new Vector3(1, 1, 1);
        // The angles turned so far, in degrees.
        public Vector3 eulerAngles;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The angles are added without wrapping, so eulerAngles can go below 0 or past 360, unlike
        /// Unity, which reports them between 0 and 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles.x += xAngle;
            eulerAngles.y += yAngle;
            eulerAngles.z += zAngle;
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            parent.children.Remove(this);
            parent.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            parent.children.Remove(this);
            parent.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled
        {
            get;
            set
            {
                field = value;
                Debug.Log(name + " " + GetType().Name + (value ? " enabled" : " disabled"));
            }
        } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool woken, started;

        // Calls the script's own Awake, Start, Update or OnEnable, where it has one.
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }

        // Runs to the first yield at once.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutine.done = true;
        }

        // Nothing here schedules an Invoke, so there is nothing to cancel.
        public void CancelInvoke(string methodName)
        {
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
        internal int frame;

        internal void Step()
        {
            frame = Engine.frameCount;
            if (routine.Current is WaitForSecondsRealtime wait && (wait.seconds -= Time.unscaledDeltaTime) > 0)
            {
                return;
            }
            done = !routine.MoveNext();
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // A frame here is 1/60 s of real time.
        public static float unscaledDeltaTime => 1f / 60;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Debug.Log(this.name + " Animator " + name);
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(name + " plays " + clip.name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        public static string GetString(string key, string defaultValue) => saved.GetValueOrDefault(key, defaultValue);
        public static void SetString(string key, string value)
        {
            saved[key] = value;
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : System.Attribute
    {
    }

    // The engine's loop, static like the engine's own state.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static int frameCount;

        // Empties the world, so that a run starts clean.
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            Time.timeScale = 1;
        }

        // One frame of 1/60 s real time.
        public static void Frame()
        {
            frameCount++;
            List<MonoBehaviour> scripts = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.woken))
            {
                script.woken = true;
                script.Send("Awake");
                // OnEnable is sent even to a disabled script and is never sent again when enabled
                // is set, unlike Unity, which calls it only for an enabled script and again each
                // time one is enabled.
                script.Send("OnEnable");
            }
            // Only enabled is checked, so a script on an object hidden by SetActive(false) still
            // gets Update, unlike Unity, which skips scripts on inactive objects.
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled))
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Send("Start");
                }
                script.Send("Update");
            }
            // A coroutine started this frame has already run to its first yield.
            foreach (Coroutine coroutine in coroutines.ToList().Where(c => !c.done && c.frame != frameCount))
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
            // Only GameObjects are removed, so Destroy on a component leaves it in place, and a
            // removed object's children stay in the world, unlike Unity, which removes the
            // component or destroys the children with their parent.
            foreach (GameObject gameObject in doomed.OfType<GameObject>())
            {
                Remove(gameObject);
            }
            doomed.Clear();
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.transform.SetParent(null);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
            Debug.Log(gameObject.name + " destroyed");
        }
    }
}
