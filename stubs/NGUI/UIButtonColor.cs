// Stand-in for NGUI's UIButtonColor: tints its widget by the state of the button it belongs to.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled
    }

    private State m_state = State.Normal;

    public State state
    {
        get { return m_state; }
        set { m_state = value; }
    }

    /// <summary>
    /// Whether the button can be pressed.
    /// </summary>
    public bool isEnabled { get; set; }

    /// <summary>
    /// Nothing is drawn, so the change is immediate either way.
    /// </summary>
    public void SetState(State a_state, bool a_instant)
    {
        m_state = a_state;
    }
}
