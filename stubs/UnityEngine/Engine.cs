// Stand-in for the game engine's player loop. Its public members are the few that only the player
// (example/) and the tests use: build settings, loading a scene, stepping the simulated clock and
// setting the device's screen, touches, attitude, platform and preferences file. The rest is the
// deterministic frame loop: Awake/OnEnable, Start, Update, coroutines, LateUpdate, destruction and
// the scene switch at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step moves Time.time on by exactly this amount, so Run(1.5f) is 45 frames. In
        /// Unity, deltaTime follows the real frame time.
        /// </summary>
        public const float FrameTime = 1 / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly List<(string name, Action build)> buildSettings = new List<(string, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;
        private static int? pendingScene;
        private static bool building;

        // player members

        public static IEnumerable<GameObject> Objects => objects.ToArray();

        public static void AddScene(string name, Action build) => buildSettings.Add((name, build));

        public static void LoadScene(int index) => Play(buildSettings[index].name, buildSettings[index].build);

        /// <summary>Destroys the current scene and composes another; Awake and OnEnable follow the builder.</summary>
        public static void Play(string name, Action build)
        {
            pendingScene = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray())
            {
                DestroyNow(root);
            }
            doomed.Clear();
            Console.WriteLine("scene: " + name);
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Refresh(root);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Step();
            }
        }

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }

        public static void SetDevice(RuntimePlatform platform, bool supportsGyroscope)
        {
            Application.platform = platform;
            SystemInfo.supportsGyroscope = supportsGyroscope;
        }

        public static void SetTouches(params Touch[] touches) => Input.touches = touches;

        public static void SetAttitude(Vector3 euler) => Input.gyro.attitude = Quaternion.Euler(euler);

        /// <summary>Null keeps the preferences in memory only.</summary>
        public static void UsePreferencesFile(string path) => PlayerPrefs.Open(path);

        // frame loop

        public static void Step()
        {
            frame++;
            Time.time = frame * FrameTime;
            Time.deltaTime = FrameTime;
            Behaviour[] live = Live();
            foreach (Behaviour behaviour in live)
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            Send(live, "Update");
            ResumeCoroutines(false);
            Send(Live(), "LateUpdate");
            ResumeCoroutines(true);
            foreach (Object obj in doomed.ToArray())
            {
                DestroyNow(obj);
            }
            doomed.Clear();
            if (pendingScene.HasValue)
            {
                LoadScene(pendingScene.Value);
            }
        }

        internal static void LoadLevel(int index) => pendingScene = index;

        internal static void LoadLevel(string name) => pendingScene = buildSettings.FindIndex(s => s.name == name);

        private static Behaviour[] Live() =>
            objects.SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.live).ToArray();

        private static void Send(Behaviour[] behaviours, string message)
        {
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.live && behaviour.started)
                {
                    Call(behaviour, message, null);
                }
            }
        }

        /// <summary>Awake, OnEnable and OnDisable as the object's active state and each behaviour's enabled flag require.</summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (building || gameObject.isAsset || gameObject.destroyed)
            {
                return;
            }
            foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToArray())
            {
                if (gameObject.activeInHierarchy && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null);
                }
                bool live = gameObject.activeInHierarchy && behaviour.enabled && behaviour.awoken && !behaviour.destroyed;
                if (live != behaviour.live)
                {
                    behaviour.live = live;
                    Call(behaviour, live ? "OnEnable" : "OnDisable", null);
                }
                if (!gameObject.activeInHierarchy)
                {
                    StopCoroutines(c => c.owner == behaviour);
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        /// <summary>Finds the message method by name at any access level, the most derived declaration first.</summary>
        internal static object Call(Component component, string name, object argument)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                messages[(type, name)] = method;
            }
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            // DoNotWrapExceptions lets an exception thrown by a message escape Call and end the
            // current Step, whereas Unity logs it and goes on with the remaining behaviours.
            return method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        // coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in coroutines.Where(c => match(c)).ToArray())
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                bool ready = !coroutine.done && (coroutine.waitingFor is WaitForEndOfFrame) == endOfFrame &&
                             (coroutine.waitingFor is Coroutine other ? other.done :
                              frame >= coroutine.notBeforeFrame && Time.time + 1e-4f >= coroutine.resumeTime);
                if (ready)
                {
                    Resume(coroutine);
                }
            }
        }

        private static void Resume(Coroutine coroutine)
        {
            do
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    coroutines.Remove(coroutine);
                    return;
                }
                coroutine.waitingFor = coroutine.routine.Current;
            } while (coroutine.waitingFor is Coroutine other && other.done);
            coroutine.notBeforeFrame = coroutine.waitingFor is WaitForEndOfFrame ? frame : frame + 1;
            coroutine.resumeTime = coroutine.waitingFor is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        // instantiation and destruction

        internal static GameObject Clone(GameObject original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        // Only fields typed as an Object or an array of Object are pointed at the
                        // copies. A List<T> of objects keeps referring to the originals, unlike
                        // Unity's Instantiate, which remaps serialized lists too.
                        if (value is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
                        {
                            var mapped = (Array)array.Clone();
                            for (int i = 0; i < mapped.Length; i++)
                            {
                                if (array.GetValue(i) is Object element && map.TryGetValue(element, out object target))
                                {
                                    mapped.SetValue(target, i);
                                }
                            }
                            field.SetValue(component, mapped);
                        }
                        else if (value is Object && map.TryGetValue(value, out object mappedValue))
                        {
                            field.SetValue(component, mappedValue);
                        }
                    }
                }
            }
            Refresh(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name, false) { active = original.active };
            map[original] = copy;
            foreach (Component component in original.components)
            {
                map[component] = copy.Add(component.Copy());
            }
            copy.transform = (Transform)map[original.transform];
            copy.transform.children = original.transform.children.Select(c => Copy(c.gameObject, map).transform).ToList();
            return copy;
        }

        internal static void Destroy(Object obj)
        {
            if (!doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    DestroyNow(component);
                }
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                gameObject.destroyed = true;
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                objects.Remove(gameObject);
            }
            else if (obj is Behaviour behaviour)
            {
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Call(behaviour, "OnDisable", null);
                }
                if (behaviour.awoken)
                {
                    Call(behaviour, "OnDestroy", null);
                }
                behaviour.destroyed = true;
                behaviour.gameObject.components.Remove(behaviour);
                StopCoroutines(c => c.owner == behaviour);
            }
            else
            {
                obj.destroyed = true;
            }
        }
    }
}
