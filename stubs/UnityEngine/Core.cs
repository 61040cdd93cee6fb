// Stand-in for the Unity engine's core classes (Object, GameObject, Component, Transform,
// MonoBehaviour and the engine services the scripts call). The frame loop that drives them is in
// Host.cs. Only the members that the game's scripts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object equals null, as in Unity.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Host.Clone(original, position, rotation);

        public static void Destroy(Object obj) => Host.Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object =>
            Host.SceneObjects().SelectMany(go => go.components).OfType<T>()
                .FirstOrDefault(c => !(c is Behaviour b) || b.enabled);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsPrefab => prefab || (transform.parent != null && transform.parent.gameObject.IsPrefab);

        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            Host.Awaken(this);
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform t)
            {
                // A RectTransform takes the place of the plain Transform.
                components.Remove(transform);
                t.localPosition = transform.localPosition;
                transform = t;
            }
            components.Add(component);
            Host.Awaken(this);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws; in this stub any
        /// string works as a tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.SceneObjects().FirstOrDefault(go => go.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Invocation(this, methodName, Host.now + time));

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));

        public static void print(object message) => Debug.Log(message);

        // Only the serialized fields (public or [SerializeField]) are copied, as in Unity.
        internal override Component Copy()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            foreach (var field in Host.UserFields(GetType()))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                {
                    object value = field.GetValue(this);
                    field.SetValue(copy, value is Array array ? array.Clone() : value);
                }
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentValue;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentValue;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 up => rotation * Vector3.up;

        public Vector3 right => rotation * Vector3.right;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        internal override Component Copy()
        {
            var copy = (Transform)MemberwiseClone();
            copy.parentValue = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public enum Space { World, Self }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    /// <summary>
    /// Only these keys exist, and their numbers are not Unity's (Space is 32 there), so a command
    /// naming any other key fails to parse.
    /// </summary>
    public enum KeyCode { Space, Escape, A, D, E, F, P, R, S, W, UpArrow, DownArrow, LeftArrow, RightArrow }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, while Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static int frameCount;

        public static float time => (float)Host.now;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static float GetAxisRaw(string axisName)
        {
            // Axes are fixed to these keys, and any name other than Horizontal reads the vertical
            // keys. Unity reads axes from the Input Manager and throws for an axis that is not set
            // up.
            bool positive = axisName == "Horizontal" ? GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) : GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W);
            bool negative = axisName == "Horizontal" ? GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) : GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S);
            return (positive ? 1f : 0f) - (negative ? 1f : 0f);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString());
        public static void LogError(object message) => Host.Write("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run, whereas Unity writes PlayerPrefs to
        /// storage that outlasts the process.
        /// </summary>
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Screen
    {
        public static ScreenOrientation orientation;
        /// <summary>
        /// The width is fixed, whereas Unity reports the real screen's width.
        /// </summary>
        public static int width = 1920;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Setting this changes nothing here; in Unity it makes textures skip their top mip levels.
        /// </summary>
        public static int masterTextureLimit;
    }

    public static class Resources
    {
        // No assets exist here: every path gives a blank placeholder named after it.
        public static T Load<T>(string path) where T : Object
        {
            // Unity gives null when no asset is at the path.
            T asset = Activator.CreateInstance<T>();
            asset.name = path;
            return asset;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        // The stand-in's speaker: it writes the clip and the volume.
        public void PlayOneShot(AudioClip clip) => Host.Write("sound: " + clip?.name + " at volume " + volume);
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;

        internal override Component Copy()
        {
            var copy = (Animator)MemberwiseClone();
            copy.floats = new Dictionary<string, float>(floats);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public static class RectTransformUtility
    {
        // No projection here: world x and y are the screen point.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.y);
    }
}
