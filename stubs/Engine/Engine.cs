// Plain stand-in for the game engine: the object registry, the scripts' lifecycle, scenes and the
// frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Work put off until it is due: an Invoke (the script and its method) or a Destroy.
        private struct Pending
        {
            public Object target;
            public string methodName;
            public double due;
        }

        private static List<GameObject> objects = new List<GameObject>();
        private static List<Component> components = new List<Component>();
        private static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        private static List<Animator> animators = new List<Animator>();
        private static List<Component> physicsParts = new List<Component>();
        private static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        private static List<Pending> destroys = new List<Pending>();
        private static List<Pending> invokes = new List<Pending>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool building;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;

        // The host's driving API.

        // The scene last loaded, or null.
        public static string CurrentScene { get; private set; }

        // Registers a scene: the builder creates its objects with the real classes and sets their
        // fields; Awake and OnEnable run only after it returns.
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Loads a scene now: destroys every object not kept by DontDestroyOnLoad, builds the scene,
        // then runs Awake and OnEnable of its active objects in creation order.
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transformValue.parentTransform is null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            CurrentScene = name;
            int first = components.Count;
            building = true;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                building = false;
            }
            List<Component> created = components.GetRange(first, components.Count - first);
            foreach (Component c in created)
            {
                if (!c.destroyed)
                {
                    Serialization.FillDefaults(c);
                }
            }
            foreach (Component c in created)
            {
                Refresh(c);
            }
        }

        // Makes a root object a prefab: kept out of the scene (never active, found or updated),
        // only there to be copied with Instantiate. Its copies are ordinary objects. Like any
        // root it is destroyed by the next scene load unless kept by DontDestroyOnLoad.
        public static void MakePrefab(GameObject root)
        {
            root.isPrefab = true;
            RefreshTree(root);
        }

        // One frame: Start of new scripts, physics and triggers, Update, coroutines, Invokes,
        // animators, LateUpdate, end-of-frame coroutines, pending Destroy, pending scene load.
        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            RunStarts();
            PhysicsWorld.Step();
            CallAll("Update");
            Coroutines.ResumeFrame();
            RunInvokes();
            Animator.UpdateAll();
            CallAll("LateUpdate");
            Coroutines.ResumeEndOfFrame();
            RunDestroys();
            RunPendingLoad();
            Compact();
        }

        // Runs round(seconds * 60) frames.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0, MidpointRounding.AwayFromZero);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // Forgets every object (kept ones too), pending work, time and input; registered scenes stay.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            objects = new List<GameObject>();
            components = new List<Component>();
            scripts = new List<MonoBehaviour>();
            animators = new List<Animator>();
            physicsParts = new List<Component>();
            toStart = new List<MonoBehaviour>();
            destroys = new List<Pending>();
            invokes = new List<Pending>();
            building = false;
            pendingScene = null;
            pendingOperation = null;
            CurrentScene = null;
            Coroutines.Reset();
            PhysicsWorld.Reset();
            Time.Reset();
            Input.Reset();
        }

        // Registry.

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour)
            {
                scripts.Add((MonoBehaviour)c);
            }
            else if (c is Animator)
            {
                animators.Add((Animator)c);
            }
            else if (c is Rigidbody || c is Collider)
            {
                physicsParts.Add(c);
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (!objects[i].destroyed)
                {
                    yield return objects[i];
                }
            }
        }

        internal static List<Animator> Animators()
        {
            return animators;
        }

        internal static List<Component> PhysicsParts()
        {
            return physicsParts;
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (!components[i].destroyed)
                {
                    yield return components[i];
                }
            }
        }

        private static void Compact()
        {
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
            scripts.RemoveAll(c => c.destroyed);
            animators.RemoveAll(c => c.destroyed);
            physicsParts.RemoveAll(c => c.destroyed);
        }

        // Lifecycle.

        // Brings the component in line with its object: Awake once when the object is first
        // active, OnEnable/OnDisable as it becomes live or not; an inactive object's coroutines stop.
        internal static void Refresh(Component c)
        {
            if (building || c.destroyed)
            {
                return;
            }
            GameObject go = c.gameObjectValue;
            if (go.activeInHierarchy)
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    c.EngineAwake();
                    if (c.destroyed)
                    {
                        return;
                    }
                }
                bool shouldLive = go.activeInHierarchy && c.IsSwitchedOn;
                if (shouldLive && !c.live)
                {
                    c.live = true;
                    if (!c.started && c is MonoBehaviour)
                    {
                        toStart.Add((MonoBehaviour)c);
                    }
                    c.EngineEnable();
                }
                else if (!shouldLive && c.live)
                {
                    c.live = false;
                    c.EngineDisable();
                }
            }
            else
            {
                Disable(c);
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            if (building)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            CollectTree(root, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Refresh(c);
                }
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transformValue.children)
            {
                CollectTree(child.gameObject, tree);
            }
        }

        // Start of the scripts that became live and have not started, in the order they did.
        private static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                List<MonoBehaviour> current = toStart;
                toStart = new List<MonoBehaviour>();
                foreach (MonoBehaviour c in current)
                {
                    if (c.live && !c.started && !c.destroyed)
                    {
                        c.started = true;
                        CallMessage(c, "Start");
                    }
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour c in scripts.ToArray())
            {
                if (c.live && c.started && !c.destroyed)
                {
                    CallMessage(c, message);
                }
            }
        }

        // Messages.

        // A method of the script (any access, declared in the script's classes) by name and
        // number of parameters.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[key] = found;
            return found;
        }

        // Calls a message of the script if it has it; an exception is logged and the game goes on.
        // A Start that is a coroutine is started as one.
        internal static bool CallMessage(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null)
            {
                return false;
            }
            object result = Call(c, m, args);
            if (result is IEnumerator && name == "Start")
            {
                Coroutines.Start((MonoBehaviour)c, (IEnumerator)result, null);
            }
            return true;
        }

        private static object Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(c, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // SendMessage: calls the method (0 or 1 parameter, any access) on every script of an
        // active object; a method returning IEnumerator is started as a coroutine.
        internal static void Send(GameObject go, string methodName, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            if (go.activeInHierarchy && methodName != null)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed)
                    {
                        continue;
                    }
                    MethodInfo m = null;
                    object[] args = new object[0];
                    if (hasValue)
                    {
                        m = FindMethod(c.GetType(), methodName, 1);
                        if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                        {
                            args = new object[] { value };
                        }
                        else
                        {
                            m = null;
                        }
                    }
                    if (m == null)
                    {
                        m = FindMethod(c.GetType(), methodName, 0);
                    }
                    if (m == null)
                    {
                        continue;
                    }
                    received = true;
                    object result = Call(c, m, args);
                    if (result is IEnumerator)
                    {
                        Coroutines.Start((MonoBehaviour)c, (IEnumerator)result, methodName);
                    }
                }
            }
            if (!received && requireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Invoke.

        internal static void ScheduleInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            Pending p = new Pending();
            p.target = owner;
            p.methodName = methodName;
            p.due = Time.timeExact + delay;
            invokes.Add(p);
        }

        // A due Invoke is called when its script is still there and its object active.
        private static void RunInvokes()
        {
            RunDue(ref invokes, p =>
            {
                MonoBehaviour owner = (MonoBehaviour)p.target;
                if (!owner.gameObjectValue.activeInHierarchy)
                {
                    return;
                }
                if (!CallMessage(owner, p.methodName))
                {
                    Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + p.methodName + " couldn't be called.");
                }
            });
        }

        // Destroy.

        internal static void ScheduleDestroy(Object target, float delay)
        {
            Pending p = new Pending();
            p.target = target;
            p.due = Time.timeExact + delay;
            destroys.Add(p);
        }

        // A destroy can schedule more that are due at once: they are done in the same frame.
        private static void RunDestroys()
        {
            while (RunDue(ref destroys, p => DestroyNow(p.target)))
            {
            }
        }

        // Goes through the pending work in order: that of a destroyed target is dropped, that not
        // yet due is kept for a later frame, and the rest is run. What is scheduled while it runs
        // is kept after what was kept before. Returns whether any was run.
        private static bool RunDue(ref List<Pending> pending, Action<Pending> run)
        {
            bool any = false;
            List<Pending> current = pending;
            pending = new List<Pending>();
            foreach (Pending p in current)
            {
                if (p.target.destroyed)
                {
                    continue;
                }
                if (Time.timeExact < p.due - 1e-6)
                {
                    pending.Add(p);
                    continue;
                }
                any = true;
                run(p);
            }
            return any;
        }

        // OnDisable of live scripts, then OnDestroy of those that woke; a GameObject goes with its
        // children.
        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            GameObject go = target as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        Disable(c);
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed)
                        {
                            c.EngineDestroy();
                        }
                    }
                }
                Transform parent = go.transformValue.parentTransform;
                if (parent is not null)
                {
                    parent.children.Remove(go.transformValue);
                }
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                }
                return;
            }
            Component component = target as Component;
            if (component is null)
            {
                target.destroyed = true;
                return;
            }
            if (component is Transform)
            {
                Debug.LogError("Destroying the Transform component of a GameObject is not permitted.");
                return;
            }
            Disable(component);
            if (component.awoken)
            {
                component.EngineDestroy();
            }
            component.gameObjectValue.components.Remove(component);
            component.destroyed = true;
        }

        private static void Disable(Component c)
        {
            if (c.live)
            {
                c.live = false;
                c.EngineDisable();
            }
            if (c is MonoBehaviour)
            {
                Coroutines.StopAllOf((MonoBehaviour)c);
            }
        }

        // Scene loads asked by the scripts, done at the end of the frame.

        internal static void RequestLoad(string name)
        {
            pendingScene = name;
            pendingOperation = null;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            pendingScene = name;
            pendingOperation = new AsyncOperation();
            pendingOperation.framesLeft = 2;
            return pendingOperation;
        }

        private static void RunPendingLoad()
        {
            if (pendingScene == null)
            {
                return;
            }
            AsyncOperation operation = pendingOperation;
            if (operation != null && operation.framesLeft > 0)
            {
                operation.framesLeft--;
                operation.progress = 0.9f * (2 - operation.framesLeft) / 2f;
                return;
            }
            string name = pendingScene;
            pendingScene = null;
            pendingOperation = null;
            LoadScene(name);
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
        }
    }
}
