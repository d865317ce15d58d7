/*
 * Switches every direct child object on or off together, reached through one static instance that
 * is set on Awake and cleared on destroy.
 */
using UnityEngine;

/// <summary>
/// The interface's 3D models, hidden and shown together.
/// </summary>
public class UIModels : MonoBehaviour
{
    private static UIModels m_instance;
    public static UIModels Instance { get { return m_instance; } }

    public void Hide()
    {
        SetShown(false);
    }

    public void Show()
    {
        SetShown(true);
    }

    private void SetShown(bool a_shown)
    {
        // Iterating a Transform yields only its direct children; deeper objects follow their
        // parent's active state.
        foreach (Transform model in transform)
        {
            model.gameObject.SetActive(a_shown);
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
