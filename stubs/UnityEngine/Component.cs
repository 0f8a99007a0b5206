// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject, and one
// that can be enabled (OnEnable/OnDisable on MonoBehaviours).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }
        /// <summary>
        /// Read-only in this stub, while Unity's Component.tag can also be set.
        /// </summary>
        public string tag { get { return m_gameObject.tag; } }

        internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (m_gameObject != null) m_gameObject.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && !destroyed && m_gameObject.m_activeInHierarchy) Engine.EnabledChanged(mb);
            }
        }
    }
}
