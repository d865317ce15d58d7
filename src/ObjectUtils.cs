using UnityEngine;

public static class ObjectUtils
{
    /// <summary>
    /// A copy of the prefab under a_parent, at the prefab's own local place.
    /// </summary>
    public static T Instantiate<T>(T a_prefab, Transform a_parent) where T : Component
    {
        return Instantiate(a_prefab, a_parent, false);
    }

    /// <summary>
    /// A copy of the prefab under a_parent, at the parent's origin with unit scale when
    /// a_resetTransform is set, else at the prefab's own local place.
    /// </summary>
    public static T Instantiate<T>(T a_prefab, Transform a_parent, bool a_resetTransform) where T : Component
    {
        return Instantiate(a_prefab.gameObject, a_parent, a_resetTransform).GetComponent<T>();
    }

    public static GameObject Instantiate(GameObject a_prefab, Transform a_parent, bool a_resetTransform)
    {
        GameObject instance = Object.Instantiate(a_prefab);
        Transform transform = instance.transform;
        transform.parent = a_parent;
        transform.localPosition = a_resetTransform ? Vector3.zero : a_prefab.transform.localPosition;
        transform.localRotation = a_resetTransform ? Quaternion.identity : a_prefab.transform.localRotation;
        transform.localScale = a_resetTransform ? Vector3.one : a_prefab.transform.localScale;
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
