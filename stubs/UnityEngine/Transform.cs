// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy and the local/world pose,
// kept consistent through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { Self = 1 }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion q = m_localRotation;
                for (Transform t = m_parent; t != null; t = t.m_parent) q = Mul(t.m_localRotation, q);
                return q;
            }
            set { m_localRotation = m_parent == null ? value : Mul(Conj(m_parent.rotation), value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_localScale;
                for (Transform t = m_parent; t != null; t = t.m_parent) s = new Vector3(s.x * t.m_localScale.x, s.y * t.m_localScale.y, s.z * t.m_localScale.z);
                return s;
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
            {
                Vector3 s = t.m_localScale, o = t.m_localPosition;
                Vector3 r = Rotate(t.m_localRotation, new Vector3(s.x * p.x, s.y * p.y, s.z * p.z));
                p = new Vector3(o.x + r.x, o.y + r.y, o.z + r.z);
            }
            return p;
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            Vector3 o = m_localPosition, s = m_localScale;
            Vector3 v = Rotate(Conj(m_localRotation), new Vector3(p.x - o.x, p.y - o.y, p.z - o.z));
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        // A box given by its local center and half size, as a world axis-aligned box.
        internal Bounds WorldBounds(Vector3 c, Vector3 e)
        {
            Quaternion q = rotation;
            Vector3 s = lossyScale;
            float ex = Math.Abs(e.x * s.x), ey = Math.Abs(e.y * s.y), ez = Math.Abs(e.z * s.z);
            float xx = q.x * q.x, yy = q.y * q.y, zz = q.z * q.z, xy = q.x * q.y, xz = q.x * q.z, yz = q.y * q.z, wx = q.w * q.x, wy = q.w * q.y, wz = q.w * q.z;
            float wxE = Math.Abs(1f - 2f * (yy + zz)) * ex + Math.Abs(2f * (xy - wz)) * ey + Math.Abs(2f * (xz + wy)) * ez;
            float wyE = Math.Abs(2f * (xy + wz)) * ex + Math.Abs(1f - 2f * (xx + zz)) * ey + Math.Abs(2f * (yz - wx)) * ez;
            float wzE = Math.Abs(2f * (xz - wy)) * ex + Math.Abs(2f * (yz + wx)) * ey + Math.Abs(1f - 2f * (xx + yy)) * ez;
            return new Bounds(TransformPoint(c), new Vector3(2f * wxE, 2f * wyE, 2f * wzE));
        }

        // Plain float math: quick in debug builds too. Rotations are kept unit length.
        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + (q.y * tz - q.z * ty), v.y + q.w * ty + (q.z * tx - q.x * tz), v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Conj(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            Vector3 d = relativeTo == Space.Self ? Rotate(rotation, translation) : translation;
            Vector3 p = position;
            position = new Vector3(p.x + d.x, p.y + d.y, p.z + d.z);
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public int childCount { get { return m_children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // No check stops p from being this transform or one of its descendants, whereas Unity
            // refuses such a parent with an error.
            if (p == m_parent) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Transform root = this;
            while (root.m_parent != null) root = root.m_parent;
            bool ddol = root.m_gameObject.dontDestroy;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            else m_gameObject.dontDestroy = ddol;
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.UpdateActivation(m_gameObject);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }

        // Children by name or "a/b" path, inactive ones too.
        public Transform Find(string n)
        {
            // A null name gives null here, where Unity throws ArgumentNullException.
            if (n == null) return null;
            if (n.Length == 0) return this;
            return Match(this, n.Split('/'), 0, false);
        }

        internal static Transform Match(Transform t, string[] parts, int i, bool activeOnly)
        {
            if (i == parts.Length) return t;
            foreach (Transform c in t.m_children)
            {
                if (c.m_gameObject.name != parts[i] || (activeOnly && !c.m_gameObject.m_activeInHierarchy)) continue;
                Transform r = Match(c, parts, i + 1, activeOnly);
                if (r != null) return r;
            }
            return null;
        }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        // AddComponent<RectTransform>() replaces the Transform, as Unity does for UI objects.
        internal RectTransform ToRect()
        {
            RectTransform rt = this as RectTransform;
            if (rt != null) return rt;
            rt = new RectTransform();
            rt.m_gameObject = m_gameObject;
            rt.m_localPosition = m_localPosition;
            rt.m_localRotation = m_localRotation;
            rt.m_localScale = m_localScale;
            rt.m_parent = m_parent;
            if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = rt;
            rt.m_children = m_children;
            foreach (Transform c in m_children) c.m_parent = rt;
            m_children = new List<Transform>();
            m_parent = null;
            m_gameObject.m_transform = rt;
            m_gameObject.components[m_gameObject.components.IndexOf(this)] = rt;
            destroyed = true;
            return rt;
        }
    }

    // The anchored position is taken from the parent's pivot: the local x and y.
    public sealed class RectTransform : Transform
    {

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_localPosition.x, m_localPosition.y); }
            set { m_localPosition = new Vector3(value.x, value.y, m_localPosition.z); }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
