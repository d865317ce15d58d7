using UnityEngine;

/// <summary>
/// A bar of the interface with its set of controls, shown and hidden by its transition.
/// </summary>
public abstract class NavBar : MonoBehaviour
{
    [SerializeField]
    private Transition m_transition;

    protected Transition Transition
    {
        get { return m_transition; }
    }

    public bool IsVisible
    {
        get { return m_transition.IsShown; }
    }

    protected abstract NavBarControlSet ControlSet
    {
        get;
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Start()
    {
    }
}
