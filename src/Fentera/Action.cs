using UnityEngine;

namespace Fentera
{
    /// <summary>
    /// One thing an actor does, a component on the actor. Begin starts it; the actor then calls
    /// Process each frame until Complete ends it. An action that begins claims its categories: the
    /// running actions holding any of them are completed first.
    /// </summary>
    public abstract class Action : MonoBehaviour
    {
        [System.Flags]
        public enum Category
        {
            None = 0,
            Animation = 1
        }

        [SerializeField]
        private Category m_categories = Category.Animation;

        private Actor m_actor;
        private bool m_running;

        public Actor Actor
        {
            get { return m_actor; }
        }

        public Transform ActorTransform
        {
            get { return m_actor.transform; }
        }

        /// <summary>
        /// The categories it holds while it runs.
        /// </summary>
        public Category CurrentCategories { get; set; }

        protected virtual void Start()
        {
            m_actor = GetComponent<Actor>();
        }

        /// <summary>
        /// False when it is already running.
        /// </summary>
        public virtual bool Begin()
        {
            if (m_running)
            {
                return false;
            }
            foreach (Action running in m_actor.m_running.ToArray())
            {
                if ((running.CurrentCategories & m_categories) != 0)
                {
                    running.Complete();
                }
            }
            m_running = true;
            CurrentCategories = m_categories;
            m_actor.m_running.Add(this);
            return true;
        }

        /// <summary>
        /// False once it has completed.
        /// </summary>
        public virtual bool Process()
        {
            return m_running;
        }

        public virtual void Complete()
        {
            m_running = false;
            m_actor.m_running.Remove(this);
        }
    }
}
