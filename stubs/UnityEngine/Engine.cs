// Stand-in for the Unity player loop: object life cycle, frames, coroutines, Invoke, Instantiate and
// scene loading. Not Unity's own code; whoever drives the frames (host/, tests) calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player's side of the engine. Objects built while a scene or prefab is being built stay
    /// asleep until all their fields are set; everything else comes alive at once.
    /// </summary>
    public static class Engine
    {
        internal enum ObjectState { Prefab, Pending, Live }

        /// <summary>
        /// Game time that one frame advances at a time scale of 1.
        /// </summary>
        public const float FrameTime = 0.02f;

        static ObjectState building = ObjectState.Live;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static AsyncOperation loading;
        static int sequence;
        internal static int frameCount;
        internal static double time;

        /// <summary>
        /// A coroutine or an Invoke waiting on its owner and on game time.
        /// </summary>
        class Timer
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public int frame;
            public double due;
            public bool stopped;
        }

        internal static ObjectState NewObjectState()
        {
            return building;
        }

        internal static void Register(GameObject gameObject)
        {
            if (gameObject.state != ObjectState.Prefab)
            {
                objects.Add(gameObject);
            }
            if (gameObject.state == ObjectState.Pending)
            {
                pending.Add(gameObject);
            }
        }

        internal static int NextSequence()
        {
            return ++sequence;
        }

        /// <summary>
        /// Builds a prefab: the objects made by build are kept out of the scene until instantiated.
        /// </summary>
        public static GameObject BuildPrefab(Func<GameObject> build)
        {
            ObjectState previous = building;
            building = ObjectState.Prefab;
            try
            {
                return build();
            }
            finally
            {
                building = previous;
            }
        }

        /// <summary>
        /// Names a scene; build makes its objects when the scene loads.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// The live root objects, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(g => g.state == ObjectState.Live && g.transform.parent == null && g.hideFlags == HideFlags.None).ToList(); }
        }

        /// <summary>
        /// Destroys every object and forgets scenes, prefabs, timers and input, as a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToList())
            {
                MarkDestroyed(gameObject);
            }
            objects.Clear();
            pending.Clear();
            toDestroy.Clear();
            timers.Clear();
            scenes.Clear();
            loading = null;
            building = ObjectState.Live;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Resources.prefabs.Clear();
            Physics.touching.Clear();
            Input.keys.Clear();
            Application.quitRequested = false;
        }

        /// <summary>
        /// The object and its descendants, parents first; with activeOnly, only the active branches.
        /// </summary>
        internal static IEnumerable<GameObject> Hierarchy(GameObject root, bool activeOnly = false)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList().Where(c => !activeOnly || c.gameObject.activeSelf))
            {
                foreach (GameObject gameObject in Hierarchy(child.gameObject, activeOnly))
                {
                    yield return gameObject;
                }
            }
        }

        internal static IEnumerable<GameObject> FindObjects()
        {
            return objects.Where(g => g.state == ObjectState.Live && !g.destroyed && g.activeInHierarchy).ToList();
        }

        internal static IEnumerable<Component> FindComponents(Type type)
        {
            return FindObjects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        static List<MonoBehaviour> Scripts()
        {
            // Scripts get each message in the order they were made (sequence). Unity promises no
            // such order unless one is set for the script types.
            return FindComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().OrderBy(s => s.sequence).ToList();
        }

        /// <summary>
        /// Calls the most derived method of that name, private or not, when the script has one.
        /// An exception is printed and play goes on, as in the Unity player.
        /// </summary>
        internal static void Send(Component target, string name, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                // An Awake or Start declared as IEnumerator is only called here, not run as a
                // coroutine as Unity does. Calling it just builds the iterator, so none of its
                // body runs.
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            if (!methods.TryGetValue((type, name, argumentCount), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentCount);
                }
                methods[(type, name, argumentCount)] = found;
            }
            return found;
        }

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour script && !script.awoken && !script.destroyed && script.gameObject.activeInHierarchy)
            {
                script.awoken = true;
                Send(script, "Awake");
                if (script.enabled && script.gameObject.activeInHierarchy)
                {
                    Send(script, "OnEnable");
                }
            }
        }

        static void WakePending()
        {
            List<GameObject> woken = pending.ToList();
            pending.Clear();
            foreach (GameObject gameObject in woken)
            {
                gameObject.state = ObjectState.Live;
            }
            foreach (GameObject gameObject in woken)
            {
                foreach (Component component in gameObject.components.ToList())
                {
                    Wake(component);
                }
            }
        }

        internal static void WakeHierarchy(GameObject root)
        {
            foreach (GameObject gameObject in Hierarchy(root).Where(g => g.activeInHierarchy))
            {
                foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!script.awoken)
                    {
                        Wake(script);
                    }
                    else if (script.enabled)
                    {
                        Send(script, "OnEnable");
                    }
                }
            }
        }

        /// <summary>
        /// Called once root has gone inactive: scripts that were running hear OnDisable and lose
        /// their coroutines.
        /// </summary>
        internal static void SleepHierarchy(GameObject root)
        {
            foreach (GameObject gameObject in Hierarchy(root, true))
            {
                foreach (MonoBehaviour script in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (script.awoken && script.enabled)
                    {
                        Send(script, "OnDisable");
                    }
                    StopCoroutines(script);
                }
            }
        }

        internal static void Destroy(Object target)
        {
            if (target && !toDestroy.Contains(target))
            {
                toDestroy.Add(target);
            }
        }

        /// <summary>
        /// No OnDestroy message is ever sent, and a destroyed component gets no OnDisable, though
        /// Unity sends both. Only a whole live, active GameObject hears OnDisable, through
        /// SleepHierarchy.
        /// </summary>
        static void DestroyNow(Object target)
        {
            if (!target)
            {
                return;
            }
            GameObject gameObject = target as GameObject;
            if (gameObject == null)
            {
                Component component = (Component)target;
                component.owner.components.Remove(component);
                component.destroyed = true;
                return;
            }
            if (gameObject.state == ObjectState.Live && gameObject.activeInHierarchy)
            {
                SleepHierarchy(gameObject);
            }
            gameObject.transform.SetParent(null);
            MarkDestroyed(gameObject);
        }

        static void MarkDestroyed(GameObject root)
        {
            foreach (GameObject gameObject in Hierarchy(root).ToList())
            {
                gameObject.destroyed = true;
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
                objects.Remove(gameObject);
            }
        }

        /// <summary>
        /// Copies the hierarchy and its components; references into the copied hierarchy point at
        /// the copy, everything else (assets, other objects) is shared.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            ObjectState previous = building;
            building = ObjectState.Pending;
            GameObject copy;
            try
            {
                copy = CloneHierarchy(source, null, map);
            }
            finally
            {
                building = previous;
            }
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
                if (pair.Key is Behaviour behaviour)
                {
                    ((Behaviour)pair.Value).enabledFlag = behaviour.enabledFlag;
                }
            }
            if (previous != ObjectState.Pending)
            {
                WakePending();
            }
            return (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneHierarchy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(object source, object copy, Dictionary<object, object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Engine).Assembly;
                    if (serialized && !field.IsNotSerialized && !field.IsInitOnly)
                    {
                        field.SetValue(copy, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object || value == null)
            {
                return value != null && map.TryGetValue(value, out object mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsClass && type != typeof(string) && (type.Attributes & TypeAttributes.Serializable) != 0 && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Replaces every scene object, those kept with DontDestroyOnLoad and hidden ones aside, by
        /// the objects of the named scene.
        /// </summary>
        internal static void ActivateScene(string name)
        {
            foreach (GameObject gameObject in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad && g.hideFlags == HideFlags.None).ToList())
            {
                DestroyNow(gameObject);
            }
            ObjectState previous = building;
            building = ObjectState.Pending;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = previous;
            }
            WakePending();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            loading = new AsyncOperation { sceneName = name, frame = frameCount };
            return loading;
        }

        static void AdvanceLoading()
        {
            AsyncOperation operation = loading;
            if (operation == null || frameCount <= operation.frame)
            {
                return;
            }
            // Progress jumps to 0.9 on the first frame after the request. The scene then activates
            // on a later frame once allowSceneActivation is true, whereas in Unity progress climbs
            // with the real load.
            if (operation.progress < 0.9f)
            {
                operation.progress = 0.9f;
            }
            else if (operation.allowSceneActivation)
            {
                loading = null;
                ActivateScene(operation.sceneName);
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Timer timer = new Timer { owner = owner, routine = routine };
            if (Step(timer))
            {
                timers.Add(timer);
            }
            return new Coroutine();
        }

        static bool Step(Timer timer)
        {
            try
            {
                if (!timer.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            timer.frame = frameCount;
            // Only WaitForSeconds delays by game time. Any other yielded value (null, a nested
            // IEnumerator, a Coroutine, WaitForEndOfFrame) just resumes on the next frame, whereas
            // Unity waits for a nested coroutine to finish. For example, WaitForSeconds(0.1)
            // yielded at time 1.0 sets due to 1.1, which is reached after five 0.02 frames at
            // timeScale 1; the 1e-9 slack in RunTimers absorbs the rounding in that sum.
            timer.due = time + (timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            return true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Timer timer in timers.Where(t => t.owner == (object)owner && t.routine != null))
            {
                timer.stopped = true;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            timers.Add(new Timer { owner = owner, method = method, frame = frameCount, due = time + delay });
        }

        static void RunTimers()
        {
            foreach (Timer timer in timers.ToList())
            {
                if (timer.stopped || timer.owner.destroyed || frameCount <= timer.frame || time + 1e-9 < timer.due)
                {
                    timer.stopped |= timer.owner.destroyed;
                    continue;
                }
                if (timer.routine == null)
                {
                    timer.stopped = true;
                    Send(timer.owner, timer.method);
                }
                else if (!Step(timer))
                {
                    timer.stopped = true;
                }
            }
            timers.RemoveAll(t => t.stopped);
        }

        /// <summary>
        /// One frame: scene loading, Start, FixedUpdate and physics (not while time is frozen),
        /// Update, coroutines and Invoke, then the destroys asked for during the frame.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            // Each frame advances a fixed 0.02 s times timeScale, while in Unity deltaTime follows
            // the real time each frame took. At timeScale 0.5 a frame here is 0.01 s.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            AdvanceLoading();
            foreach (MonoBehaviour script in Scripts().Where(s => s.awoken && !s.started && s.enabled))
            {
                script.started = true;
                Send(script, "Start");
            }
            if (Time.timeScale > 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame, with that frame's
                // deltaTime. Unity runs them on a fixed timestep, zero or more times per frame.
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            // Only Update is broadcast. LateUpdate is never sent here, though Unity calls it after
            // Update every frame.
            Broadcast("Update");
            RunTimers();
            foreach (Object target in toDestroy.ToList())
            {
                DestroyNow(target);
            }
            toDestroy.Clear();
            Input.keys.Clear();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.started && s.enabled))
            {
                if (!script.destroyed && script.gameObject.activeInHierarchy)
                {
                    Send(script, message);
                }
            }
        }
    }
}
