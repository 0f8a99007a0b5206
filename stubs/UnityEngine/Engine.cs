// Inside of the UnityEngine stand-in (internal, not Unity's API): the live objects, the messages
// sent by name (as Unity, private ones too), coroutines, cloning, and the steps of one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // A script type's message methods, looked up once.
    internal sealed class Messages
    {
        public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnMouseDown, OnMouseExit,
            OnTriggerEnter2D, OnTriggerExit2D, OnBecameVisible, OnBecameInvisible, OnApplicationPause, OnApplicationQuit;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>(), lateUpdaters = new List<MonoBehaviour>(), pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Renderer> renderers = new List<Renderer>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static readonly List<string> queuedLoads = new List<string>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly HashSet<string> reported = new HashSet<string>();
        static readonly Dictionary<long, KeyValuePair<Collider2D, Collider2D>> contacts = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // suppress > 0: Awake/OnEnable wait (a scene being built, a clone being made).
        internal static int suppress;
        internal static bool needSync, inFrame, inEndOfFrame, dirty, quiet;
        static bool anyMouseExit;
        static Collider2D hovered;

        // ---- messages

        internal static Messages MessagesOf(Type t)
        {
            Messages m;
            if (messageCache.TryGetValue(t, out m)) return m;
            m = new Messages
            {
                Awake = FindMethod(t, "Awake", 0),
                OnEnable = FindMethod(t, "OnEnable", 0),
                Start = FindMethod(t, "Start", 0),
                Update = FindMethod(t, "Update", 0),
                LateUpdate = FindMethod(t, "LateUpdate", 0),
                OnDisable = FindMethod(t, "OnDisable", 0),
                OnDestroy = FindMethod(t, "OnDestroy", 0),
                OnMouseDown = FindMethod(t, "OnMouseDown", 0),
                OnMouseExit = FindMethod(t, "OnMouseExit", 0),
                OnTriggerEnter2D = FindMethod(t, "OnTriggerEnter2D", 1) ?? FindMethod(t, "OnTriggerEnter2D", 0),
                OnTriggerExit2D = FindMethod(t, "OnTriggerExit2D", 1) ?? FindMethod(t, "OnTriggerExit2D", 0),
                OnBecameVisible = FindMethod(t, "OnBecameVisible", 0),
                OnBecameInvisible = FindMethod(t, "OnBecameInvisible", 0),
                OnApplicationPause = FindMethod(t, "OnApplicationPause", 1),
                OnApplicationQuit = FindMethod(t, "OnApplicationQuit", 0),
            };
            messageCache[t] = m;
            return m;
        }

        // The most derived method of that name and arity, any access, below MonoBehaviour.
        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == argc) return mi;
            return null;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m)
        {
            try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Report(e, mb, m.Name); return null; }
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            if (m.GetParameters().Length == 0) return Call(mb, m);
            try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new[] { arg }, null); }
            catch (Exception e) { Report(e, mb, m.Name); return null; }
        }

        // As Unity: a script's exception is logged and the frame goes on. Kept in EngineHost.Errors.
        internal static void Report(Exception e, MonoBehaviour mb, string where)
        {
            if (errors.Count < 1000) errors.Add(e);
            if (quiet) return;
            string key = (mb != null ? mb.GetType().Name : "?") + "." + where + ": " + e.GetType().Name + ": " + e.Message;
            // Each distinct script, message, exception type and text is printed only once, and at
            // most 1000 exceptions are kept in the list; Unity logs every exception it catches.
            if (reported.Add(key)) Console.Error.WriteLine("Exception in " + key + "\n" + e.StackTrace);
        }

        static void Send(GameObject go, Func<Messages, MethodInfo> which, bool enabledOnly, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || (enabledOnly && !mb.enabledCalled)) continue;
                MethodInfo m = which(mb.msgs);
                if (m != null) Call(mb, m, arg);
            }
        }

        // A message to every enabled script of the active objects (pause, quit).
        internal static void Broadcast(Func<Messages, MethodInfo> which, object arg)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.m_activeInHierarchy) Send(go, which, true, arg);
        }

        // ---- components and activation

        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("Can't add component of type " + type.Name);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.msgs = MessagesOf(type);
                if (mb.msgs.Update != null) updaters.Add(mb);
                if (mb.msgs.LateUpdate != null) lateUpdaters.Add(mb);
                if (mb.msgs.OnBecameVisible != null || mb.msgs.OnBecameInvisible != null) go.visReceiver = true;
                if (mb.msgs.OnMouseExit != null) anyMouseExit = true;
            }
            else if (c is Collider2D) colliders.Add((Collider2D)c);
            else if (c is Renderer) renderers.Add((Renderer)c);
            else if (c is Camera) cameras.Add((Camera)c);
            return c;
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (!mb.awoken)
            {
                mb.awoken = true;
                pendingStart.Add(mb);
                if (mb.msgs.Awake != null) Call(mb, mb.msgs.Awake);
            }
            if (!mb.destroyed && mb.enabled && !mb.enabledCalled && go.m_activeInHierarchy)
            {
                mb.enabledCalled = true;
                if (mb.msgs.OnEnable != null) Call(mb, mb.msgs.OnEnable);
            }
        }

        // Awake, then OnEnable, per script, for objects now active that have not had them.
        internal static void ActivateMessages(IList<GameObject> list)
        {
            if (suppress > 0) { needSync = true; return; }
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = list[i];
                if (go.destroyed || !go.m_activeInHierarchy) continue;
                List<Component> comps = go.components;
                for (int j = 0; j < comps.Count && go.m_activeInHierarchy; j++)
                {
                    MonoBehaviour mb = comps[j] as MonoBehaviour;
                    if (mb != null && !mb.destroyed && (!mb.awoken || (mb.enabled && !mb.enabledCalled))) AwakeAndEnable(mb);
                }
            }
        }

        static void DeactivateMessages(List<GameObject> list)
        {
            foreach (GameObject go in list)
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    if (mb.coCount > 0) StopCoroutines(mb, null);
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        if (mb.msgs.OnDisable != null) Call(mb, mb.msgs.OnDisable);
                    }
                }
        }

        internal static void Sync()
        {
            needSync = false;
            ActivateMessages(objects);
        }

        internal static void UpdateActivation(GameObject go)
        {
            if (go.destroyed) return;
            Transform p = go.m_transform.m_parent;
            bool now = !go.isAsset && go.m_activeSelf && (p == null || p.m_gameObject.m_activeInHierarchy);
            if (now == go.m_activeInHierarchy) return;
            List<GameObject> changed = new List<GameObject>();
            SetFlag(go, now, changed);
            if (now) ActivateMessages(changed);
            else DeactivateMessages(changed);
        }

        static void SetFlag(GameObject go, bool value, List<GameObject> changed)
        {
            go.m_activeInHierarchy = value;
            changed.Add(go);
            foreach (Transform c in go.m_transform.m_children)
            {
                GameObject cg = c.m_gameObject;
                bool cv = value && cg.m_activeSelf && !cg.isAsset;
                if (cg.m_activeInHierarchy != cv) SetFlag(cg, cv, changed);
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.enabled)
            {
                if (suppress > 0 || !mb.awoken) { needSync = true; return; }
                if (!mb.enabledCalled)
                {
                    mb.enabledCalled = true;
                    if (mb.msgs.OnEnable != null) Call(mb, mb.msgs.OnEnable);
                }
            }
            else if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                if (mb.msgs.OnDisable != null) Call(mb, mb.msgs.OnDisable);
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            Transform p = go.m_transform.m_parent;
            if (p != null) { p.m_children.Remove(go.m_transform); go.m_transform.m_parent = null; }
            MarkAsset(go);
            UpdateActivation(go);
        }

        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            foreach (Transform c in go.m_transform.m_children) MarkAsset(c.m_gameObject);
        }

        // ---- destruction

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.scaledTime + t));
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform c in go.m_transform.m_children) Collect(c.m_gameObject, all);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.dying) return;
                List<GameObject> all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all) g.dying = true;
                DeactivateMessages(all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.awoken && mb.msgs.OnDestroy != null) Call(mb, mb.msgs.OnDestroy);
                    }
                Transform p = go.m_transform.m_parent;
                if (p != null) { p.m_children.Remove(go.m_transform); go.m_transform.m_parent = null; }
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    g.m_activeInHierarchy = false;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                dirty = true;
                return;
            }
            Component comp = obj as Component;
            if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (comp != null)
            {
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.coCount > 0) StopCoroutines(mb, null);
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        if (mb.msgs.OnDisable != null) Call(mb, mb.msgs.OnDisable);
                    }
                    if (mb.awoken && mb.msgs.OnDestroy != null) Call(mb, mb.msgs.OnDestroy);
                }
                comp.m_gameObject.components.Remove(comp);
                dirty = true;
            }
            obj.destroyed = true;
        }

        static void DestroyPending()
        {
            int i = 0;
            while (i < pendingDestroy.Count)
            {
                KeyValuePair<Object, double> e = pendingDestroy[i];
                if (Time.scaledTime + 1e-6 >= e.Value)
                {
                    pendingDestroy.RemoveAt(i);
                    DestroyNow(e.Key);
                }
                else i++;
            }
        }

        internal static void UnloadScene()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.isAsset && !go.dontDestroy && go.m_transform.m_parent == null) roots.Add(go);
            foreach (GameObject go in roots) DestroyNow(go);
        }

        internal static void Compact()
        {
            if (!dirty) return;
            dirty = false;
            objects.RemoveAll(o => o.destroyed);
            updaters.RemoveAll(o => o.destroyed);
            lateUpdaters.RemoveAll(o => o.destroyed);
            pendingStart.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            renderers.RemoveAll(o => o.destroyed);
            cameras.RemoveAll(o => o.destroyed);
        }

        // ---- cloning

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject src = comp != null ? comp.m_gameObject : original as GameObject;
            if (src == null) return original.CloneObject();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> created = new List<GameObject>();
            bool saved = needSync;
            GameObject root;
            suppress++;
            try
            {
                root = CloneTree(src, map, created);
                foreach (KeyValuePair<Object, Object> kv in map)
                    if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
                root.name = src.name + "(Clone)";
                Transform rt = root.m_transform, st = src.m_transform;
                if (hasPose)
                {
                    if (parent != null) rt.SetParent(parent, false);
                    rt.position = pos;
                    rt.rotation = rot;
                }
                else if (parent != null && !worldStays) rt.SetParent(parent, false);
                else
                {
                    rt.m_localPosition = st.position;
                    rt.m_localRotation = st.rotation;
                    if (parent != null) rt.SetParent(parent, true);
                }
                UpdateActivation(root);
            }
            finally
            {
                suppress--;
            }
            if (suppress == 0)
            {
                needSync = saved;
                ActivateMessages(created);
            }
            return comp != null ? map[comp] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject go = new GameObject(src.name, src.m_transform is RectTransform);
            go.m_activeInHierarchy = false;
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            created.Add(go);
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = CreateComponent(go, c.GetType());
            foreach (Transform child in src.m_transform.m_children)
            {
                GameObject cg = CloneTree(child.m_gameObject, map, created);
                cg.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cg.m_transform);
            }
            return go;
        }

        // Every instance field below Object except [NonSerialized] ones (the engine's own state)
        // and delegates; references into the cloned hierarchy point at the clones.
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            Type type = src.GetType();
            FieldInfo[] fields;
            if (!fieldCache.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)) list.Add(f);
                fields = list.ToArray();
                fieldCache[type] = fields;
            }
            foreach (FieldInfo f in fields) f.SetValue(dst, CloneValue(f.GetValue(src), map));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            Array a = v as Array;
            if (a != null)
            {
                if (a.Rank != 1) return a.Clone();
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType)
            {
                Type g = t.GetGenericTypeDefinition();
                if (g == typeof(List<>))
                {
                    IList list = (IList)Activator.CreateInstance(t);
                    foreach (object e in (IList)v) list.Add(CloneValue(e, map));
                    return list;
                }
                if (g == typeof(Dictionary<,>))
                {
                    IDictionary d = (IDictionary)Activator.CreateInstance(t);
                    foreach (DictionaryEntry e in (IDictionary)v) d[CloneValue(e.Key, map)] = CloneValue(e.Value, map);
                    return d;
                }
            }
            // Instances of other classes, [Serializable] ones included, are shared between
            // original and clone here. Unity serializes [Serializable] class fields by value,
            // which gives the clone its own copy.
            return v;
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (mb.destroyed || !mb.m_gameObject.m_activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            mb.coCount++;
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e, co.owner, "coroutine " + co.routine.GetType().Name);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                co.frame = Time.frameCount + 1;
                co.kind = 0;
                if (y is WaitForSeconds) { co.kind = 1; co.until = Time.scaledTime + ((WaitForSeconds)y).seconds; }
                else if (y is WaitForEndOfFrame) { co.kind = 2; if (!inEndOfFrame) co.frame = Time.frameCount; }
                else if (y is Coroutine)
                {
                    if (((Coroutine)y).done) continue;
                    co.kind = 3;
                    co.waitCo = (Coroutine)y;
                }
                else if (y is AsyncOperation) { co.kind = 4; co.waitOp = (AsyncOperation)y; }
                else if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            if (co.done) return;
            co.done = true;
            co.owner.coCount--;
            for (int i = 0; i < coroutines.Count; i++)
            {
                Coroutine w = coroutines[i];
                if (!w.done && w.kind == 3 && w.waitCo == co) { w.waitCo = null; Step(w); }
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in coroutines)
                if (!co.done && co.owner == mb && (match == null || match(co)))
                {
                    co.done = true;
                    mb.coCount--;
                }
        }

        static bool Ready(Coroutine co, int frame)
        {
            if (frame < co.frame) return false;
            switch (co.kind)
            {
                case 0: return true;
                case 1: return Time.scaledTime + 1e-5 >= co.until;
                case 3: return co.waitCo == null || co.waitCo.done;
                case 4: return co.waitOp.isDone;
                default: return false;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            int frame = Time.frameCount;
            inEndOfFrame = endOfFrame;
            for (int i = 0, n = coroutines.Count; i < n; i++)
            {
                Coroutine co = coroutines[i];
                if (co.done || (co.kind == 2) != endOfFrame) continue;
                MonoBehaviour mb = co.owner;
                if (mb.destroyed || !mb.m_gameObject.m_activeInHierarchy) { co.done = true; mb.coCount--; continue; }
                if (endOfFrame ? frame >= co.frame : Ready(co, frame)) Step(co);
            }
            inEndOfFrame = false;
            coroutines.RemoveAll(c => c.done);
        }

        // ---- scenes

        internal static AsyncOperation LoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name, startFrame = Time.frameCount };
            asyncLoads.Add(op);
            return op;
        }

        // The first queued load goes 0.3 a frame up to 0.9, then waits for allowSceneActivation.
        static void AdvanceAsync()
        {
            if (asyncLoads.Count == 0) return;
            AsyncOperation op = asyncLoads[0];
            if (Time.frameCount <= op.startFrame) return;
            if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); return; }
            if (!op.allowSceneActivation) return;
            asyncLoads.RemoveAt(0);
            SceneManager.Load(op.sceneName);
            op.progress = 1f;
            op.isDone = true;
        }

        // ---- input, physics, visibility

        static void MouseEvents()
        {
            bool down = Input.GetMouseButtonDown(0);
            if (!down && !anyMouseExit) return;
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
            Collider2D under = Physics2D.At(new Vector2(p.x, p.y));
            if (anyMouseExit)
            {
                Collider2D was = hovered;
                hovered = under;
                if (!ReferenceEquals(was, null) && !ReferenceEquals(was, under) && !was.destroyed)
                    Send(was.m_gameObject, m => m.OnMouseExit, true, null);
            }
            if (down && under != null) Send(under.m_gameObject, m => m.OnMouseDown, true, null);
        }

        static long Key(Collider2D a, Collider2D b)
        {
            int x = Math.Min(a.id, b.id), y = Math.Max(a.id, b.id);
            return ((long)x << 32) | (uint)y;
        }

        // A live collider's shape this frame: a circle, or else its world box.
        struct Shape
        {
            public Collider2D c;
            public bool circle;
            public float x, y, r, minX, minY, maxX, maxY;
        }

        static Shape ShapeOf(Collider2D c)
        {
            Shape s = new Shape { c = c };
            CircleCollider2D cc = c as CircleCollider2D;
            if (cc != null)
            {
                Vector2 p = cc.Center;
                s.circle = true; s.x = p.x; s.y = p.y; s.r = cc.WorldRadius;
                s.minX = p.x - s.r; s.maxX = p.x + s.r; s.minY = p.y - s.r; s.maxY = p.y + s.r;
            }
            else
            {
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                s.minX = lo.x; s.minY = lo.y; s.maxX = hi.x; s.maxY = hi.y;
            }
            return s;
        }

        static bool Overlap(ref Shape a, ref Shape b)
        {
            if (a.minX >= b.maxX || a.maxX <= b.minX || a.minY >= b.maxY || a.maxY <= b.minY) return false;
            if (a.circle && b.circle)
            {
                float dx = a.x - b.x, dy = a.y - b.y, r = a.r + b.r;
                return dx * dx + dy * dy < r * r;
            }
            if (!a.circle && !b.circle) return true;
            Shape c = a.circle ? a : b, box = a.circle ? b : a;
            float ex = c.x - Math.Max(box.minX, Math.Min(c.x, box.maxX)), ey = c.y - Math.Max(box.minY, Math.Min(c.y, box.maxY));
            return ex * ex + ey * ey < c.r * c.r;
        }

        // Pairs of live colliders, one a trigger at least: enter once, exit when apart or gone.
        static void Triggers()
        {
            if (colliders.Count == 0 && contacts.Count == 0) return;
            List<Shape> live = new List<Shape>();
            bool anyTrigger = false;
            foreach (Collider2D c in colliders)
                if (c.Live) { live.Add(ShapeOf(c)); anyTrigger |= c.isTrigger; }
            if (!anyTrigger && contacts.Count == 0) return;
            Shape[] shapes = live.ToArray();
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider2D, Collider2D>> enters = new List<KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < shapes.Length; i++)
                for (int j = i + 1; j < shapes.Length; j++)
                {
                    Collider2D a = shapes[i].c, b = shapes[j].c;
                    // Unlike Unity, this stub needs no Rigidbody2D for a pair to send trigger
                    // messages. It also tests each pair once a frame, after LateUpdate, instead of
                    // in the physics step.
                    if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.m_gameObject, b.m_gameObject) || !Overlap(ref shapes[i], ref shapes[j])) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (!contacts.ContainsKey(key))
                    {
                        KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                        contacts[key] = pair;
                        enters.Add(pair);
                    }
                }
            List<long> gone = new List<long>();
            foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> kv in contacts)
                if (!now.Contains(kv.Key)) gone.Add(kv.Key);
            foreach (long key in gone)
            {
                KeyValuePair<Collider2D, Collider2D> p = contacts[key];
                contacts.Remove(key);
                if (!p.Key.destroyed) Send(p.Key.m_gameObject, m => m.OnTriggerExit2D, false, p.Value);
                if (!p.Value.destroyed) Send(p.Value.m_gameObject, m => m.OnTriggerExit2D, false, p.Key);
            }
            foreach (KeyValuePair<Collider2D, Collider2D> p in enters)
            {
                Send(p.Key.m_gameObject, m => m.OnTriggerEnter2D, false, p.Value);
                Send(p.Value.m_gameObject, m => m.OnTriggerEnter2D, false, p.Key);
            }
        }

        static bool Intersects(Bounds b, Rect v)
        {
            return b.min.x <= v.xMax && b.max.x >= v.xMin && b.min.y <= v.yMax && b.max.y >= v.yMin;
        }

        static void Visibility()
        {
            Camera cam = Camera.main;
            Rect view = cam != null ? cam.ViewRect : new Rect();
            for (int i = 0, n = renderers.Count; i < n; i++)
            {
                Renderer r = renderers[i];
                GameObject go = r.m_gameObject;
                if (r.destroyed || !go.visReceiver) continue;
                // Only the bounds of Camera.main's view rectangle are tested. Unity counts a
                // renderer as visible when any camera renders it, the Scene view included.
                bool v = cam != null && r.enabled && go.m_activeInHierarchy && Intersects(r.bounds, view);
                if (v == r.visible) continue;
                r.visible = v;
                Send(go, v ? (Func<Messages, MethodInfo>)(m => m.OnBecameVisible) : m => m.OnBecameInvisible, false, null);
            }
        }

        // ---- the frame

        internal static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("Frame called inside a frame.");
            inFrame = true;
            try
            {
                Time.Advance(dt);
                int frame = Time.frameCount;
                if (needSync) Sync();
                for (int i = 0; i < pendingStart.Count; i++)
                {
                    MonoBehaviour mb = pendingStart[i];
                    if (mb.started || mb.destroyed || !mb.enabledCalled) continue;
                    mb.started = true;
                    if (mb.msgs.Start == null) continue;
                    IEnumerator routine = Call(mb, mb.msgs.Start) as IEnumerator;
                    if (routine != null && mb.m_gameObject.m_activeInHierarchy) StartCoroutine(mb, routine);
                }
                pendingStart.RemoveAll(mb => mb.started || mb.destroyed || mb.m_gameObject.isAsset);
                Input.BeginFrame(frame);
                MouseEvents();
                for (int i = 0, n = updaters.Count; i < n; i++)
                {
                    MonoBehaviour mb = updaters[i];
                    if (mb.started && mb.enabledCalled && !mb.destroyed) Call(mb, mb.msgs.Update);
                }
                RunCoroutines(false);
                for (int i = 0, n = lateUpdaters.Count; i < n; i++)
                {
                    MonoBehaviour mb = lateUpdaters[i];
                    if (mb.started && mb.enabledCalled && !mb.destroyed) Call(mb, mb.msgs.LateUpdate);
                }
                Triggers();
                Visibility();
                RunCoroutines(true);
                AdvanceAsync();
                // Objects whose delay has run out are destroyed here, after LateUpdate, the
                // trigger pass and the end-of-frame coroutines. Unity destroys them after the
                // update loop but before rendering, so ahead of WaitForEndOfFrame.
                DestroyPending();
                while (queuedLoads.Count > 0)
                {
                    string name = queuedLoads[0];
                    queuedLoads.RemoveAt(0);
                    SceneManager.Load(name);
                }
                Compact();
                PlayerPrefs.Flush();
            }
            finally
            {
                inFrame = false;
                inEndOfFrame = false;
            }
        }

        internal static void Reset()
        {
            inFrame = false;
            suppress = 0;
            quiet = true;
            try
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.m_transform.m_parent == null) DestroyNow(go);
            }
            finally
            {
                quiet = false;
            }
            objects.Clear(); updaters.Clear(); lateUpdaters.Clear(); pendingStart.Clear();
            colliders.Clear(); renderers.Clear(); cameras.Clear();
            coroutines.Clear(); asyncLoads.Clear(); queuedLoads.Clear(); pendingDestroy.Clear();
            contacts.Clear();
            hovered = null;
            needSync = inEndOfFrame = dirty = false;
            errors.Clear(); reported.Clear();
            Time.Reset(); Input.Reset(); Screen.Reset(); SceneManager.Reset(); Resources.Reset();
            Application.language = SystemLanguage.English;
            PlayerPrefs.Flush();
        }
    }
}
