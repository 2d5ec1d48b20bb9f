// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool _Destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Queues the object (or component) to be destroyed at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Host.DestroyQueue.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        /// <summary>
        /// Keeps the object's root across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject._KeepOnLoad = true;
        }

        /// <summary>
        /// The first component of the type on an active object, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.Objects.ToArray())
            {
                Component component = go.activeInHierarchy ? go.GetComponent(type) : null;
                if (component != null) return component;
            }
            return null;
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj._Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }
    }
}
