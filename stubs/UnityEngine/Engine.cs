// Stand-in for the Unity engine (UnityEngine): the host side, i.e. the frame loop, lifecycle, scenes and typed input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every Debug.Log / print / audio line, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly object endOfFrame = new object(), nextFrame = new object();
        static int deferDepth;
        static bool inFrame, inEndOfFrame, running;
        internal static bool quitting;
        internal static string CurrentSceneName = "";

        class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }

        /// <summary>As the player's runtime: callbacks posted by async work run on the main thread, in order, at the start of a frame.</summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
            internal void Drain() { while (posted.TryDequeue(out var p)) p.Item1(p.Item2); }
        }
        static readonly MainThreadContext mainThread = new MainThreadContext();

        static Engine() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object, clears time, coroutines, invokes, tweens, input and the log.</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            DG.Tweening.DOTween.KillAll();
            GUI.drawn.Clear();
            Input.Clear();
            Time.Reset();
            lock (Log) Log.Clear();
            deferDepth = 0;
            quitting = false;
            CurrentSceneName = "";
        }

        /// <summary>Runs one frame, advancing the clock by deltaTime.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            if (SynchronizationContext.Current != mainThread) SynchronizationContext.SetSynchronizationContext(mainThread);
            mainThread.Drain();
            Input.BeginFrame();
            inFrame = true;
            // Start for every enabled script before its first Update (scripts created by Start get theirs too).
            for (bool again = true; again;)
            {
                again = false;
                foreach (var mb in Behaviours<MonoBehaviour>())
                    if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; again = true; Call(mb, "Start"); }
            }
            var frame = Behaviours<MonoBehaviour>();
            foreach (var mb in frame) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.waitingFor != endOfFrame && c.readyFrame <= Time.frameCount && Ready(c)) Resume(c);
            foreach (var an in Behaviours<Animator>()) if (an.isActiveAndEnabled) an.Tick(Time.deltaTime);
            DG.Tweening.DOTween.Update(Time.deltaTime);
            foreach (var mb in frame) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            GUI.drawn.Clear();
            foreach (var mb in frame) if (mb.started && mb.isActiveAndEnabled) Call(mb, "OnGUI");
            inEndOfFrame = true;
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.waitingFor == endOfFrame && c.readyFrame <= Time.frameCount) Resume(c);
            inEndOfFrame = false;
            foreach (var d in destroyQueue.ToArray())
                if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            inFrame = false;
        }

        /// <summary>Steps frames until that much game time has passed.</summary>
        public static void Advance(float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds - deltaTime * 0.01f;
            while (Time.time < end) Step(deltaTime);
        }

        // ---------- objects ----------

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static IEnumerable<GameObject> Roots() => roots.ToArray();

        internal static List<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) AddTree(r, list);
            return list;
        }
        static void AddTree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.transform.children) AddTree(c.gameObject, list);
        }

        static List<T> Behaviours<T>() where T : Behaviour
        {
            var list = new List<T>();
            foreach (var go in AllObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T t) list.Add(t);
            return list;
        }

        sealed class Deferral : IDisposable { public void Dispose() => deferDepth--; }
        /// <summary>While open, objects being built get no Awake/OnEnable (they come on Activate, as at scene load).</summary>
        internal static IDisposable DeferLifecycle() { deferDepth++; return new Deferral(); }
        internal static void Activate(GameObject root) => Sync(root);

        /// <summary>Brings Awake/OnEnable/OnDisable of the object (and its children) in line with its active state.</summary>
        internal static void Sync(GameObject go, bool children = true)
        {
            if (deferDepth > 0) return;
            var list = new List<GameObject>();
            if (children) AddTree(go, list); else list.Add(go);
            foreach (var o in list)
                foreach (var c in o.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    var script = b as MonoBehaviour;
                    if (o.activeInHierarchy && !b.awoken) { b.awoken = true; if (script != null) Call(script, "Awake"); }
                    bool on = b.enabled && o.activeInHierarchy && !b.destroyed;
                    if (on && !b.onEnableCalled) { b.onEnableCalled = true; b.EngineEnabled(true); if (script != null) Call(script, "OnEnable"); }
                    else if (!on && b.onEnableCalled) { b.onEnableCalled = false; b.EngineEnabled(false); if (script != null) Call(script, "OnDisable"); }
                    if (!o.activeInHierarchy && script != null) StopCoroutines(script, x => true);
                }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!destroyQueue.Any(d => ReferenceEquals(d.obj, obj))) destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var list = new List<GameObject>();
                AddTree(go, list);
                foreach (var o in list) foreach (var c in o.components.ToArray()) Teardown(c);
                foreach (var o in list) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                // A Transform skips this branch and falls to the last one, which only flags it
                // destroyed and leaves it on its object; Unity refuses to destroy a Transform and
                // logs an error instead.
                Teardown(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Teardown(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            var mb = b as MonoBehaviour;
            if (b.onEnableCalled) { b.onEnableCalled = false; b.EngineEnabled(false); if (mb != null) Call(mb, "OnDisable"); }
            if (mb != null)
            {
                if (mb.awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
        }

        // ---------- scenes ----------

        internal static bool LoadScene(string name)
        {
            if (name == null || !scenes.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            // The old scene is torn down and the new one is built and woken before this call
            // returns, unlike Unity's SceneManager.LoadScene, which finishes loading only in the
            // next frame, so code after the call there still sees the old scene.
            foreach (var root in roots.ToArray()) if (!root.dontDestroy) DestroyNow(root);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            CurrentSceneName = name;
            using (DeferLifecycle()) build();
            foreach (var root in roots.ToArray()) if (!root.destroyed) Sync(root);
            return true;
        }

        // ---------- messages ----------

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            lock (methodCache)
            {
                if (methodCache.TryGetValue((type, name, paramCount), out var m)) return m;
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethodDefinition);
                return methodCache[(type, name, paramCount)] = m;
            }
        }

        static void Call(MonoBehaviour mb, string name) => CallMessage(mb, name);

        /// <summary>Calls a method by name on a script at any access level (no arguments); IEnumerator results start as coroutines.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            Invoke(mb, m, null);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                var r = m.Invoke(m.IsStatic ? null : mb, args);
                // Any method found here whose result is an IEnumerator starts as a coroutine,
                // Update and Awake included, whereas Unity does not run those messages as
                // coroutines.
                if (r is IEnumerator e && mb != null) { StartCoroutine(mb, e, m.Name); return null; }
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---------- coroutines and Invoke ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        static bool Ready(Coroutine c) =>
            c.waitingFor == nextFrame ? true :
            c.waitingFor is Coroutine other ? other.done :
            c.waitingFor is AsyncOperation op ? op.isDone :
            Time.time >= c.resumeAt;

        static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; c.stack.Clear(); }
                if (c.done) return;
                if (!moved)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.readyFrame = Time.frameCount + (y is WaitForEndOfFrame && inFrame && !inEndOfFrame ? 0 : 1);
                c.waitingFor = y is WaitForEndOfFrame ? endOfFrame : y is Coroutine || y is AsyncOperation ? y : y is WaitForSeconds ? null : nextFrame;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (FindMethod(owner.GetType(), method, 0) == null)
            {
                Debug.LogError($"Trying to Invoke method: {owner.GetType().Name}.{method} couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);

        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(x => x.due).ToArray())
            {
                if (!invokes.Contains(i) || i.due > Time.time) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }

        // ---------- quitting ----------

        internal static void Quit()
        {
            if (quitting) return;
            quitting = true;
            foreach (var go in AllObjects())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnApplicationQuit");
        }

        // ---------- typed input ----------

        /// <summary>Runs one typed-input command and returns what it prints ("" when nothing).</summary>
        public static string Execute(string commandLine)
        {
            var line = (commandLine ?? "").Trim();
            if (line.Length == 0 || line.StartsWith("#")) return "";
            var parts = Tokens(line);
            string cmd = parts[0].ToLowerInvariant(), arg = parts.Count > 1 ? parts[1] : null;
            // A NAME with spaces is written in quotes; a pointer command also takes the whole rest of the line.
            int sp = line.IndexOfAny(new[] { ' ', '\t' });
            string rest = sp > 0 ? line.Substring(sp).Trim() : "";
            try
            {
                switch (cmd)
                {
                    case "show": return Show();
                    case "quit": Application.Quit(); return "";
                    case "wait":
                        Advance(float.Parse(arg, CultureInfo.InvariantCulture));
                        return "";
                    case "key":
                        if (!Input.TryParseKey(arg, out var key)) return "no key " + arg;
                        Input.Press(key);
                        return "";
                    case "click": case "rclick": case "down": case "enter": case "exit": case "type": case "send": break;
                    default: return "unknown command " + cmd;
                }
                if (arg == null) return "usage: " + cmd + " NAME";
                if (cmd != "type" && cmd != "send" && !rest.StartsWith("\"")) arg = rest;
                var go = Resolve(arg) ?? (cmd == "click" ? Labelled(line.Substring(parts[0].Length).Trim()) : null);
                if (go == null) return "no object " + arg;
                switch (cmd)
                {
                    case "click": return Click(go, PointerEventData.InputButton.Left);
                    case "rclick": return Click(go, PointerEventData.InputButton.Right);
                    case "down":
                        Pointer<IPointerDownHandler>(go, PointerEventData.InputButton.Left, (h, e) => h.OnPointerDown(e));
                        return "";
                    case "enter":
                        Pointer<IPointerEnterHandler>(go, PointerEventData.InputButton.Left, (h, e) => h.OnPointerEnter(e));
                        return "";
                    case "exit":
                        Pointer<IPointerExitHandler>(go, PointerEventData.InputButton.Left, (h, e) => h.OnPointerExit(e));
                        return "";
                    case "type":
                        {
                            var field = go.GetComponent<InputField>();
                            if (field == null) return arg + " has no InputField";
                            if (!field.IsInteractable()) return arg + " is not interactable";
                            var m = Regex.Match(rest, rest.StartsWith("\"") ? "^\"[^\"]*\"\\s?(.*)$" : "^\\S+\\s?(.*)$");
                            var text = m.Groups[1].Value;
                            Guard(() => field.text = text);
                            return "";
                        }
                    default:
                        if (parts.Count < 3) return "usage: send NAME METHOD [ARG...]";
                        return Send(go, parts[2], parts.Skip(3).ToArray());
                }
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }

        static List<string> Tokens(string line)
        {
            var list = new List<string>();
            foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
                list.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
            return list;
        }

        /// <summary>An active object by name, or by path a/b/c matching the end of its path.</summary>
        static GameObject Resolve(string name)
        {
            var all = AllObjects().Where(o => o.activeInHierarchy).ToList();
            if (!name.Contains("/")) return all.FirstOrDefault(o => o.name == name);
            var want = name.Trim('/');
            return all.FirstOrDefault(o => Path(o) == want) ?? all.FirstOrDefault(o => Path(o).EndsWith("/" + want));
        }

        /// <summary>The active object whose Text reads the label: a click on it reaches the button it labels.</summary>
        static GameObject Labelled(string label) => AllObjects().FirstOrDefault(o => o.activeInHierarchy && o.GetComponent<Text>() is Text t && t.text == label);

        static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

        static string Click(GameObject go, PointerEventData.InputButton button)
        {
            var sel = go.GetComponent<Selectable>();
            Pointer<IPointerDownHandler>(go, button, (h, e) => h.OnPointerDown(e));
            Pointer<IPointerClickHandler>(go, button, (h, e) => h.OnPointerClick(e));
            return sel != null && !sel.IsInteractable() ? go.name + " is not interactable" : "";
        }

        /// <summary>Sends a pointer event to the nearest object (itself, then its parents) that handles it.</summary>
        static void Pointer<T>(GameObject go, PointerEventData.InputButton button, Action<T, PointerEventData> send) where T : class
        {
            Input.mousePosition = go.transform.position;
            var data = new PointerEventData { button = button };
            for (var t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.OfType<T>().Where(h => h is Behaviour b && b.isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (var h in handlers) Guard(() => send(h, data));
                return;
            }
        }

        static string Send(GameObject go, string method, string[] args)
        {
            foreach (var c in go.components.ToArray())
            {
                var m = FindMethod(c.GetType(), method, args.Length);
                if (m == null) continue;
                var ps = m.GetParameters();
                var values = new object[args.Length];
                for (int i = 0; i < args.Length; i++) values[i] = ConvertArg(args[i], ps[i].ParameterType);
                object r;
                try
                {
                    r = m.Invoke(m.IsStatic ? null : c, values);
                    if (r is IEnumerator e && c is MonoBehaviour mb) { StartCoroutine(mb, e, method); r = null; }
                }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return ""; }
                return m.ReturnType == typeof(void) || r == null && m.ReturnType == typeof(IEnumerator) ? "" : $"{go.name}.{method} returned {Format(r)}";
            }
            return $"{go.name} has no method {method} taking {args.Length} argument(s)";
        }

        static object ConvertArg(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(GameObject)) return Resolve(s);
            if (typeof(Component).IsAssignableFrom(t)) return Resolve(s)?.GetComponent(t);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static string Format(object r) => r == null ? "null" : r is bool b ? (b ? "true" : "false") : Convert.ToString(r, CultureInfo.InvariantCulture);

        static string Show()
        {
            var sb = new StringBuilder();
            foreach (var go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                var items = new List<string>();
                foreach (var c in go.components)
                {
                    switch (c)
                    {
                        case Text t: items.Add($"text \"{t.text}\""); break;
                        case TMPro.TMP_Text t: items.Add($"text \"{t.text}\""); break;
                        case InputField f: items.Add($"input \"{f.text}\"" + (f.interactable ? "" : " (not interactable)")); break;
                        case Button b: items.Add("button" + (b.interactable ? "" : " (not interactable)")); break;
                        case Toggle tg: items.Add("toggle " + (tg.isOn ? "on" : "off") + (tg.interactable ? "" : " (not interactable)")); break;
                    }
                }
                if (items.Count > 0) sb.Append(Path(go)).Append(": ").Append(string.Join("; ", items)).Append('\n');
            }
            foreach (var box in GUI.drawn) sb.Append("GUI box: ").Append(box.Replace("\n", " | ")).Append('\n');
            return sb.ToString().TrimEnd('\n');
        }

        // ---------- player loop ----------

        /// <summary>The player's loop: loads startScene, runs frames on the real clock and executes the input lines between frames.</summary>
        public static void Run(string startScene, TextReader input)
        {
            running = true;
            quitting = false;
            try
            {
                if (!LoadScene(startScene)) return;
                var queue = new ConcurrentQueue<string>();
                bool eof = false;
                var reader = new Thread(() =>
                {
                    try { string l; while ((l = input.ReadLine()) != null) queue.Enqueue(l); }
                    catch (Exception) { }
                    Volatile.Write(ref eof, true);
                }) { IsBackground = true, Name = "typed input" };
                reader.Start();
                var clock = Stopwatch.StartNew();
                double last = 0, frame = 1.0 / 60.0;
                float waitUntil = 0;
                while (!quitting)
                {
                    double now = clock.Elapsed.TotalSeconds;
                    if (now - last < frame) { Thread.Sleep(Math.Max(0, (int)((frame - (now - last)) * 1000))); continue; }
                    // Each frame's delta is capped at 0.1 seconds here, while Unity's default
                    // maximum allowed timestep is about a third of a second.
                    Step((float)Math.Min(now - last, 0.1));
                    last = now;
                    while (!quitting && Time.time >= waitUntil && queue.TryDequeue(out var line))
                    {
                        var p = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                        if (p.Length == 2 && p[0].ToLowerInvariant() == "wait" && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
                        {
                            waitUntil = Time.time + s;
                            break;
                        }
                        var output = Execute(line);
                        if (output.Length > 0) Console.Out.WriteLine(output);
                    }
                    if (Volatile.Read(ref eof) && queue.IsEmpty && Time.time >= waitUntil) Application.Quit();
                }
                foreach (var root in roots.ToArray()) DestroyNow(root);
                Console.Out.Flush();
            }
            finally { running = false; }
        }

        internal static void WriteLog(string line, bool error)
        {
            lock (Log) Log.Add(line);
            Console.Error.WriteLine(line);
            if (error && running) Console.Out.WriteLine(line);
        }
    }
}
