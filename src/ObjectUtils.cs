using UnityEngine;

public static class ObjectUtils
{
    /// <summary>
    /// A copy of the prefab under a_parent.
    /// </summary>
    public static T Instantiate<T>(T a_prefab, Transform a_parent) where T : Component
    {
        return Instantiate(a_prefab, a_parent, false);
    }

    /// <summary>
    /// A copy of the prefab under a_parent; with a_resetTransform it sits at the parent's origin.
    /// </summary>
    public static T Instantiate<T>(T a_prefab, Transform a_parent, bool a_resetTransform) where T : Component
    {
        T instance = Object.Instantiate(a_prefab);
        instance.transform.parent = a_parent;
        if (a_resetTransform)
        {
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localRotation = Quaternion.identity;
            instance.transform.localScale = Vector3.one;
        }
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
