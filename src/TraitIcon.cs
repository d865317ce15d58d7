/*
 * Draws one trait as a sprite plus one of five state overlays. The state is chosen by the trait's
 * resource kind or, failing that, by its positive, negative or neutral type. Set resets colour and
 * highlight, stores the trait and resource, picks the state, shows only that state and recolours.
 * The highlight flag and colour state are kept in fields so they can be reapplied to whichever
 * state is current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TraitIcon : MonoBehaviour
{
    [SerializeField]
    private UISprite m_icon;
    [SerializeField]
    private UIButtonColor[] m_spriteColours;

    [SerializeField]
    private TraitIconState m_defaultState;
    [SerializeField]
    private TraitIconState m_positiveState;
    [SerializeField]
    private TraitIconState m_negativeState;
    [SerializeField]
    private TraitIconState m_abilityState;
    [SerializeField]
    private TraitIconState m_trialState;

    private Trait m_trait;
    private TraitResource m_resource;

    private TraitIconState m_currentState;

    private bool m_highlight;
    private UIButtonColor.State m_spriteColourState;

    public Trait Trait
    {
        get { return m_trait; }
    }

    public TraitResource Resource
    {
        get { return m_resource; }
    }

    /// <summary>
    /// Set walks these to show the current state and hide the others.
    /// </summary>
    private IEnumerable<TraitIconState> AllStates
    {
        get
        {
            yield return m_defaultState;
            yield return m_positiveState;
            yield return m_negativeState;
            yield return m_abilityState;
            yield return m_trialState;
        }
    }

    /// <summary>
    /// Yields the icon's own colour targets first, then those of the current state, so switching
    /// state changes which extra targets get recoloured.
    /// </summary>
    private IEnumerable<UIButtonColor> SpriteColours
    {
        get
        {
            for (int i = 0; i < m_spriteColours.Length; i++)
            {
                yield return m_spriteColours[i];
            }
            if (m_currentState != null)
            {
                foreach (var button in m_currentState.SpriteColours)
                {
                    yield return button;
                }
            }
        }
    }

    public void SetSpriteColourState(UIButtonColor.State a_state)
    {
        m_spriteColourState = a_state;
        UpdateSpriteColours();
    }

    private void UpdateSpriteColours()
    {
        foreach (UIButtonColor sprite in SpriteColours)
        {
            sprite.SetState(m_spriteColourState, true);
        }
    }

    public void Highlight(bool a_on)
    {
        m_highlight = a_on;
        if (m_currentState != null)
        {
            m_currentState.Highlight(m_highlight);
        }
    }

    public void Set(Trait a_trait, TraitResource a_traitResource)
    {
        // These run before m_currentState changes, so the old state's highlight and colours are
        // reset before it is hidden.
        SetSpriteColourState(UIButtonColor.State.Normal);
        Highlight(false);

        m_trait = a_trait;
        m_resource = a_traitResource;

        if (m_trait == null)
        {
            m_icon.spriteName = string.Empty;
        }
        else
        {
            m_icon.spriteName = m_trait.IconSpriteName;
        }

        // This can be null when the trait type is none of the three checked. The loop then shows
        // none of the assigned states, and only the icon's own colours are updated.
        m_currentState = GetState(m_trait, m_resource);

        foreach (TraitIconState state in AllStates)
        {
            if (state == m_currentState)
            {
                state.Show();
                state.Highlight(m_highlight);
            }
            else
            {
                state.Hide();
            }
        }

        UpdateSpriteColours();
    }

    /// <summary>
    /// The resource kind wins over the trait type. Ability, cooldown and companion-ability
    /// resources share one state, and trial resources get another. Any other resource, or none,
    /// falls through to the trait type. The result is null for a type other than Neutral, Positive
    /// or Negative.
    /// </summary>
    private TraitIconState GetState(Trait a_trait, TraitResource a_traitResource)
    {
        if (a_traitResource != null)
        {
            // all abilities get displayed the same way
            if (a_traitResource is TraitResourceAbility || a_traitResource is TraitResourceCooldown || a_traitResource is TraitCompanionAbility)
            {
                return m_abilityState;
            }
            else if (a_traitResource is TraitResourceTrial)
            {
                return m_trialState;
            }
        }

        if (a_trait.TraitType == Trait.Type.Neutral)
        {
            return m_defaultState;
        }
        else if (a_trait.TraitType == Trait.Type.Positive)
        {
            return m_positiveState;
        }
        else if (a_trait.TraitType == Trait.Type.Negative)
        {
            return m_negativeState;
        }
        return null;
    }

    public void SetIconColour(Color a_colour)
    {
        m_icon.color = a_colour;
    }
}
