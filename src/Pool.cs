using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pool is where previously created gameobjects reside to speed up initialization
/// </summary>
public class Pool : MonoBehaviour
{
    /// <summary>
    /// The prefab from which to instantiate a pooled object
    /// </summary>
    [SerializeField]
    private UnityEngine.Object m_prefab;

    public UnityEngine.Object Prefab
    {
        get { return m_prefab; }
        set { m_prefab = value; }
    }

    /// <summary>
    /// The list of free objects
    /// </summary>
    private Stack<GameObject> m_freeList = new Stack<GameObject>();

    private Transform m_transform;
    private Transform m_prefabTransform;

    private Transform PrefabTransform
    {
        get
        {
            // ReferenceEquals avoids Unity's overloaded null check, and the transform is resolved
            // once. m_prefab must be a GameObject or a Component.
            if (object.ReferenceEquals(m_prefabTransform, null))
            {
                GameObject prefabGameObject = m_prefab as GameObject;

                if (object.ReferenceEquals(prefabGameObject, null))
                {
                    prefabGameObject = (m_prefab as Component).gameObject;
                }

                m_prefabTransform = prefabGameObject.transform;
            }

            return m_prefabTransform;
        }
    }

    /// <summary>
    /// True if pool is kept alive between scene loads
    /// </summary>
    private bool m_keepAliveOnSceneChange;

    public bool KeepAliveOnSceneChange
    {
        get { return m_keepAliveOnSceneChange; }
        set { m_keepAliveOnSceneChange = value; }
    }

    /// <summary>
    /// True if can pool has been set
    /// </summary>
    private bool m_canPoolSet;

    /// <summary>
    /// flag if instance of the prefab can be pooled. must not have trails or cameraShake which get destroyed
    /// </summary>
    private bool m_canPool;

    protected void Awake()
    {
        m_transform = transform;
    }

