// Stand-in for the Unity engine: EngineLoop, the stand-in's own frame driver (not a Unity API).
// The example program and the tests call Frame() once per frame; it runs Start, FixedUpdate, physics,
// Update, coroutines and Invokes, LateUpdate, end-of-frame coroutines and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Frame hands this same step to Time.Advance on every frame, whereas Unity's frame time
        /// follows how long each real frame took.
        /// </summary>
        public static float FrameTime = 1f / 30f;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        private sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double due;
            internal float rate;
            internal bool cancelled;
        }

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Behaviour> builtBehaviours = new List<Behaviour>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methodCache =
            new Dictionary<(Type, string, int), MethodInfo>();
        private static int buildDepth;

        public static IEnumerable<GameObject> Roots
        {
            get { return roots.FindAll(r => !r.destroyed); }
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, list);
            }
            return list;
        }

        private static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.destroyed)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list);
            }
        }

        private static List<Behaviour> AllBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in AllObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static bool IsLive(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);

            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (Behaviour b in AllBehaviours())
                {
                    if (!b.started && b.awoken && IsLive(b))
                    {
                        b.started = true;
                        any = true;
                        CallMessage(b, "Start", null);
                    }
                }
                if (!any)
                {
                    break;
                }
            }

            // FixedUpdate and the physics step run exactly once per frame here, whereas Unity runs
            // them zero or more times, as its fixed timestep fits the time passed.
            CallStarted("FixedUpdate");
            Guard(Physics.Step);
            Guard(Input.Tick);
            CallStarted("Update");
            RunCoroutines(false);
            RunInvokes();
            CallStarted("LateUpdate");
            RunCoroutines(true);
            Guard(SceneManager.EndOfFrame);
        }

        private static void CallStarted(string methodName)
        {
            foreach (Behaviour b in AllBehaviours())
            {
                if (b.started && IsLive(b))
                {
                    CallMessage(b, methodName, null);
                }
            }
        }

        private static void CallAll(string methodName, object arg)
        {
            foreach (Behaviour b in AllBehaviours())
            {
                if (b.awoken && IsLive(b))
                {
                    CallMessage(b, methodName, arg);
                }
            }
        }

        public static void Quit()
        {
            CallAll("OnApplicationQuit", null);
        }

        // Destroys every object at once, without callbacks, and clears all engine state.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
            {
                foreach (GameObject go in AllObjectsUnder(root))
                {
                    go.destroyed = true;
                    foreach (Component c in go.components)
                    {
                        c.destroyed = true;
                    }
                }
            }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            builtBehaviours.Clear();
            buildDepth = 0;
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Exceptions.Clear();
        }

        private static List<GameObject> AllObjectsUnder(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(go, list);
            return list;
        }

        // ---- exceptions and messages ----

        internal static void Report(Exception e)
        {
            Debug.LogException(e);
            Exceptions.Add(e);
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // Finds an instance method by name (any access, base classes too) with at most one parameter.
        internal static MethodInfo FindMethod(Type type, string name, int preferredParameters)
        {
            var key = (type, name, preferredParameters);
            if (methodCache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo best = null;
            for (Type t = type; t != null && best == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = m.GetParameters().Length;
                    if (count == preferredParameters)
                    {
                        best = m;
                        break;
                    }
                    if (count <= 1 && best == null)
                    {
                        best = m;
                    }
                }
            }
            methodCache[key] = best;
            return best;
        }

        // Calls a message on a component if it has it (exceptions are reported); true if the method exists.
        internal static bool CallMessage(Component target, string methodName, object arg)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName, arg != null ? 1 : 0);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 1 ? new object[] { arg } : null;
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        // ---- hierarchy, activation and building ----

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        // Runs code that builds objects (a prefab or a scene) the way Unity loads them: Awake and OnEnable of
        // everything built run only once the whole build is done.
        internal static void Build(Action build)
        {
            buildDepth++;
            try
            {
                build();
            }
            finally
            {
                buildDepth--;
                if (buildDepth == 0)
                {
                    Behaviour[] built = builtBehaviours.ToArray();
                    builtBehaviours.Clear();
                    foreach (Behaviour b in built)
                    {
                        if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy)
                        {
                            Wake(b);
                        }
                    }
                }
            }
        }

        private static void Wake(Behaviour b)
        {
            b.awoken = true;
            CallMessage(b, "Awake", null);
            if (IsLive(b))
            {
                CallMessage(b, "OnEnable", null);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is Behaviour b))
            {
                return;
            }
            if (buildDepth > 0)
            {
                builtBehaviours.Add(b);
            }
            else if (b.gameObject.activeInHierarchy)
            {
                Wake(b);
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            List<GameObject> changed = new List<GameObject>();
            CollectChanged(go, changed);
            foreach (GameObject g in changed)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed)
                    {
                        continue;
                    }
                    if (nowActive)
                    {
                        if (!g.activeInHierarchy)
                        {
                            continue;
                        }
                        if (!b.awoken)
                        {
                            if (buildDepth > 0)
                            {
                                builtBehaviours.Add(b);
                            }
                            else
                            {
                                Wake(b);
                            }
                        }
                        else if (b.enabled)
                        {
                            CallMessage(b, "OnEnable", null);
                        }
                    }
                    else
                    {
                        if (b.awoken && b.enabled)
                        {
                            CallMessage(b, "OnDisable", null);
                        }
                        StopRoutines(b);
                    }
                }
            }
        }

        private static void CollectChanged(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    CollectChanged(child.gameObject, list);
                }
            }
        }

        // ---- destroying and scene unloading ----

        internal static void UnloadScene()
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> all = AllObjectsUnder(go);
                foreach (GameObject g in all)
                {
                    if (!g.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && !b.destroyed && b.awoken && b.enabled)
                        {
                            CallMessage(b, "OnDisable", null);
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && !b.destroyed && b.awoken)
                        {
                            CallMessage(b, "OnDestroy", null);
                        }
                        StopRoutines(c);
                    }
                }
                go.transform.Detach();
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy)
                    {
                        CallMessage(b, "OnDisable", null);
                    }
                    CallMessage(b, "OnDestroy", null);
                }
                StopRoutines(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name +
                    "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || c.done)
            {
                c.done = true;
                // Like Unity, a coroutine waiting on this one goes on at once.
                foreach (Coroutine parent in coroutines.ToArray())
                {
                    if (!parent.done && ReferenceEquals(parent.waitingOn, c) && !parent.owner.destroyed &&
                        parent.owner.gameObject.activeInHierarchy)
                    {
                        Step(parent);
                    }
                }
                return;
            }
            object current = c.routine.Current;
            c.yieldFrame = Time.frameCount;
            if (current is WaitForSeconds wait)
            {
                c.resumeAt = Time.preciseTime + wait.seconds;
            }
            else if (current is IEnumerator nested)
            {
                current = StartCoroutine(c.owner, nested, null);
            }
            c.waitingOn = current;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                if (endOfFrame != c.waitingOn is WaitForEndOfFrame)
                {
                    continue;
                }
                if (!endOfFrame && c.yieldFrame >= Time.frameCount)
                {
                    continue;
                }
                bool ready;
                switch (c.waitingOn)
                {
                    case WaitForSeconds _:
                        ready = Time.preciseTime + 1e-6 >= c.resumeAt;
                        break;
                    case Coroutine nested:
                        ready = nested.done;
                        break;
                    case AsyncOperation operation:
                        ready = operation.isDone;
                        break;
                    default:
                        ready = true;
                        break;
                }
                if (ready)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner) && match(c))
                {
                    c.done = true;
                }
            }
        }

        private static void StopRoutines(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, x => true);
                CancelInvokes(mb, null);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float rate)
        {
            if (FindMethod(owner.GetType(), methodName, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName +
                    " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry
            {
                owner = owner, methodName = methodName, due = Time.preciseTime + time, rate = rate
            });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName))
                {
                    e.cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return invokes.Exists(e => !e.cancelled && ReferenceEquals(e.owner, owner) &&
                (methodName == null || e.methodName == methodName));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || e.owner.destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (Time.preciseTime + 1e-6 < e.due)
                {
                    continue;
                }
                if (e.rate > 0f)
                {
                    e.due += e.rate;
                }
                else
                {
                    e.cancelled = true;
                }
                CallMessage(e.owner, e.methodName, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }
    }
}
