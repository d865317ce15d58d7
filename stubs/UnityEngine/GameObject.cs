// Stand-in for the Unity engine's GameObject: a named object with a Transform and components, active
// or not, whose activation runs Awake, OnEnable and OnDisable down the hierarchy as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private readonly Transform m_transform;
        private bool m_activeSelf = true;
        internal bool m_activeInHierarchy = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string a_name)
        {
            name = a_name;
            m_transform = (Transform)Attach(typeof(Transform));
            Host.Register(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool a_value)
        {
            m_activeSelf = a_value;
            RefreshActive();
        }

        /// <summary>
        /// Calls the method of that name taking a_value on each of the object's behaviours; with
        /// RequireReceiver, a log error when none has it.
        /// </summary>
        public void SendMessage(string a_methodName, object a_value, SendMessageOptions a_options)
        {
            bool received = false;
            foreach (Component component in m_components.ToArray())
            {
                if (component is MonoBehaviour && a_value != null)
                {
                    received |= Host.SendWith(component, a_methodName, a_value);
                }
            }
            if (!received && a_options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + a_methodName + " has no receiver!");
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type a_type)
        {
            Component component = Attach(a_type);
            if (m_activeInHierarchy)
            {
                component.OnActivated();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type a_type)
        {
            return m_components.Find(a_component => a_type.IsInstanceOfType(a_component));
        }

        public T[] GetComponentsInChildren<T>(bool a_includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (Component component in Walk(a_includeInactive))
            {
                if (component is T)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool a_includeInactive = false)
        {
            foreach (Component component in Walk(a_includeInactive))
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        /// <summary>
        /// This object's components, then its children's, depth first; inactive objects only when asked.
        /// </summary>
        internal IEnumerable<Component> Walk(bool a_includeInactive)
        {
            if (a_includeInactive || activeInHierarchy)
            {
                foreach (Component component in m_components.ToArray())
                {
                    yield return component;
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                foreach (Component component in child.gameObject.Walk(a_includeInactive))
                {
                    yield return component;
                }
            }
        }

        private Component Attach(Type a_type)
        {
            Component component = (Component)Activator.CreateInstance(a_type, true);
            component.m_gameObject = this;
            m_components.Add(component);
            Host.Register(component);
            return component;
        }

        /// <summary>
        /// Brings the components up to date when this object's activeInHierarchy has changed, then
        /// does the same for its children.
        /// </summary>
        internal void RefreshActive()
        {
            bool active = activeInHierarchy;
            if (m_destroyed || active == m_activeInHierarchy)
            {
                return;
            }
            m_activeInHierarchy = active;
            foreach (Component component in m_components.ToArray())
            {
                if (active)
                {
                    component.OnActivated();
                }
                else
                {
                    component.OnDeactivated();
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.RefreshActive();
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
