// Stand-in for the Unity engine (UnityEngine): Player, the stand-in-only frame loop (Unity's player loop), plus the scene, invoke and coroutine bookkeeping. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs Unity's frame loop. Each frame: Start for behaviours that have not started, FixedUpdate
    /// (as many fixed steps as the elapsed time holds), Update, due invokes, coroutines, LateUpdate,
    /// end-of-frame coroutines, then the objects passed to Destroy are destroyed.
    /// All engine calls happen on the thread that runs frames.
    /// </summary>
    public static class Player
    {
        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float rate;
            public bool repeating;
            public bool cancelled;
        }

        private class PendingDestroy
        {
            public Object obj;
            public float time;
        }

        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> s_pendingDestroys = new List<PendingDestroy>();

        private static bool s_inFrame;
        /// <summary>
        /// The clock starts when Player's static fields are initialized, which can be later than
        /// program start, so realtimeSinceStartup can run behind; Unity counts from application
        /// start.
        /// </summary>
        private static readonly Stopwatch s_realClock = Stopwatch.StartNew();
        private static double s_lastFrameRealTime = -1;

        private static string s_resourcesPath;
        private static string s_prefsPath;

        /// <summary>Folder that Resources.Load reads (default: Resources beside the program).</summary>
        public static string ResourcesPath
        {
            get
            {
                if (s_resourcesPath == null)
                {
                    s_resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
                }
                return s_resourcesPath;
            }
            set { s_resourcesPath = value; }
        }

        /// <summary>File that PlayerPrefs keeps its values in (default: PlayerPrefs.txt beside the program).</summary>
        public static string PrefsPath
        {
            get
            {
                if (s_prefsPath == null)
                {
                    s_prefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
                }
                return s_prefsPath;
            }
            set { s_prefsPath = value; }
        }

        internal static float RealTime
        {
            get { return (float)s_realClock.Elapsed.TotalSeconds; }
        }

        /// <summary>Runs one frame; game time advances by the real time since the last frame (at most Time.maximumDeltaTime).</summary>
        public static void Frame()
        {
            double now = s_realClock.Elapsed.TotalSeconds;
            float dt;
            if (s_lastFrameRealTime < 0)
            {
                dt = FrameInterval();
            }
            else
            {
                dt = (float)(now - s_lastFrameRealTime);
            }
            if (dt > Time.maximumDeltaTime)
            {
                dt = Time.maximumDeltaTime;
            }
            RunFrame(dt);
        }

        /// <summary>Runs one frame that advances game time by exactly deltaTime (before Time.timeScale).</summary>
        public static void Frame(float deltaTime)
        {
            // deltaTime is not capped at Time.maximumDeltaTime here, and a negative value becomes
            // zero, while Unity never lets one frame's Time.deltaTime exceed
            // Time.maximumDeltaTime.
            RunFrame(deltaTime);
        }

        /// <summary>Runs frames in real time (about Application.targetFrameRate a second) for the given seconds.</summary>
        public static void Run(float seconds)
        {
            RunUntil(null, seconds);
        }

        /// <summary>Runs frames in real time until done() is true or the timeout passes; returns done().</summary>
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (true)
            {
                if (done != null && done())
                {
                    return true;
                }
                if (sw.Elapsed.TotalSeconds >= timeoutSeconds)
                {
                    return done != null && done();
                }
                double frameStart = sw.Elapsed.TotalSeconds;
                Frame();
                double wait = FrameInterval() - (sw.Elapsed.TotalSeconds - frameStart);
                double left = timeoutSeconds - sw.Elapsed.TotalSeconds;
                if (wait >= left)
                {
                    // The time is up before the next frame would start.
                    if (left > 0)
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(left));
                    }
                    return done != null && done();
                }
                if (wait > 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait));
                }
            }
        }

        /// <summary>
        /// For tests: destroys every scene object at once (OnDisable/OnDestroy run), drops pending
        /// invokes, coroutines and destroys, clears the loaded-resource cache and restarts game time.
        /// </summary>
        public static void Reset()
        {
            if (s_inFrame)
            {
                throw new InvalidOperationException("Player.Reset cannot run inside a frame.");
            }
            GameObject[] roots = s_roots.ToArray();
            for (int i = 0; i < roots.Length; i++)
            {
                if (!roots[i].m_destroyed)
                {
                    Engine.DestroyNow(roots[i]);
                }
            }
            s_roots.Clear();
            s_behaviours.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_pendingDestroys.Clear();
            Resources.ClearCache();
            PlayerPrefs.Forget();
            Time.ResetTime();
            s_lastFrameRealTime = -1;
        }

        private static float FrameInterval()
        {
            int rate = Application.targetFrameRate;
            if (rate <= 0)
            {
                rate = 60;
            }
            return 1f / rate;
        }

        private static void RunFrame(float dt)
        {
            if (s_inFrame)
            {
                throw new InvalidOperationException("Player.Frame cannot run inside a frame.");
            }
            if (dt < 0f)
            {
                dt = 0f;
            }
            s_inFrame = true;
            try
            {
                s_lastFrameRealTime = s_realClock.Elapsed.TotalSeconds;
                Time.BeginFrame(dt);

                MonoBehaviour[] list = s_behaviours.ToArray();

                // Start
                for (int i = 0; i < list.Length; i++)
                {
                    MonoBehaviour b = list[i];
                    if (b.m_enableCalled && !b.m_started && !b.m_destroyed)
                    {
                        b.m_started = true;
                        Engine.CallMessage(b, "Start");
                    }
                }

                // FixedUpdate, once per fixed step that the elapsed time holds
                while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 0.00001f)
                {
                    Time.s_fixedTime += Time.fixedDeltaTime;
                    Time.s_inFixedStep = true;
                    try
                    {
                        RunMessage(list, "FixedUpdate");
                    }
                    finally
                    {
                        Time.s_inFixedStep = false;
                    }
                }

                // Update
                RunMessage(list, "Update");

                // Invokes and coroutines
                RunInvokes();
                RunCoroutines(false);

                // LateUpdate
                RunMessage(list, "LateUpdate");

                // End of frame
                RunCoroutines(true);
                RunDestroys();

                s_behaviours.RemoveAll(b => b.m_destroyed);
            }
            finally
            {
                s_inFrame = false;
            }
        }

        private static void RunMessage(MonoBehaviour[] list, string message)
        {
            for (int i = 0; i < list.Length; i++)
            {
                MonoBehaviour b = list[i];
                if (b.m_enableCalled && b.m_started && !b.m_destroyed)
                {
                    Engine.CallMessage(b, message);
                }
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            PendingDestroy p = new PendingDestroy();
            p.obj = obj;
            p.time = Time.time + (delay > 0f ? delay : 0f);
            s_pendingDestroys.Add(p);
        }

        private static void RunDestroys()
        {
            if (s_pendingDestroys.Count == 0)
            {
                return;
            }
            PendingDestroy[] list = s_pendingDestroys.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                PendingDestroy p = list[i];
                if (p.time <= Time.time)
                {
                    s_pendingDestroys.Remove(p);
                    if (!p.obj.m_destroyed)
                    {
                        Engine.DestroyNow(p.obj);
                    }
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float rate, bool repeating)
        {
            if (Engine.FindMethod(owner.GetType(), methodName, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            InvokeEntry e = new InvokeEntry();
            e.owner = owner;
            e.method = methodName;
            e.time = Time.time + (time > 0f ? time : 0f);
            e.rate = rate;
            e.repeating = repeating;
            s_invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            for (int i = s_invokes.Count - 1; i >= 0; i--)
            {
                InvokeEntry e = s_invokes[i];
                if (e.owner == (object)owner && (methodName == null || e.method == methodName))
                {
                    e.cancelled = true;
                    s_invokes.RemoveAt(i);
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            for (int i = 0; i < s_invokes.Count; i++)
            {
                InvokeEntry e = s_invokes[i];
                if (e.owner == (object)owner && !e.cancelled && (methodName == null || e.method == methodName))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes()
        {
            if (s_invokes.Count == 0)
            {
                return;
            }
            InvokeEntry[] list = s_invokes.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                InvokeEntry e = list[i];
                // A repeating invoke catches up when its rate is shorter than the frame.
                int calls = 0;
                while (!e.cancelled && e.time <= Time.time && calls < 1000)
                {
                    if (e.owner.m_destroyed)
                    {
                        e.cancelled = true;
                        s_invokes.Remove(e);
                        break;
                    }
                    if (e.repeating)
                    {
                        e.time += e.rate > 0f ? e.rate : Time.deltaTime > 0f ? Time.deltaTime : 0.001f;
                    }
                    else
                    {
                        e.cancelled = true;
                        s_invokes.Remove(e);
                    }
                    calls++;
                    Engine.CallMethod(e.owner, e.method, null, false);
                }
            }
            s_invokes.RemoveAll(x => x.owner.m_destroyed);
        }

        // ---- Coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.m_owner = owner;
            c.m_routine = routine;
            s_coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopAllRoutines(MonoBehaviour owner)
        {
            Coroutine[] list = s_coroutines.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].m_owner == (object)owner)
                {
                    Stop(list[i]);
                }
            }
        }

        private static void Stop(Coroutine c)
        {
            c.m_done = true;
            s_coroutines.Remove(c);
        }

        private static bool OwnerAlive(Coroutine c)
        {
            MonoBehaviour o = c.m_owner;
            if (o == null)
            {
                return false;
            }
            return o.m_gameObject == null || o.m_gameObject.activeInHierarchy;
        }

        /// <summary>Resumes the coroutine until its next yield, then records what it waits for.</summary>
        private static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.m_done)
                {
                    return;
                }
                if (!OwnerAlive(c))
                {
                    Stop(c);
                    return;
                }
                bool more;
                try
                {
                    more = c.m_routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.m_owner);
                    more = false;
                }
                if (c.m_done)
                {
                    return;
                }
                if (!more)
                {
                    Finish(c);
                    return;
                }
                object y = c.m_routine.Current;
                c.m_waitCustom = null;
                c.m_waitAsync = null;
                c.m_waitNested = null;
                if (y == null)
                {
                    c.m_waitKind = Coroutine.WaitKind.NextFrame;
                    c.m_waitFrame = Time.frameCount + 1;
                }
                else if (y is WaitForSeconds)
                {
                    c.m_waitKind = Coroutine.WaitKind.Seconds;
                    c.m_waitTime = Time.time + ((WaitForSeconds)y).m_Seconds;
                    c.m_waitFrame = Time.frameCount + 1;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.m_waitKind = Coroutine.WaitKind.EndOfFrame;
                    c.m_waitFrame = Time.frameCount;
                }
                else if (y is CustomYieldInstruction)
                {
                    c.m_waitKind = Coroutine.WaitKind.Custom;
                    c.m_waitCustom = (CustomYieldInstruction)y;
                }
                else if (y is AsyncOperation)
                {
                    c.m_waitKind = Coroutine.WaitKind.Async;
                    c.m_waitAsync = (AsyncOperation)y;
                }
                else if (y is Coroutine)
                {
                    Coroutine child = (Coroutine)y;
                    if (child.m_done)
                    {
                        continue;
                    }
                    WaitFor(c, child);
                }
                else if (y is IEnumerator)
                {
                    Coroutine child = StartRoutine(c.m_owner, (IEnumerator)y);
                    if (child.m_done)
                    {
                        continue;
                    }
                    WaitFor(c, child);
                }
                else
                {
                    c.m_waitKind = Coroutine.WaitKind.NextFrame;
                    c.m_waitFrame = Time.frameCount + 1;
                }
                return;
            }
        }

        private static void WaitFor(Coroutine c, Coroutine child)
        {
            c.m_waitKind = Coroutine.WaitKind.Nested;
            c.m_waitNested = child;
            if (child.m_waiters == null)
            {
                child.m_waiters = new List<Coroutine>();
            }
            child.m_waiters.Add(c);
        }

        private static void Finish(Coroutine c)
        {
            Stop(c);
            if (c.m_waiters == null)
            {
                return;
            }
            Coroutine[] waiters = c.m_waiters.ToArray();
            c.m_waiters = null;
            for (int i = 0; i < waiters.Length; i++)
            {
                Coroutine w = waiters[i];
                if (!w.m_done && w.m_waitKind == Coroutine.WaitKind.Nested && w.m_waitNested == c)
                {
                    w.m_waitNested = null;
                    Step(w);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            if (s_coroutines.Count == 0)
            {
                return;
            }
            Coroutine[] list = s_coroutines.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                Coroutine c = list[i];
                if (c.m_done)
                {
                    continue;
                }
                if (!OwnerAlive(c))
                {
                    Stop(c);
                    continue;
                }
                bool ready = false;
                switch (c.m_waitKind)
                {
                    case Coroutine.WaitKind.NextFrame:
                        ready = !endOfFrame && Time.frameCount >= c.m_waitFrame;
                        break;
                    case Coroutine.WaitKind.Seconds:
                        ready = !endOfFrame && Time.time >= c.m_waitTime && Time.frameCount >= c.m_waitFrame;
                        break;
                    case Coroutine.WaitKind.EndOfFrame:
                        ready = endOfFrame && Time.frameCount >= c.m_waitFrame;
                        break;
                    case Coroutine.WaitKind.Custom:
                        if (!endOfFrame)
                        {
                            try
                            {
                                ready = !c.m_waitCustom.keepWaiting;
                            }
                            catch (Exception e)
                            {
                                Debug.LogException(e, c.m_owner);
                                ready = true;
                            }
                        }
                        break;
                    case Coroutine.WaitKind.Async:
                        ready = !endOfFrame && c.m_waitAsync.isDone;
                        break;
                    case Coroutine.WaitKind.Nested:
                        ready = !endOfFrame && (c.m_waitNested == null || c.m_waitNested.m_done);
                        break;
                }
                if (ready)
                {
                    Step(c);
                }
            }
        }
    }
}
