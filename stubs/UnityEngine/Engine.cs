// Plain stand-in for the Unity engine's player loop, written for this project: the host-facing driver
// (Engine.Reset/Step/RunFrames/RunUntil/BeginBuild/EndBuild) and the lifecycle of MonoBehaviours.
// Frame order: Start (pending), FixedUpdate + Physics2D.Step per 0.02 s of scaled time, Start (pending), Update,
// Invoke calls, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, deferred Destroy, scene load.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives the scene for the host one fixed-length frame at a time and runs the MonoBehaviour
    /// lifecycle. Objects and behaviours register here as they are created, and Step walks them
    /// through the frame order given above. Destroy, Invoke, scene loads and end-of-frame
    /// operations are queued here and settled at their place in that frame. Each behaviour's
    /// awoken, enableSent, started, pendingBuild and destroyed flags keep Awake and Start to once
    /// each and keep OnEnable and OnDisable in pairs. Step throws if it is called from inside a
    /// frame. Unity has no such public class, because its engine drives its own player loop.
    /// </summary>
    public static class Engine
    {
        /// <summary>Real seconds per frame.</summary>
        public const float FrameTime = 1f / 30;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frameCount;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> buildPending = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<AsyncOperation> endOfFrameOperations = new List<AsyncOperation>();
        static int buildDepth;
        static bool inFrame;
        static int pendingSceneIndex = -1;
        static AsyncOperation pendingSceneOperation;

        sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal MethodInfo method;
            internal double due;
            internal int frame;
        }

        /// <summary>
        /// Destroys every object at once (no messages), forgets coroutines, Invoke calls and pending loads, and
        /// resets the clock, input and the Random seed. Registered scenes are kept; PlayerPrefs are untouched.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            buildPending.Clear();
            pendingDestroy.Clear();
            invocations.Clear();
            endOfFrameOperations.Clear();
            Coroutines.Clear();
            buildDepth = 0;
            inFrame = false;
            frameCount = 0;
            pendingSceneIndex = -1;
            pendingSceneOperation = null;
            SceneManager.activeIndex = -1;
            Time.Reset();
            Input.Reset();
            Random.InitState(0);
        }

        /// <summary>Runs one frame of FrameTime real seconds.</summary>
        public static void Step()
        {
            if (inFrame) throw new InvalidOperationException("Engine.Step was called inside a frame.");
            inFrame = true;
            try
            {
                frameCount++;
                Time.BeginFrame(FrameTime);
                Input.BeginFrame();
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.gameTime + 1e-6)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try
                    {
                        CallAll("FixedUpdate");
                        Physics2D.Step(Time.fixedDeltaTime);
                    }
                    finally
                    {
                        Time.inFixedStep = false;
                    }
                }
                RunStarts();
                CallAll("Update");
                RunInvocations();
                Coroutines.RunUpdatePhase();
                CallAll("LateUpdate");
                CallAll("OnGUI");
                Coroutines.RunEndOfFramePhase();
                ProcessDestroys();
                foreach (AsyncOperation op in endOfFrameOperations) op.done = true;
                endOfFrameOperations.Clear();
                ProcessSceneLoad();
                Input.EndFrame();
                Coroutines.Compact();
                behaviours.RemoveAll(mb => mb.destroyed);
            }
            finally
            {
                inFrame = false;
            }
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Step();
        }

        /// <summary>Steps until cond() holds (checked before each frame) or maxRealSeconds have passed.</summary>
        public static bool RunUntil(Func<bool> cond, float maxRealSeconds)
        {
            double start = Time.realTime;
            while (!cond())
            {
                if (Time.realTime - start >= maxRealSeconds - 1e-6) return false;
                Step();
            }
            return true;
        }

        /// <summary>Objects created until EndBuild get Awake/OnEnable only at EndBuild, as in a scene load.</summary>
        public static void BeginBuild() { buildDepth++; }

        public static void EndBuild()
        {
            if (buildDepth == 0) return;
            if (--buildDepth > 0) return;
            MonoBehaviour[] built = buildPending.ToArray();
            buildPending.Clear();
            foreach (MonoBehaviour mb in built) mb.pendingBuild = false;
            foreach (MonoBehaviour mb in built) Wake(mb);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (buildDepth > 0)
            {
                mb.pendingBuild = true;
                buildPending.Add(mb);
            }
            else
            {
                Wake(mb);
            }
        }

        /// <summary>Lifecycle for a freshly cloned hierarchy whose fields are all copied.</summary>
        internal static void TreeCloned(GameObject root, List<MonoBehaviour> cloned)
        {
            behaviours.AddRange(cloned);
            if (buildDepth > 0)
            {
                foreach (MonoBehaviour mb in cloned) mb.pendingBuild = true;
                buildPending.AddRange(cloned);
            }
            else if (root.activeInHierarchy)
            {
                ActivateTree(root);
            }
        }

        /// <summary>Awake (once) and OnEnable, if the object is active in hierarchy.</summary>
        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.pendingBuild || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake", null);
            }
            if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Messages.Send(mb, "OnEnable", null);
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive == wasActive) return;
            if (isActive) ActivateTree(go);
            else DeactivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Wake(mb);
            }
            foreach (Transform child in go.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (mb.enableSent)
                {
                    mb.enableSent = false;
                    Messages.Send(mb, "OnDisable", null);
                }
                Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.pendingBuild || !mb.awoken || mb.gameObject == null) return;
            if (!mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.enableSent)
            {
                mb.enableSent = true;
                Messages.Send(mb, "OnEnable", null);
            }
            else if (!mb.enabled && mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Send(mb, "OnDisable", null);
            }
        }

        /// <summary>Start, once, for every awoken, enabled behaviour on an active object.</summary>
        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || !mb.awoken || mb.destroyed || mb.pendingBuild || !mb.enabled) continue;
                    if (!mb.gameObject.activeInHierarchy) continue;
                    mb.started = true;
                    any = true;
                    Messages.Send(mb, "Start", null);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started || mb.destroyed || !mb.enabled || !Messages.Has(mb.GetType(), message)) continue;
                if (!mb.gameObject.activeInHierarchy) continue;
                Messages.Send(mb, message, null);
            }
        }

        internal static void ScheduleInvoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo method = Messages.Find(owner.GetType(), methodName, 0);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            invocations.Add(new Invocation { owner = owner, method = method, due = Time.gameTime + time, frame = frameCount });
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.owner.destroyed)
                {
                    invocations.Remove(inv);
                    continue;
                }
                if (inv.frame >= frameCount || Time.gameTime < inv.due - 1e-6) continue;
                invocations.Remove(inv);
                Messages.Call(inv.owner, inv.method, null);
            }
        }

        internal static void RequestDestroy(Object obj)
        {
            if (!pendingDestroy.Exists(o => ReferenceEquals(o, obj))) pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            // A Transform passed here is ignored without any message, whereas Unity logs an error
            // when asked to destroy a Transform.
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                DestroyTree(go);
                Transform parent = go.transform.parentTransform;
                if ((object)parent != null) parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableSent)
                    {
                        mb.enableSent = false;
                        Messages.Send(mb, "OnDisable", null);
                    }
                    Coroutines.StopAll(mb);
                    if (mb.awoken) Messages.Send(mb, "OnDestroy", null);
                }
                c.destroyed = true;
                if ((object)c.gameObject != null) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    if (mb.awoken) Messages.Send(mb, "OnDestroy", null);
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.destroyed = true;
            objects.RemoveAll(o => ReferenceEquals(o, go));
        }

        internal static void CompleteAtEndOfFrame(AsyncOperation op) { endOfFrameOperations.Add(op); }

        internal static void RequestSceneLoad(int index, AsyncOperation op)
        {
            if (pendingSceneOperation != null && pendingSceneOperation != op) pendingSceneOperation.done = true;
            pendingSceneIndex = index;
            pendingSceneOperation = op;
        }

        static void ProcessSceneLoad()
        {
            if (pendingSceneIndex < 0) return;
            int index = pendingSceneIndex;
            AsyncOperation op = pendingSceneOperation;
            pendingSceneIndex = -1;
            pendingSceneOperation = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
            }
            SceneManager.activeIndex = index;
            BeginBuild();
            try
            {
                SceneManager.Builder(index)();
            }
            finally
            {
                EndBuild();
            }
            if (op != null) op.done = true;
        }
    }

    /// <summary>Finds engine message methods by reflection (any visibility, inherited) and calls them.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most-derived method of that name taking at most maxParameters parameters.</summary>
        internal static MethodInfo Find(Type type, string name, int maxParameters)
        {
            if (cache.TryGetValue((type, name, maxParameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= maxParameters && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            cache[(type, name, maxParameters)] = found;
            return found;
        }

        internal static bool Has(Type type, string name) { return Find(type, name, 0) != null; }

        internal static void Send(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name, arg == null ? 0 : 1);
            if (m != null) Call(mb, m, arg);
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
