using UnityEngine;

/// <summary>
/// An animated thing in the scene, such as the table or a card, and its model.
/// </summary>
public class AnimatedProp : MonoBehaviour
{
    [SerializeField]
    private Model m_model;

    public Model Model
    {
        get { return m_model; }
    }

    /// <summary>
    /// Plays the model's animation of that name; nothing plays here, so its animator is given the
    /// name as a trigger.
    /// </summary>
    public void PlayAnimation(string a_name)
    {
        Animator animator = m_model != null ? m_model.Animator : null;
        if (animator != null)
        {
            animator.SetTrigger(a_name);
        }
    }

    /// <summary>
    /// Plays the prop's effect of that name; nothing is seen or heard, so it is logged.
    /// </summary>
    public void TriggerEffect(string a_name)
    {
        Debug.Log(name + " effect: " + a_name);
    }
}
