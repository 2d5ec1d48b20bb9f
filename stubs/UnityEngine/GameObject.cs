// Stand-in for the Unity engine: GameObject, a named object holding components in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene: its components, tag and active state.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _Components = new List<Component>();
        internal bool _KeepOnLoad;
        private bool _ActiveSelf = true;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A UI object asks for typeof(RectTransform), which then stands as its transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.Objects.Add(this);
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        public bool activeSelf
        {
            get { return _ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _ActiveSelf && !_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating an object wakes the components of it and its active children that have not
        /// woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _ActiveSelf = value;
            if (!wasActive && activeInHierarchy) Activate();
        }

        private void Activate()
        {
            foreach (Component component in _Components.ToArray()) Host.Activated(component);
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf) transform.GetChild(i).gameObject.Activate();
            }
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            _Components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type));
            if (activeInHierarchy) Host.Activated(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in _Components)
            {
                if (!component._Destroyed && type.IsInstanceOfType(component)) return component;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return GetComponent(typeof(T)) is T component ? component : default(T);
        }

        public T[] GetComponents<T>()
        {
            return _Components.FindAll(component => !component._Destroyed && component is T).ConvertAll(component => (T)(object)component).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent(typeof(T)) is T component) return component;
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>
        /// Calls the method on each MonoBehaviour of an active object; an error is logged when none
        /// has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component component in _Components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && !behaviour._Destroyed)
                    {
                        received |= value == null ? Host.Send(behaviour, methodName) : Host.Send(behaviour, methodName, value);
                    }
                }
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects.FindAll(go => go.activeInHierarchy && go.CompareTag(tag)).ToArray();
        }
    }
}
