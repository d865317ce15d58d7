using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton that keeps one Pool per prefab, each on a child object.
/// </summary>
public class PoolManager : MonoBehaviour
{
    private static PoolManager m_instance;
    public static PoolManager Instance { get { return m_instance; } }

    private readonly Dictionary<Object, Pool> m_pools = new Dictionary<Object, Pool>();

    /// <summary>
    /// The pool of a_prefab, made on first use.
    /// </summary>
    public Pool this[Object a_prefab]
    {
        get
        {
            Pool pool;
            if (!m_pools.TryGetValue(a_prefab, out pool))
            {
                GameObject poolObject = new GameObject(a_prefab.name + " Pool");
                poolObject.transform.parent = transform;
                pool = poolObject.AddComponent<Pool>();
                pool.Prefab = a_prefab;
                m_pools[a_prefab] = pool;
            }
            return pool;
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
