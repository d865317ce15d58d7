using UnityEngine;

/// <summary>
/// Base of the components that play one part of an effect.
/// </summary>
public abstract class EffectController : MonoBehaviour
{
    public enum EffectChannel
    {
        None,
        Visual
    }

    /// <summary>
    /// Whether the part has finished playing; a subclass adds its own condition.
    /// </summary>
    public virtual bool IsDone
    {
        get { return true; }
    }

    protected virtual void OnEnable()
    {
    }

    /// <summary>
    /// Readies the part to play; a subclass starts its own playing here.
    /// </summary>
    public virtual void Init(EffectInstance a_effectInstance, Effect.Attachment a_attachment, Model a_model, EffectContext? a_context)
    {
    }

    public virtual EffectChannel Channel()
    {
        return EffectChannel.None;
    }
}
