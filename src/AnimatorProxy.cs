using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's hold on a creature's animator, on the animator's object: it sets the parameters and
/// calls back whoever waits for a state to end.
/// </summary>
public class AnimatorProxy : MonoBehaviour
{
    public delegate void AnimationExitedDelegate(AnimatorStateInfo? a_stateInfo);

    private readonly Dictionary<int, AnimationExitedDelegate> m_stateExited = new Dictionary<int, AnimationExitedDelegate>();

    public Animator Animator
    {
        get { return GetComponent<Animator>(); }
    }

    public void SetFloat(int a_id, float a_value)
    {
        Animator.SetFloat(a_id, a_value);
    }

    public void SetBool(string a_name, bool a_value)
    {
        Animator.SetBool(a_name, a_value);
    }

    public void Trigger(string a_name)
    {
        Animator.SetTrigger(a_name);
    }

    public void ResetTrigger(string a_name)
    {
        Animator.ResetTrigger(a_name);
    }

    /// <summary>
    /// a_delegate is called when the named state ends; null stops calling.
    /// </summary>
    public void SetStateExitedDelegate(string a_state, AnimationExitedDelegate a_delegate)
    {
        m_stateExited[UnityEngine.Animator.StringToHash(a_state)] = a_delegate;
    }

    private void OnStateExit(AnimatorStateInfo a_stateInfo)
    {
        AnimationExitedDelegate exited;
        if (m_stateExited.TryGetValue(a_stateInfo.shortNameHash, out exited) && exited != null)
        {
            exited(a_stateInfo);
        }
    }
}
