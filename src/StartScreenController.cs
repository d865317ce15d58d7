/*
 * Holds the title screen in a waiting state until UIInputManager reports a Select button while
 * this object is enabled. Instance points at the most recently awakened screen and is cleared when
 * that object is destroyed.
 */
using UnityEngine;

/// <summary>
/// The title screen, which waits for the player to press select.
/// </summary>
public class StartScreenController : MonoBehaviour
{
    private static StartScreenController m_instance;
    public static StartScreenController Instance { get { return m_instance; } }

    /// <summary>
    /// Starts true and is only ever set false, so once Select is pressed this screen stays done for
    /// its whole life.
    /// </summary>
    private bool m_waiting = true;

    public bool IsWaiting()
    {
        return m_waiting;
    }

    private void OnEnable()
    {
        UIInputManager.OnInputButton += OnInputButton;
    }

    private void OnDisable()
    {
        UIInputManager.OnInputButton -= OnInputButton;
    }

    private void OnInputButton(InputButton a_button)
    {
        if (a_button == InputButton.Select)
        {
            m_waiting = false;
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
