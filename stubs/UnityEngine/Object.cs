// Stand-in for UnityEngine.Object: the base of every engine object (name, null after Destroy,
// Destroy, DontDestroyOnLoad, Instantiate).
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string m_name = "";

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Two different destroyed objects are not equal here, though each equals null; Unity's
        /// Equals treats any two destroyed objects as equal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects."); return; }
            go.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, false, false, Vector3.zero, Quaternion.identity); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        internal Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            copy.m_name = m_name + "(Clone)";
            return copy;
        }
    }
}
