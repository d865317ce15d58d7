/*
 * Base for UI roots: caches the sibling UIRoot in Awake, and each subclass supplies its own
 * UICamera.
 */
using UnityEngine;

public abstract class UI : MonoBehaviour
{
    private UIRoot m_root;
    public UIRoot UIRoot
    {
        get { return m_root; }
    }

    public abstract UICamera UICamera
    {
        get;
    }

    protected virtual void Awake()
    {
        m_root = GetComponent<UIRoot>();
    }

}
