using UnityEngine;

/// <summary>
/// A model in the scene, with the named nodes that things attach to and its animator.
/// </summary>
public class Model : MonoBehaviour
{
    private AnimatedProp m_prop;

    public Animator Animator
    {
        get { return GetComponent<Animator>(); }
    }

    /// <summary>
    /// The prop the model was made for.
    /// </summary>
    public AnimatedProp Prop
    {
        get { return m_prop; }
    }

    /// <summary>
    /// A copy of the prefab from its pool, under a_parent, made for a_prop.
    /// </summary>
    public static Model CreateFromPool(Model a_prefab, Transform a_parent, AnimatedProp a_prop)
    {
        Model model = (Model)PoolManager.Instance[a_prefab].Get(a_parent);
        model.m_prop = a_prop;
        return model;
    }

    /// <summary>
    /// The node of that name under the model, or null when it has none.
    /// </summary>
    public Transform FindAttachNode(string a_name)
    {
        foreach (Transform node in GetComponentsInChildren<Transform>(true))
        {
            if (node.name == a_name)
            {
                return node;
            }
        }
        return null;
    }
}
