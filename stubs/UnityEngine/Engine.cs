// Stand-in for the Unity engine's player loop: the host (the example) registers the scenes, steps
// the frames and hands in the players' input. Messages (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy, ...) are sent by name to public and private methods, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal float time, rate;
        }

        internal static List<GameObject> all = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<Coroutine> s_nextFrame = new List<Coroutine>(), s_endOfFrame = new List<Coroutine>();
        static List<Object> s_toDestroy = new List<Object>();
        static Dictionary<int, string> s_sceneNames = new Dictionary<int, string>();
        static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_pendingScene;
        internal static bool loading;
        internal static List<Touch> touches = new List<Touch>();
        internal static HashSet<string> buttons = new HashSet<string>();
        static Dictionary<int, GameObject> s_pressed = new Dictionary<int, GameObject>();
        static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        /// <summary>True once Application.Quit has run.</summary>
        public static bool HasQuit { get; internal set; }

        public static void RegisterScene(int index, string name, Action build)
        {
            s_sceneNames[index] = name;
            s_scenes[name] = build;
        }

        /// <summary>Destroys every object and builds the scene at once, as loading it does.</summary>
        public static void LoadScene(string name)
        {
            DestroyAll();
            HasQuit = false;
            loading = true;
            try { s_scenes[name](); }
            finally { loading = false; }
            foreach (GameObject root in Roots()) Refresh(root);
        }

        internal static void RequestScene(int index) { s_pendingScene = s_sceneNames[index]; }
        internal static void RequestScene(string name) { s_pendingScene = name; }

        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            touches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        public static void PressButton(string name) { buttons.Add(name); }

        /// <summary>Runs one frame of deltaTime seconds of real time.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            SendPointerEvents();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour mb in FindAll<MonoBehaviour>())
                    if (mb.onState && !mb.started)
                    {
                        mb.started = true;
                        more = true;
                        // A Start that returns IEnumerator is only called here and the returned
                        // enumerator is dropped, so its body never runs, unlike Unity, which runs
                        // it as a coroutine.
                        Send(mb, "Start");
                    }
            }
            // Only Update is sent each frame: FixedUpdate and LateUpdate are never called in this
            // stub, unlike Unity.
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>())
                if (mb.onState && mb.started) Send(mb, "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.time += i.rate;
                Send(i.target, i.method);
            }
            Resume(s_nextFrame, true);
            // Physics is stepped once a frame with the scaled frame time, after Update, invokes
            // and coroutines, unlike Unity, which steps it on a fixed timestep before Update,
            // possibly several times a frame.
            Physics2D.Step(Time.deltaTime);
            Resume(s_endOfFrame, false);
            foreach (Object o in s_toDestroy.ToArray()) DestroyNow(o);
            s_toDestroy.Clear();
            touches.Clear();
            buttons.Clear();
            if (s_pendingScene != null)
            {
                string name = s_pendingScene;
                s_pendingScene = null;
                LoadScene(name);
            }
            Debug.Flush();
        }

        // ---------------------------------------------------------------- objects and messages
        /// <summary>Every component of type T on a live object, in the order of the hierarchy.</summary>
        public static List<T> FindAll<T>()
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Objects())
                foreach (Component c in go.components)
                    if (c is T) list.Add((T)(object)c);
            return list;
        }

        public static List<GameObject> Roots()
        {
            return all.FindAll(go => go.transform.parent == null);
        }

        static List<GameObject> s_order;

        /// <summary>The hierarchy has changed: the order of the objects is worked out again.</summary>
        internal static void Changed() { s_order = null; }

        /// <summary>Every live object, parents before children, later siblings after earlier ones.</summary>
        internal static List<GameObject> Objects()
        {
            if (s_order == null)
            {
                s_order = new List<GameObject>();
                foreach (GameObject root in Roots()) AddTree(root.transform, s_order);
            }
            return s_order;
        }

        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) AddTree(c, list);
        }

        internal static object Send(MonoBehaviour target, string method, params object[] args)
        {
            if (target.destroyed) return null;
            Type type = target.GetType();
            string key = type.FullName + "." + method + "/" + args.Length;
            MethodInfo m;
            if (!s_methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (c.Name == method && c.GetParameters().Length == args.Length) { m = c; break; }
                s_methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object's state in the hierarchy asks.</summary>
        internal static void Refresh(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddTree(go.transform, list);
            foreach (GameObject g in list)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour) Reconcile((MonoBehaviour)c);
        }

        internal static void Reconcile(MonoBehaviour mb)
        {
            if (mb.destroyed || loading) return;
            if (!mb.awoken && mb.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool on = mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
            if (on && !mb.onState)
            {
                mb.onState = true;
                Send(mb, "OnEnable");
            }
            else if (!on && mb.onState)
            {
                mb.onState = false;
                Send(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy) StopCoroutines(mb);
        }

        // ---------------------------------------------------------------- invokes and coroutines
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, rate = rate });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); return; }
            if (!more) return;
            co.frame = Time.frameCount;
            (co.routine.Current is WaitForEndOfFrame ? s_endOfFrame : s_nextFrame).Add(co);
        }

        static void Resume(List<Coroutine> list, bool laterFrameOnly)
        {
            foreach (Coroutine co in list.ToArray())
            {
                if (laterFrameOnly && co.frame >= Time.frameCount) continue;
                if (!list.Remove(co)) continue;
                Advance(co);
            }
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            s_nextFrame.RemoveAll(c => c.owner == (object)mb);
            s_endOfFrame.RemoveAll(c => c.owner == (object)mb);
        }

        // ---------------------------------------------------------------- destruction
        internal static void Destroy(Object obj)
        {
            if (obj && !s_toDestroy.Contains(obj)) s_toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            List<Component> comps = new List<Component>();
            List<GameObject> gos = new List<GameObject>();
            if (obj is GameObject)
            {
                AddTree(((GameObject)obj).transform, gos);
                foreach (GameObject g in gos) comps.AddRange(g.components);
            }
            else comps.Add((Component)obj);
            foreach (Component c in comps)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.onState) { mb.onState = false; Send(mb, "OnDisable"); }
            }
            foreach (Component c in comps)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken) Send(mb, "OnDestroy");
            }
            foreach (Component c in comps)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    invokes.RemoveAll(i => i.target == (object)mb);
                    StopCoroutines(mb);
                }
            }
            foreach (GameObject g in gos)
            {
                g.destroyed = true;
                all.Remove(g);
            }
            if (gos.Count > 0 && gos[0].transform.m_parent != null) gos[0].transform.m_parent.children.Remove(gos[0].transform);
            Changed();
        }

        internal static void DestroyAll()
        {
            foreach (GameObject root in Roots()) DestroyNow(root);
            s_toDestroy.Clear();
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in FindAll<MonoBehaviour>())
                if (mb.gameObject.activeInHierarchy) Send(mb, "OnApplicationQuit");
            DestroyAll();
            HasQuit = true;
            Debug.Flush();
        }

        // ---------------------------------------------------------------- the event system
        static void SendPointerEvents()
        {
            // Only Began and Ended touches raise events, so moving a finger sends no drag, enter
            // or exit events in this stub, unlike Unity's event system.
            foreach (Touch t in touches)
            {
                PointerEventData data = new PointerEventData { position = t.position, pointerId = t.fingerId };
                if (t.phase == TouchPhase.Began)
                {
                    GameObject down = Under<IPointerDownHandler>(t.position);
                    foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(down)) h.OnPointerDown(data);
                    s_pressed[t.fingerId] = Under<IPointerClickHandler>(t.position);
                }
                else if (t.phase == TouchPhase.Ended)
                {
                    foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(Under<IPointerUpHandler>(t.position))) h.OnPointerUp(data);
                    GameObject click = Under<IPointerClickHandler>(t.position);
                    GameObject pressed;
                    if (click != null && s_pressed.TryGetValue(t.fingerId, out pressed) && pressed == click)
                        foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(click)) h.OnPointerClick(data);
                    s_pressed.Remove(t.fingerId);
                }
            }
        }

        /// <summary>The topmost active object with a handler of type T whose rect holds the point.</summary>
        static GameObject Under<T>(Vector2 point)
        {
            GameObject top = null;
            foreach (GameObject go in Objects())
            {
                // Objects without a handler of this type neither receive nor block the pointer,
                // and no raycaster or EventSystem is needed, unlike Unity, where the topmost
                // raycast target is hit and the event goes up to the nearest parent with a
                // handler.
                if (!go.activeInHierarchy || Handlers<T>(go).Count == 0) continue;
                RectTransform rt = (RectTransform)go.transform;
                if (rt.rect.Contains(rt.InverseTransformPoint(point))) top = go;
            }
            return top;
        }

        static List<T> Handlers<T>(GameObject go)
        {
            List<T> list = new List<T>();
            if (go != null)
                foreach (Component c in go.components)
                    if (c is T && ((Behaviour)c).isActiveAndEnabled) list.Add((T)(object)c);
            return list;
        }
    }
}
