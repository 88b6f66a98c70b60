// Stand-in for the Unity engine: the members that the game's scripts call, kept in memory, with
// Engine.Frame for a host program to run frames. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal Object Clone() => (Object)MemberwiseClone();

        // Copies the object's tree; fields and listeners that point inside it point at the copies.
        public static T Instantiate<T>(T original, Transform parent = null, bool worldPositionStays = false) where T : Object
        {
            var map = new Dictionary<object, object>();
            var copy = ((original as Component)?.gameObject ?? original as GameObject).Copy(map);
            foreach (var part in map.Values.OfType<Component>())
                for (var type = part.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(part);
                        if (value is UnityEvent e) field.SetValue(part, e.Copy(map));
                        else if (value != null && map.TryGetValue(value, out var mapped)) field.SetValue(part, mapped);
                    }
            copy.transform.SetParent(parent, worldPositionStays);
            return (T)map[original];
        }

        /// <summary>
        /// This Destroy acts at once and casts to GameObject, so passing a component throws. Unity
        /// also accepts components and destroys only after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).Drop();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.parts).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> parts = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            all.Add(this);
            // Every object gets a RectTransform here; Unity gives a plain Transform to objects
            // made this way.
            transform = new RectTransform();
            Add(transform);
            foreach (var type in components) Add((Component)Activator.CreateInstance(type));
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is sent here, while Unity also sends OnEnable and OnDisable.
            Wake();
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component part)
        {
            part.gameObject = this;
            parts.Add(part);
            Wake();
            return part;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        // Awake, once, for each component of an active object.
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var m in parts.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                m.Send("Awake");
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Wake();
        }

        internal GameObject Copy(Dictionary<object, object> map)
        {
            var copy = (GameObject)Clone();
            map[this] = copy;
            all.Add(copy);
            copy.parts = new List<Component>();
            foreach (var part in parts)
            {
                var clone = (Component)part.Clone();
                if (clone is MonoBehaviour m) m.awoken = m.started = false;
                copy.parts.Add(clone);
                map[part] = clone;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = transform.children.Select(c => c.gameObject.Copy(map).transform).ToList();
            return copy;
        }

        internal void Drop()
        {
            transform.parent?.children.Remove(transform);
            all.RemoveAll(g => g == this || g.transform.IsChildOf(transform));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        // A message method by name, private ones too; what it throws is printed and play goes on.
        internal void Send(string methodName)
        {
            try
            {
                GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);
        internal bool IsChildOf(Transform other) => parent != null && (parent == other || parent.IsChildOf(other));

        /// <summary>
        /// worldPositionStays is ignored and position never changes on reparenting, while Unity
        /// adjusts the local values.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            gameObject.Wake();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    // Plays the engine's frame: Start, Update, LateUpdate, then the coroutines and Invokes that are due.
    public static class Engine
    {
        static float time;
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext()) waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public static void Frame()
        {
            time += 0.1f;
            var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.parts).OfType<MonoBehaviour>().Where(m => m.enabled).ToList();
            foreach (var m in live.Where(m => !m.started))
            {
                m.started = true;
                m.Send("Start");
            }
            foreach (var m in live) m.Send("Update");
            foreach (var m in live) m.Send("LateUpdate");
            // Due coroutines resume after LateUpdate here, while Unity resumes a yield of null
            // between Update and LateUpdate. Deactivating an object does not stop its coroutines
            // here as it does in Unity.
            var due = waiting.Where(w => w.at < time).ToList();
            waiting.RemoveAll(due.Contains);
            foreach (var w in due.Where(w => GameObject.all.Contains(w.owner.gameObject))) Resume(w.owner, w.routine);
        }

        public static void Reset()
        {
            GameObject.all.Clear();
            waiting.Clear();
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory for the process, while Unity saves them.
        /// </summary>
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public record struct Vector2(float x, float y)
    {
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public record struct Color(float r, float g, float b, float a = 1);

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() => calls.ToList().ForEach(call => call());

        internal UnityEvent Copy(Dictionary<object, object> map) => new UnityEvent
        {
            calls = calls.Select(c => c.Target != null && map.TryGetValue(c.Target, out var target)
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, c.Method) : c).ToList()
        };
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize, spacing;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        /// <summary>
        /// There is always a current EventSystem here; in Unity it is null until one exists.
        /// </summary>
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        static Scene active = new Scene("Menu");

        public static Scene GetActiveScene() => active;

        // Makes the scene active and destroys every root object not kept by DontDestroyOnLoad.
        public static void LoadScene(string sceneName)
        {
            active = new Scene(sceneName);
            // Destruction happens at once, while Unity finishes LoadScene on the next frame. No
            // objects of the new scene are created.
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList()) Object.Destroy(g);
        }
    }
}
