using System.Collections.Generic;
using InControl;
using UnityEngine;

/// <summary>
/// The interface's manager, which holds the library of the interface's texts, whether subtitles are
/// shown, the controls that actions show, and plays the interface's effects.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager m_instance;
    public static UIManager Instance { get { return m_instance; } }

    [SerializeField]
    private bool m_showSubs = true;

    private static readonly StringLibrary m_stringLibrary = new StringLibrary(new Dictionary<string, string>
    {
        { "stat_gain", "+{0} {1}" },
        { "stat_loss", "-{0} {1}" },
        { "stat_gold", "Gold" },
        { "stat_food", "Food" },
        { "stat_fame", "Fame" },
        { "stat_health", "Health" },
        { "stat_maxhealth", "Max Health" },
        { "stat_defencemelee", "Melee Defence" },
        { "stat_defenceranged", "Ranged Defence" },
        { "stat_companionhealth", "Companion Health" },
        { "stat_companionmaxhealth", "Companion Max Health" },
        { "setting_on", "On" },
        { "setting_off", "Off" },
        { "slot_empty", "Empty" },
        { "slot_map", "Map" },
        { "action_weapon", "Weapon" },
        { "action_artifact", "Artifact" },
        { "action_pause", "Pause" },
        { "action_select", "Select" },
        { "action_back", "Back" },
        { "deck_rarity_limit", "{0} {1}/{2}" },
        { "deck_rarity_nolimit", "{0} unlimited" },
        { "deck_attempts", "Attempts: {0}" },
    });

    public static StringLibrary StringLibrary
    {
        get { return m_stringLibrary; }
    }

    public bool ShowSubs
    {
        get { return m_showSubs; }
        set { m_showSubs = value; }
    }

    /// <summary>
    /// Plays the interface's effect of that name; nothing is heard, so it is logged.
    /// </summary>
    public void TriggerEffect(string a_name)
    {
        Debug.Log("UI effect: " + a_name);
    }

    /// <summary>
    /// The action's first binding on a controller, or null when it has none.
    /// </summary>
    public UIInputBinding.Binding GetControllerBinding(PlayerAction a_action)
    {
        if (a_action.Bindings.Count == 0)
        {
            return null;
        }
        return new UIInputBinding.Binding { InputControlType = a_action.Bindings[0] };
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
