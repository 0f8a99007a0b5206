// Stand-in for UnityEngine.GameObject: components, active state (with OnEnable/OnDisable through
// the hierarchy), tag, Find by name or path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_activeSelf = true;
        // Cached: active itself and all parents, and not an asset. Drives all messages.
        [NonSerialized] internal bool m_activeInHierarchy = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool dontDestroy;
        [NonSerialized] internal bool dying;
        [NonSerialized] internal bool visReceiver;
        [NonSerialized] string m_name;
        [NonSerialized] string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool rect)
        {
            m_name = name ?? "";
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            Engine.objects.Add(this);
        }

        internal override string GetName() { return m_name; }
        internal override void SetName(string value) { m_name = value ?? ""; }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string tag) { return m_tag == tag; }

        public void SetActive(bool value)
        {
            if (destroyed || m_activeSelf == value) return;
            m_activeSelf = value;
            Engine.UpdateActivation(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            if (typeof(RectTransform).IsAssignableFrom(componentType)) return m_transform.ToRect();
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent r = (RequireComponent)a;
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            }
            Component c = Engine.CreateComponent(this, componentType);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && m_activeInHierarchy)
            {
                if (Engine.suppress > 0) Engine.needSync = true;
                else Engine.AwakeAndEnable(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in Engine.objects)
                    if (!go.destroyed && go.m_activeInHierarchy && go.m_name == name) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = (rooted ? name.Substring(1) : name).Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.m_activeInHierarchy || go.m_name != parts[0]) continue;
                if (rooted && go.m_transform.m_parent != null) continue;
                Transform t = Transform.Match(go.m_transform, parts, 1, true);
                if (t != null) return t.m_gameObject;
            }
            return null;
        }
    }
}
