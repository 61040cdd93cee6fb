// The host's driver of the engine stand-in, not Unity's API: the public members of Host are what a
// host program (the example, the tests) calls to play the engine's part: register and load scenes,
// mark prefabs, hold and release keys, run frames, read what the engine wrote, reset everything.
// The internal members are the stand-in's runtime: Awake/Start/Update, physics contacts, Invoke,
// coroutines, Instantiate, Destroy and scene loading, in Unity's order within a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Audio;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;

            internal Invocation(MonoBehaviour owner, string method, double due)
            {
                this.owner = owner;
                this.method = method;
                this.due = due;
            }
        }

        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal Func<bool> ready;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<Routine> routines = new List<Routine>();
        static List<(Object target, double due)> destroys = new List<(Object, double)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static List<MonoBehaviour> deferredAwake;
        internal static List<(string name, Action layout)> scenes = new List<(string, Action)>();
        internal static string activeScene, pendingScene;
        internal static double now;
        internal static bool quit;

        /// <summary>Every line that the engine wrote (logs, errors, sounds) since the last Reset.</summary>
        public static List<string> Output = new List<string>();

        /// <summary>True once Application.Quit was called.</summary>
        public static bool QuitRequested => quit;

        public static string ActiveScene => activeScene;

        /// <summary>The active objects of the scene.</summary>
        public static IEnumerable<GameObject> Scene => SceneObjects();

        /// <summary>Adds a scene to the build list, with the code that lays it out.</summary>
        public static void AddScene(string name, Action layout) => scenes.Add((name, layout));

        /// <summary>Marks an object as a prefab: it and its children leave the scene.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Hold(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        /// <summary>Loads a scene of the build list at once, as the engine does at startup.</summary>
        public static void LoadScene(string name)
        {
            var layout = scenes.FirstOrDefault(s => s.name == name).layout;
            if (layout == null)
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded: it is not in the build list.");
                return;
            }
            foreach (var go in objects.Where(o => !o.prefab))
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            contacts.Clear();
            activeScene = name;
            // Every object of the scene is laid out before any of them wakes.
            deferredAwake = new List<MonoBehaviour>();
            layout();
            var waking = deferredAwake;
            deferredAwake = null;
            foreach (var behaviour in waking)
            {
                Wake(behaviour);
            }
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started).ToList())
            {
                if (Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            // Physics runs once per Frame here, after Start and before Update, and it moves bodies
            // by the frame's scaled deltaTime. Unity steps physics at a fixed timestep, so it can
            // run zero times or several times in one frame.
            Physics();
            foreach (var behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (Runs(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var invocation in invokes.Where(i => i.due <= now + 1e-6).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invocation);
                if (!invocation.owner.gameObject.destroyed)
                {
                    if (Method(invocation.owner.GetType(), invocation.method) == null)
                    {
                        Debug.LogError($"Trying to Invoke method: {invocation.owner.GetType().Name}.{invocation.method} couldn't be called.");
                    }
                    else
                    {
                        Call(invocation.owner, invocation.method);
                    }
                }
            }
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.ready())
                {
                    Step(routine);
                }
            }
            foreach (var entry in destroys.Where(d => d.due <= now + 1e-6).ToList())
            {
                destroys.Remove(entry);
                if (entry.target is GameObject go)
                {
                    MarkDestroyed(go);
                }
                else if (entry.target is Component component)
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
            }
            objects.RemoveAll(o => o.destroyed);
            Input.down.Clear();
            Input.up.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Empties the scene, the build list, time, input, prefs and settings.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            contacts.Clear();
            scenes.Clear();
            Output.Clear();
            activeScene = pendingScene = null;
            now = 0;
            quit = false;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            PlayerPrefs.values.Clear();
            QualitySettings.masterTextureLimit = 0;
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.width = 1920;
            Random.InitState(1);
        }

        internal static void Write(string line)
        {
            Console.WriteLine(line);
            Output.Add(line);
        }

        internal static IEnumerable<GameObject> SceneObjects() =>
            objects.Where(o => !o.destroyed && !o.IsPrefab && o.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            SceneObjects().SelectMany(o => o.components).OfType<MonoBehaviour>();

        static bool Runs(MonoBehaviour b) => b.enabled && !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        internal static IEnumerable<Collider2D> Colliders() =>
            SceneObjects().SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled).ToList();

        internal static IEnumerable<FieldInfo> UserFields(Type type)
        {
            for (; type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }

        static MethodInfo Method(Type type, string name, int parameters = 0)
        {
            for (; type != null; type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            var method = Method(target.GetType(), name, args.Length);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken && !behaviour.destroyed)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        // Awake runs for each behaviour of an object once it is in the scene and active.
        internal static void Awaken(GameObject go)
        {
            if (go.IsPrefab || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                if (deferredAwake != null)
                {
                    if (!deferredAwake.Contains(behaviour))
                    {
                        deferredAwake.Add(behaviour);
                    }
                }
                else
                {
                    Wake(behaviour);
                }
            }
            foreach (var child in go.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components)
            {
                component.destroyed = true;
            }
            foreach (var child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void Destroy(Object target, float seconds)
        {
            if (target)
            {
                destroys.Add((target, now + seconds));
            }
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            // References inside the cloned hierarchy point at the clones.
            foreach (var behaviour in map.Values.OfType<MonoBehaviour>())
            {
                foreach (var field in UserFields(behaviour.GetType()))
                {
                    object value = field.GetValue(behaviour);
                    if (value is Object o && map.TryGetValue(o, out var clone))
                    {
                        field.SetValue(behaviour, clone);
                    }
                    else if (value is Object[] array)
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] is Object item && map.TryGetValue(item, out var itemClone))
                            {
                                array[i] = itemClone;
                            }
                        }
                    }
                }
            }
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            go.components.Clear();
            map[source] = go;
            foreach (var component in source.components)
            {
                var copy = component.Copy();
                copy.gameObject = go;
                copy.destroyed = false;
                go.components.Add(copy);
                if (copy is Transform t)
                {
                    go.transform = t;
                }
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
            {
                // Linked directly, so that the child keeps its local position.
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentValue = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            int frame = Time.frameCount;
            double start = now;
            // Any yielded value other than WaitForSeconds or WWW waits just one frame here, and
            // that includes a nested coroutine or IEnumerator. Unity runs a yielded coroutine to
            // its end before it resumes the outer one.
            routine.ready = routine.body.Current switch
            {
                WaitForSeconds wait => () => now + 1e-6 >= start + wait.seconds,
                WWW request => () => request.isDone,
                _ => () => Time.frameCount > frame,
            };
        }

        // Physics step: bodies move, then contacts are found and their messages sent.
        static void Physics()
        {
            // Bodies only move by their velocity here: this stub applies no gravity and no
            // collision response. In Unity, a dynamic Rigidbody2D falls under gravity and is
            // pushed apart from the solid colliders it hits.
            foreach (var body in SceneObjects().SelectMany(o => o.components).OfType<Rigidbody2D>().ToList())
            {
                var position = body.transform.position;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) == 0)
                {
                    position.x += body.velocity.x * Time.deltaTime;
                }
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) == 0)
                {
                    position.y += body.velocity.y * Time.deltaTime;
                }
                body.transform.position = position;
            }
            var colliders = Colliders().ToList();
            var current = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if ((bodyA || bodyB) && !ReferenceEquals(bodyA, bodyB) && a.Meets(b.bounds.min, b.bounds.max))
                    {
                        current.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in current)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, b, contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                }
                else if (!contacts.Contains((a, b)))
                {
                    // Solid contacts only get OnCollisionEnter2D here. Unity also sends
                    // OnCollisionStay2D while the colliders touch and OnCollisionExit2D when they
                    // part.
                    Send(a, b, "OnCollisionEnter2D");
                }
            }
            foreach (var (a, b) in contacts.Where(pair => !current.Contains(pair)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, b, "OnTriggerExit2D");
                }
            }
            contacts = current;
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            Deliver(a.gameObject, message, b);
            Deliver(b.gameObject, message, a);
        }

        static void Deliver(GameObject go, string message, Collider2D other)
        {
            if (go.destroyed)
            {
                return;
            }
            object argument = message == "OnCollisionEnter2D" ? new Collision2D { gameObject = other.gameObject } : other;
            foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                var method = Method(behaviour.GetType(), message, 1);
                if (method != null && method.GetParameters()[0].ParameterType.IsInstanceOfType(argument))
                {
                    Call(behaviour, message, argument);
                }
            }
        }
    }
}
