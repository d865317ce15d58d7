// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: the life-cycle messages
// (Awake, OnEnable, Start, OnDisable, OnDestroy), coroutines and Invoke, run by Host.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool a_includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(a_includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool a_includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(a_includeInactive);
        }

        internal virtual void OnActivated()
        {
        }

        internal virtual void OnDeactivated()
        {
        }

        internal virtual void OnHostDestroyed()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;
        private bool m_live;
        internal bool m_awoken;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (m_awoken)
                {
                    RefreshLive();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_awoken && !m_destroyed && gameObject.m_activeInHierarchy; }
        }

        /// <summary>
        /// Sends OnEnable or OnDisable when whether the behaviour runs has changed, so that the two
        /// always come in pairs.
        /// </summary>
        private void RefreshLive()
        {
            bool live = m_enabled && !m_destroyed && gameObject.m_activeInHierarchy;
            if (live != m_live)
            {
                m_live = live;
                Host.Send(this, live ? "OnEnable" : "OnDisable");
            }
        }

        internal override void OnActivated()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Host.Send(this, "Awake");
            }
            RefreshLive();
        }

        internal override void OnDeactivated()
        {
            RefreshLive();
        }

        internal override void OnHostDestroyed()
        {
            if (m_live)
            {
                m_live = false;
                Host.Send(this, "OnDisable");
            }
            if (m_awoken)
            {
                Host.Send(this, "OnDestroy");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        /// <summary>
        /// Runs the routine to its first yield at once; Host resumes it each frame after that. An
        /// inactive object cannot start one, as in Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator a_routine)
        {
            if (!gameObject.m_activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, a_routine);
            Host.Register(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine a_coroutine)
        {
            if (a_coroutine != null)
            {
                Host.Stop(a_coroutine);
            }
        }

        public void StopAllCoroutines()
        {
            Host.StopAll(this);
        }

        /// <summary>
        /// Calls the named method after a_time seconds of scaled time.
        /// </summary>
        public void Invoke(string a_methodName, float a_time)
        {
            Host.Invoke(this, a_methodName, a_time);
        }

        public void CancelInvoke()
        {
            Host.CancelInvoke(this);
        }

        internal override void OnDeactivated()
        {
            base.OnDeactivated();
            StopAllCoroutines();
        }

        internal override void OnHostDestroyed()
        {
            base.OnHostDestroyed();
            StopAllCoroutines();
            CancelInvoke();
        }
    }
}
