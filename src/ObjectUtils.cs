using UnityEngine;

public static class ObjectUtils
{
    /// <summary>
    /// A copy of the prefab under a_parent.
    /// </summary>
    public static T Instantiate<T>(T a_prefab, Transform a_parent) where T : Component
    {
        T instance = Object.Instantiate(a_prefab);
        instance.transform.parent = a_parent;
        return instance;
    }

    /// <summary>
    /// A pooled object goes back to its pool; any other is destroyed.
    /// </summary>
    public static void Destroy(GameObject a_gameObject)
    {
        PoolItem poolItem = a_gameObject.GetComponent<PoolItem>();
        if (poolItem != null)
        {
            poolItem.Free();
        }
        else
        {
            Object.Destroy(a_gameObject);
        }
    }

    public static void SetParent(Component a_component, Transform a_parent)
    {
        a_component.transform.parent = a_parent;
    }
}
