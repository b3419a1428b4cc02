// Stand-in for the Unity engine's player loop, and the calls that the host program makes (not
// Unity's API; the example and the tests only): register a scene builder per build index, run a
// frame, press, move and release the mouse, quit, and reset between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float time;
        }

        class Repeating
        {
            public MonoBehaviour owner;
            public string method;
            public float next, rate;
        }

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Repeating> repeating = new List<Repeating>();
        static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        static int frame;
        static GameObject pressed;
        internal static int activeScene;
        internal static int? pendingScene;
        internal static AsyncOperation pendingAsync;

        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        /// <summary>
        /// One frame: Start for behaviours not yet started, physics, mouse messages, Update, due
        /// invokes, coroutines, due destroys, then a pending scene load.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = GameObject.ActiveComponents<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started))
                if (Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Physics.Step();
            Mouse();
            foreach (var b in behaviours)
                if (b.started && Live(b)) Send(b, "Update");
            foreach (var r in repeating.ToList())
                while (!r.owner.destroyed && r.next <= Time.time)
                {
                    Send(r.owner, r.method);
                    r.next += r.rate;
                }
            repeating.RemoveAll(r => r.owner.destroyed);
            foreach (var r in routines.ToList())
                if (r.owner.destroyed || (r.frame <= frame && r.time <= Time.time && !Step(r))) routines.Remove(r);
            foreach (var due in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(due.Key);
                Object.Kill(due.Key);
            }
            if (pendingAsync != null)
            {
                if (pendingAsync.progress >= 0.9f)
                {
                    pendingScene = pendingAsync.sceneBuildIndex;
                    pendingAsync.isDone = true;
                    pendingAsync = null;
                }
                else pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
            }
            if (pendingScene is int index)
            {
                pendingScene = null;
                foreach (var o in GameObject.all.Where(o => !Root(o).kept).ToList()) Object.Kill(o);
                activeScene = index;
                builders[index]();
            }
            Input.down = Input.up = false;
        }

        public static void Press(Vector3 screenPoint)
        {
            Input.mousePosition = new Vector3(screenPoint.x, screenPoint.y, 0);
            Input.down = Input.held = true;
        }

        public static void Move(Vector3 screenPoint) => Input.mousePosition = new Vector3(screenPoint.x, screenPoint.y, 0);

        public static void Release()
        {
            Input.held = false;
            Input.up = true;
        }

        /// <summary>Sends OnApplicationQuit to every script.</summary>
        public static void Quit()
        {
            foreach (var b in GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Send(b, "OnApplicationQuit");
        }

        /// <summary>Starts afresh: no objects, time 0, no saved prefs, no social platform.</summary>
        public static void Reset()
        {
            foreach (var o in GameObject.all.ToList()) Object.Kill(o);
            routines.Clear();
            repeating.Clear();
            destroys.Clear();
            Physics.Reset();
            pendingScene = null;
            pendingAsync = null;
            activeScene = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Input.down = Input.held = Input.up = false;
            PlayerPrefs.DeleteAll();
            Social.Active = null;
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static GameObject Root(GameObject o) => o.transform.parent == null ? o : Root(o.transform.parent.gameObject);

        // On a press the nearest collider under the mouse gets OnMouseDown, then OnMouseDrag each
        // frame while held, and OnMouseUp on release.
        static void Mouse()
        {
            if (Input.down)
            {
                var camera = Camera.main;
                pressed = camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out var hit) ? hit.collider.gameObject : null;
                if (pressed) SendAll(pressed, "OnMouseDown");
            }
            else if (Input.held && pressed) SendAll(pressed, "OnMouseDrag");
            if (Input.up && pressed)
            {
                SendAll(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        internal static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
                if (b.started && Live(b)) Send(b, message, args);
        }

        // Calls the named message, public or private, if the script has it; an exception is written
        // to the console and the frame goes on, as the engine logs it.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds scaled seconds.
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
            r.frame = frame + 1;
            r.time = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static void Repeat(MonoBehaviour owner, string method, float time, float rate) =>
            repeating.Add(new Repeating { owner = owner, method = method, next = Time.time + time, rate = rate });

        internal static void ScheduleDestroy(Object obj, float t)
        {
            var due = Time.time + t;
            destroys[obj] = destroys.TryGetValue(obj, out var earlier) ? Math.Min(earlier, due) : due;
        }
    }
}