    /// <summary>
    /// Get the object from the pool
    /// </summary>
    public UnityEngine.Object Get()
    {
        return Get(m_transform, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Get the object from the pool at the specified position and rotation
    /// </summary>
    /// <param name="a_position">The position to set the pooled object at</param>
    /// <param name="a_rotation">The rotation to set the pooled object to</param>
    /// <returns>The pooled object, already initialized with the position and rotation specified</returns>
    public UnityEngine.Object Get(Vector3 a_position, Quaternion a_rotation)
    {
        return Get(m_transform, a_position, a_rotation);
    }

    /// <summary>
    /// Get the object from the pool at the specified parent with the parent's position and rotation
    /// </summary>
    /// <param name="a_parent">The parent to set the pooled object on</param>
    /// <returns>The pooled object, already initialized with the position and rotation of the parent</returns>
    public UnityEngine.Object Get(Transform a_parent)
    {
        if (a_parent == null)
        {
            return Get(m_transform, Vector3.zero, Quaternion.identity);
        }

        return Get(a_parent, a_parent.position, a_parent.rotation);
    }

    /// <summary>
    /// Create an object in the pool for faster instantiation on use
    /// </summary>
    public UnityEngine.Object CreateInPool()
    {
        UnityEngine.Object instance = null;
        GameObject instanceGameObject = null;

        // Poolability is decided once, from the first instance. That probe instance becomes the
        // pooled object below, so no second instance is made.
        if (!m_canPoolSet)
        {
            instance = Instantiate(m_prefab, Vector3.zero, Quaternion.identity, m_transform);
            instanceGameObject = instance as GameObject;

            if (instanceGameObject == null)
            {
                instanceGameObject = (instance as Component).gameObject;
            }

            // Trail renderers are searched through all children, but CameraShake only on the root.
            m_canPool = (instanceGameObject.GetComponentInChildren<TrailRenderer>() == null) && (instanceGameObject.GetComponent<CameraShake>() == null);
            m_canPoolSet = true;
        }

        if (m_canPool)
        {
            if (instanceGameObject == null)
            {
                instance = Instantiate(m_prefab, Vector3.zero, Quaternion.identity, m_transform);
                instanceGameObject = instance as GameObject;

                if (instanceGameObject == null)
                {
                    instanceGameObject = (instance as Component).gameObject;
                }
            }

            PoolItem poolItem = instanceGameObject.AddComponent<PoolItem>();
            poolItem.Prefab = m_prefab;
            poolItem.Init();

            poolItem.gameObject.SetActive(false);

            if (instanceGameObject.transform.parent != transform)
            {
                ObjectUtils.SetParent(poolItem, transform);
            }

            m_freeList.Push(instanceGameObject);
            return instance;
        }

        // Returns null when the prefab cannot be pooled, and its probe instance goes.
        if (instanceGameObject != null)
        {
            Destroy(instanceGameObject);
        }
        return null;
    }

    /// <summary>
    /// Get the object from the pool at the specified parent with special positioning
    /// </summary>
    /// <param name="a_parent">The parent to set the pooled object on</param>
    /// <param name="a_position">The position to set the pooled object at</param>
    /// <param name="a_rotation">The rotation to set the pooled object to</param>
    /// <returns>The pooled object, already initialized with the position and rotation specified</returns>
    private UnityEngine.Object Get(Transform a_parent, Vector3 a_position, Quaternion a_rotation)
    {
        // True when nothing is free, so a fresh instance is made.
        bool noneFree = m_freeList.Count == 0;

        if (noneFree)
        {
            var instance = Instantiate(m_prefab, a_position, a_rotation, a_parent);

            GameObject instanceGameObject = instance as GameObject;
            if (instanceGameObject == null)
            {
                instanceGameObject = (instance as Component).gameObject;
            }

            // Under any parent other than the pool, the given position and rotation are replaced
            // by the prefab's own local values, so Get(parent) places the object at the prefab's
            // offset from that parent.
            if (a_parent != m_transform || a_parent == null)
            {
                Transform prefabTransform = PrefabTransform;

                instanceGameObject.transform.localPosition = prefabTransform.localPosition;
                instanceGameObject.transform.localRotation = prefabTransform.localRotation;
                instanceGameObject.transform.localScale = prefabTransform.localScale;
            }

            // Get may run before CreateInPool, so poolability can also be decided here.
            if (!m_canPoolSet)
            {
                m_canPool = (instanceGameObject.GetComponentInChildren<TrailRenderer>() == null) && (instanceGameObject.GetComponent<CameraShake>() == null);
                m_canPoolSet = true;
            }

            // Without a PoolItem the object can never be passed to Free.
            if (m_canPool)
            {
                PoolItem poolItem = instanceGameObject.AddComponent<PoolItem>();
                poolItem.Prefab = m_prefab;
                poolItem.Init();
            }

            // New instances are not put on the free list; they only enter it through Free.
            return instance;
        }

        // The stack is last in, first out, so the most recently freed object is reused first.
        GameObject poolObject = m_freeList.Pop();

        Transform poolTransform = poolObject.transform;

        // Skips reparenting when the parent is already correct.
        if (!object.ReferenceEquals(poolTransform.parent, a_parent))
        {
            poolTransform.parent = a_parent;
        }

        if (a_parent != m_transform || a_parent == null)
        {
            Transform prefabTransform = PrefabTransform;

            poolTransform.localPosition = prefabTransform.localPosition;
            poolTransform.localRotation = prefabTransform.localRotation;
            poolTransform.localScale = prefabTransform.localScale;
        }
        else
        {
            // Under the pool, scale is reset to one rather than the prefab's scale, and the world
            // position and rotation are applied.
            poolTransform.localScale = Vector3.one;
            poolTransform.SetPositionAndRotation(a_position, a_rotation);
        }

        // Activated before OnReuse so the particle systems restart on an active object.
        poolObject.gameObject.SetActive(true);

        PoolItem item = poolObject.gameObject.GetComponent<PoolItem>();
        item.OnReuse();

        // Hands back the same kind of object as the prefab: the GameObject, or the first component
        // of the prefab's type on the root.
        GameObject itemGameObject = item.Prefab as GameObject;

        UnityEngine.Object result = null;
        if (!object.ReferenceEquals(itemGameObject, null))
        {
            result = poolObject.gameObject;
        }
        else
        {
            result = poolObject.gameObject.GetComponent(item.Prefab.GetType());
        }

        return result;
    }

    /// <summary>
    /// Free the gameObject and place it back into the pool
    /// </summary>
    public void Free(UnityEngine.Object a_obj)
    {
        // Accepts either a GameObject or a Component.
        GameObject gameObject = a_obj as GameObject;

        if (gameObject == null)
        {
            gameObject = (a_obj as Component).gameObject;
        }

        // Requires a PoolItem, so only objects from a poolable prefab may be freed.
        PoolItem poolItem = gameObject.GetComponent<PoolItem>();

        poolItem.gameObject.SetActive(false);

        if (gameObject.transform.parent != transform)
        {
            ObjectUtils.SetParent(poolItem, transform);
        }

        // Nothing detects a double free. Freeing twice pushes the object twice, and Get could then
        // hand it out twice.
        m_freeList.Push(gameObject);
    }
}
