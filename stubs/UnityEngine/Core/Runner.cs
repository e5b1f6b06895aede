// Stands in for the engine's player loop. Not an engine type: the small API a host uses to play the
// player's part (register scene builders, run frames, deliver clicks and keys), plus the bookkeeping
// behind the engine types (live objects, lifecycle calls, timers, end-of-frame destruction, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Runner
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly List<string> s_SceneNames = new List<string>();
        static readonly List<Action> s_SceneBuilders = new List<Action>();
        static string s_PendingScene;
        static AsyncOperation s_PendingOp;
        static int s_Deferring;
        internal static int s_FrameCount;
        internal static bool s_InFrame;
        internal static bool s_EndOfFrame;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due;
            public float repeat;
            public bool cancelled;
        }

        // ---- the host's API ----

        // Build index = order of registration.
        public static void RegisterScene(string name, Action build)
        {
            int i = s_SceneNames.IndexOf(name);
            if (i >= 0)
                s_SceneBuilders[i] = build;
            else
            {
                s_SceneNames.Add(name);
                s_SceneBuilders.Add(build);
            }
        }

        public static void LoadFirstScene(string name)
        {
            ApplyScene(name);
        }

        public static void Frame(float deltaTime)
        {
            s_InFrame = true;
            s_EndOfFrame = false;
            s_FrameCount++;
            try
            {
                Input.BeginFrame();
                Time.Advance(deltaTime);

                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                    {
                        mb.m_Started = true;
                        IEnumerator routine = Messages.Send(mb, "Start") as IEnumerator;
                        if (routine != null)
                            Coroutines.Start(mb, routine, null);
                    }
                // The frame sends Start, Update and LateUpdate but never FixedUpdate. Unlike the
                // engine, which calls FixedUpdate in steps of Time.fixedDeltaTime, this stub
                // ignores fixedDeltaTime.
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                        Messages.Send(mb, "Update");

                Coroutines.Resume(false);
                RunTimers();
                RaiseTick();

                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                        Messages.Send(mb, "LateUpdate");

                s_EndOfFrame = true;
                Coroutines.Resume(true);
                ProcessDestroyQueue();

                if (s_PendingScene != null)
                {
                    string name = s_PendingScene;
                    AsyncOperation op = s_PendingOp;
                    s_PendingScene = null;
                    s_PendingOp = null;
                    ApplyScene(name);
                    // A LoadSceneAsync operation completes at the end of the same frame that asked
                    // for it, with progress going straight from 0.9 to 1. The engine finishes an
                    // asynchronous load only in a later frame.
                    if (op != null)
                        op.isDone = true;
                }
                Input.EndFrame();
                s_Objects.RemoveAll(go => go.m_Destroyed);
                s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
                s_Timers.RemoveAll(t => t.cancelled);
                Coroutines.Compact();
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // Pointer down, up and click on the target now (and the mouse button down/up in the next frame).
        public static void Click(GameObject target, PointerEventData.InputButton button)
        {
            Pointer.Click(target, button);
        }

        public static void Enter(GameObject target)
        {
            Pointer.Enter(target);
        }

        public static void Exit(GameObject target)
        {
            Pointer.Exit(target);
        }

        // GetKeyDown / GetKey are true during the next Frame only.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // Runs inside a later Frame, once Time.time has advanced by seconds.
        public static void After(float seconds, Action action)
        {
            s_Timers.Add(new Timer { action = action, due = Time.time + seconds, repeat = -1f });
        }

        // Raised in every Frame after Update, coroutines and timers.
        public static event Action Tick;

        public static bool QuitRequested { get; private set; }

        // Destroys every object and clears all state (objects, scenes, timers, coroutines, input, time).
        // Handlers of Tick stay subscribed.
        public static void Reset()
        {
            foreach (GameObject go in Roots())
                DestroyNow(go);
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_DestroyQueue.Clear();
            s_Timers.Clear();
            s_SceneNames.Clear();
            s_SceneBuilders.Clear();
            s_PendingScene = null;
            s_PendingOp = null;
            s_Deferring = 0;
            s_FrameCount = 0;
            QuitRequested = false;
            Coroutines.Clear();
            Time.Reset();
            Input.Reset();
            SceneManager.s_Active = new Scene();
            EventSystem.ClearAll();
        }

        // ---- bookkeeping for the engine types ----

        internal static bool Deferring { get { return s_Deferring > 0; } }

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static IEnumerable<GameObject> Objects()
        {
            for (int i = 0; i < s_Objects.Count; i++)
                if (!s_Objects[i].m_Destroyed)
                    yield return s_Objects[i];
        }

        // The live root objects, in order of creation (also the host's `show` and its name lookup).
        public static List<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_Objects)
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                    list.Add(go);
            return list;
        }

        // Called when go's activeInHierarchy may have changed (SetActive, SetParent).
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
                return;
            if (!now)
                DeactivateTree(go);
            else if (!Deferring)
                ActivateTree(go);
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && go.activeInHierarchy)
                    mb.Activate();
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf && go.activeInHierarchy)
                    ActivateTree(child.m_GameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.Disable();
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf)
                    DeactivateTree(child.m_GameObject);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_DestroyQueue.Contains(obj))
                s_DestroyQueue.Add(obj);
        }

        static void ProcessDestroyQueue()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in batch)
                    DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
                return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                Transform p = go.m_Transform.m_Parent;
                DestroyTree(go, go.activeInHierarchy);
                if (p != null)
                    p.m_Children.Remove(go.m_Transform);
            }
            else if (c is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (c != null)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
                obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
                DestroyComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DestroyTree(child.m_GameObject, active && child.m_GameObject.m_ActiveSelf);
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.Disable();
                mb.StopAllCoroutines();
                CancelTimers(mb, null);
                if (mb.m_Awoken)
                    Messages.Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        // Objects made while building run Awake / OnEnable afterwards, as a loaded scene does.
        static void Build(Action build)
        {
            s_Deferring++;
            try
            {
                if (build != null)
                    build();
            }
            finally
            {
                s_Deferring--;
            }
            if (s_Deferring == 0)
                foreach (GameObject go in Objects())
                    if (go.activeInHierarchy)
                        foreach (Component c in go.m_Components.ToArray())
                        {
                            MonoBehaviour mb = c as MonoBehaviour;
                            if (mb != null && go.activeInHierarchy)
                                mb.Activate();
                        }
        }

        static void ApplyScene(string name)
        {
            foreach (GameObject go in Roots())
                if (!go.m_DontDestroy)
                    DestroyNow(go);
            // A name that was never registered still destroys the current scene and activates an
            // empty scene with build index -1. The engine instead logs an error and keeps the
            // current scene.
            int index = s_SceneNames.IndexOf(name);
            SceneManager.s_Active = new Scene(name, index);
            Time.LevelLoaded();
            Build(index >= 0 ? s_SceneBuilders[index] : null);
        }

        internal static AsyncOperation RequestScene(string name)
        {
            s_PendingScene = name;
            s_PendingOp = new AsyncOperation();
            return s_PendingOp;
        }

        internal static string SceneName(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < s_SceneNames.Count ? s_SceneNames[buildIndex] : null;
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (Messages.Find(owner.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            s_Timers.Add(new Timer { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelTimers(MonoBehaviour owner, string method)
        {
            foreach (Timer t in s_Timers)
                if (t.owner == owner && (method == null || t.method == method))
                    t.cancelled = true;
        }

        internal static bool HasTimer(MonoBehaviour owner, string method)
        {
            foreach (Timer t in s_Timers)
                if (!t.cancelled && t.owner == owner && t.method == method)
                    return true;
            return false;
        }

        static void RunTimers()
        {
            foreach (Timer t in s_Timers.ToArray())
            {
                if (t.cancelled || Time.time < t.due)
                    continue;
                if (t.repeat > 0f)
                    t.due += t.repeat;
                else
                    t.cancelled = true;
                if (t.action != null)
                {
                    try
                    {
                        t.action();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                else if (t.owner.m_Destroyed)
                    t.cancelled = true;
                else
                    Messages.Call(t.owner, Messages.Find(t.owner.GetType(), t.method, 0), null);
            }
        }

        static void RaiseTick()
        {
            Action tick = Tick;
            if (tick == null)
                return;
            try
            {
                tick();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Application.Quit: OnApplicationQuit to the running scripts, then the host ends its loop.
        internal static void RequestQuit()
        {
            if (QuitRequested)
                return;
            QuitRequested = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Live && !mb.m_Destroyed)
                    Messages.Send(mb, "OnApplicationQuit");
        }
    }
}
