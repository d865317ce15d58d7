/*
 * Counts requests to show a transition, showing it on the first request and hiding it when the
 * last one is withdrawn.
 */
using UnityEngine;

public class TransitionCounter : MonoBehaviour
{
    [SerializeField]
    private Transition m_transition;

    private int m_referenceCount = 0;

    public float SetMenuShow()
    {
        return m_transition.SetMenuShow();
    }

    // returns delay for transition, if one happened
    public float Show(bool a_tf)
    {
        // Show(true) twice moves the count 0→1, showing and returning the delay, then 1→2,
        // returning 0. Show(false) twice returns 0 at 2→1 and the hide delay at 1→0. An unmatched
        // false drops the count below zero, so calls must pair.
        float delay = 0f;

        if (a_tf)
        {
            if (m_referenceCount++ == 0)
            {
                delay = m_transition.SetAutoShow();
            }
        }
        else
        {
            if (--m_referenceCount == 0)
            {
                delay = m_transition.SetAutoHide(false);
            }
        }

        return delay;
    }
}
