// Stand-in for the Unity engine's UnityEngine.Object: names, instance ids, Destroy at the end of the
// frame and the "fake null" that a destroyed object compares to.
namespace UnityEngine
{
    public class Object
    {
        private static int s_nextInstanceId = 1;

        private string m_name = string.Empty;
        private readonly int m_instanceId = s_nextInstanceId++;

        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID()
        {
            return m_instanceId;
        }

        public static T Instantiate<T>(T a_original) where T : Object
        {
            return (T)Cloning.Clone(a_original, null, false, Vector3.zero, Quaternion.identity);
        }

        /// <summary>
        /// Clones a_original under a_parent at the original's local position and rotation.
        /// </summary>
        public static T Instantiate<T>(T a_original, Transform a_parent) where T : Object
        {
            T copy = (T)Cloning.Clone(a_original, a_parent, false, Vector3.zero, Quaternion.identity);
            Component original = a_original as Component;
            Transform source = original != null ? original.transform : ((GameObject)(Object)a_original).transform;
            Transform target = copy is Component ? ((Component)(Object)copy).transform : ((GameObject)(Object)copy).transform;
            target.localPosition = source.localPosition;
            target.localRotation = source.localRotation;
            return copy;
        }

        /// <summary>
        /// Clones a_original under a_parent at the given world position and rotation.
        /// </summary>
        public static Object Instantiate(Object a_original, Vector3 a_position, Quaternion a_rotation, Transform a_parent)
        {
            return Cloning.Clone(a_original, a_parent, true, a_position, a_rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Find<T>();
        }

        /// <summary>
        /// There is only one scene, so every object already lives through the run.
        /// </summary>
        public static void DontDestroyOnLoad(Object a_object)
        {
        }

        public static void DestroyImmediate(Object a_object)
        {
            if (!IsNull(a_object))
            {
                Host.DestroyNow(a_object);
            }
        }

        public static void Destroy(Object a_object)
        {
            if (!IsNull(a_object))
            {
                Host.QueueDestroy(a_object);
            }
        }

        /// <summary>
        /// Unity's rule: a destroyed object equals null, though the C# reference still stands.
        /// </summary>
        internal static bool IsNull(Object a_object)
        {
            return ReferenceEquals(a_object, null) || a_object.m_destroyed;
        }

        public static implicit operator bool(Object a_object)
        {
            return !IsNull(a_object);
        }

        public static bool operator ==(Object a_left, Object a_right)
        {
            if (IsNull(a_left) || IsNull(a_right))
            {
                return IsNull(a_left) && IsNull(a_right);
            }
            return ReferenceEquals(a_left, a_right);
        }

        public static bool operator !=(Object a_left, Object a_right)
        {
            return !(a_left == a_right);
        }

        public override bool Equals(object a_other)
        {
            return this == (a_other as Object);
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
