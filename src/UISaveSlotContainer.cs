/*
 * Drives one save-slot row in the slot menu. Assigning Data redraws the row through UpdateVisual,
 * and InitSelection then rebuilds controller navigation between the load, delete and mod buttons
 * to match whether the slot holds a profile. Clicks arrive through Select, which the owning
 * selector calls, and are re-raised as the OnLoadSave, OnDeleteSave and OnModSave events.
 * DeleteSlot and ModSlot replace Data with the slot returned by ProfileUtils and start an
 * asynchronous save, so callers run InitSelection afterwards when the slot's filled state may have
 * changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fentera.Data;
using System.Linq;

public class UISaveSlotContainer : MonoBehaviour
{
    [Header("Prefabs")]
    [SerializeField]
    UISaveSlotPercentItem m_percentItemPrefab;
    [Header("Selectables")]
    [SerializeField]
    UISelectableGroup m_selectableGroup;
    [SerializeField]
    UISelectable m_selectable;
    [SerializeField]
    UISelectable m_deleteButtonSelectable_Standalone;
    [SerializeField]
    UISelectable m_deleteButtonSelectable_Other;
    [SerializeField]
    UISelectable m_modButtonSelectable;
    [Header("Labels")]
    [SerializeField]
    UILabel m_SlotNameLabel;
    [SerializeField]
    UILabel m_SlotDateLabel;
    [SerializeField]
    UILabel m_SubheadingLabel;
    [SerializeField]
    UILabel m_PercentLabel;
    [Header("Sprite Objects")]
    [SerializeField]
    GameObject m_HighlightSprite;
    [SerializeField]
    UISprite m_ChallengeSpriteIcon;
    [SerializeField]
    UISprite m_percentCompleteSprite;
    [SerializeField]
    UIPanel m_ModPing;

    [Header("Default Sprites")]
    [SerializeField]
    string m_MapSpriteName = "gui_pause_forfeit_icon";
    [SerializeField]
    string m_EmptySpriteName = "gui_icon_backing";

    [Header("Strings")]
    [SerializeField]
    StringLink m_EmptyString;
    [SerializeField]
    StringLink m_ChallengeMapString;

    [Header("Transforms")]
    [SerializeField]
    Transform m_percentTransform;


    SlotData m_Data;
    /// <summary>
    /// Addon progress items created for the current data; null when there are none, and rebuilt on
    /// every UpdateVisual.
    /// </summary>
    UISaveSlotPercentItem[] m_slotPercentItems;

    //-------------------------------------------------------------------------
    //Properties

    public string SlotNameDisplay { set { m_SlotNameLabel.text = value; } }
    public string PercentDisplay
    {
        set
        {
            m_PercentLabel.text = value;
            // An empty or null value also hides the percent icon, so an empty slot shows no stray
            // sprite.
            m_percentCompleteSprite.gameObject.SetActive(!string.IsNullOrEmpty(value));
        }
    }
    public string SlotDateDisplay { set { m_SlotDateLabel.text = value; } }
    public string SubheadingDisplay { set { m_SubheadingLabel.text = value; } }
    public int Slot { get; set; }
    public SlotData Data
    {
        get { return m_Data; }
        // Setting Data redraws the row immediately but leaves navigation alone, so InitSelection
        // must follow when the slot switches between empty and filled.
        set
        {
            m_Data = value;
            UpdateVisual();
        }
    }
    public UISelectableGroup SelectableGroup { get { return m_selectableGroup; } }
    public UISelectable Selectable { get { return m_selectable; } }
    public UISelectable DeleteSelectable { get { return m_deleteButtonSelectable_Standalone; } }
    public UISelectable ModSelectable { get { return m_modButtonSelectable; } }
    public UIButtonColor ModButton {  get { return m_modButtonSelectable.GetComponent<UIButtonColor>(); } }
    /// <summary>
    /// The selectables on the lowest line of this row's layout: the load button, plus the mod
    /// button under the delete button when the slot has data. The selector points these down to the
    /// back button.
    /// </summary>
    public IEnumerable<UISelectable> BottomRowSelectables
    {
        get
        {
            yield return Selectable;

            if (HasData)
            {
                yield return ModSelectable;
            }
        }
    }
    /// <summary>
    /// A slot counts as filled only when both the slot and its profile data exist; a slot object
    /// with null ProfileData is treated as empty.
    /// </summary>
    public bool HasData { get { return m_Data != null && m_Data.ProfileData != null; } }

    //-------------------------------------------------------------------------
    //Public Methods

    private void Awake()
    {
        // Subscribed for the component's lifetime and released in OnDestroy, so a destroyed row
        // stops receiving focus callbacks.
        m_selectableGroup.OnFocus += OnFocus;
    }

    private void OnDestroy()
    {
        m_selectableGroup.OnFocus -= OnFocus;
    }

    /// <summary>
    /// Layout when filled: load on the left, delete to its right, mod below delete, and mod's left
    /// link goes back to load. The Contains checks keep repeated calls, such as after a delete or
    /// clone, from adding anything twice. An empty slot instead removes delete and mod from the
    /// group and clears load's right link, so navigation cannot reach hidden buttons.
    /// </summary>
    public void InitSelection()
    {
        var group = SelectableGroup;
        var selectable = Selectable;
        if (!group.Contains(selectable))
        {
            group.Add(selectable);
        }

        if (HasData)
        {
            var deleteSelectable = DeleteSelectable;
            if (!group.Contains(deleteSelectable))
            {
                group.Add(deleteSelectable);
            }
            selectable.selectOnRight = deleteSelectable;
            deleteSelectable.selectOnLeft = selectable;

            var modSelectable = ModSelectable;  
            if (!group.Contains(modSelectable))
            {
                group.Add(modSelectable);
            }
            deleteSelectable.selectOnDown = modSelectable;
            modSelectable.selectOnUp = deleteSelectable;
            modSelectable.selectOnLeft = selectable;
        }
        else
        {
            var deleteSelectable = DeleteSelectable;
            if(group.Contains(deleteSelectable))
            {
                group.Remove(deleteSelectable);
            }
            selectable.selectOnRight = null;

            var modSelectable = ModSelectable;
            if (group.Contains(modSelectable))
            {
                group.Remove(modSelectable);
            }
        }
        var selectableObject = selectable.gameObject;
        selectableObject.name = selectableObject.name + " " + this.gameObject.name;
        // Focus entering this row's group lands on the load button.
        group.DefaultSelectable = selectable;
    }

    //-------------------------------------------------------------------------
    //Private Methods

    private void OnFocus(UISelectableGroup a_group, bool a_focus)
    {
        // The highlight follows focus both ways, but the hover sound plays only on gaining focus.
        m_HighlightSprite.SetActive(a_focus);

        if(a_focus)
        {
            UIManager.Instance.TriggerEffect("save_slot_hover");
        }
    }

    void ClearPercentItems()
    {
        if(m_slotPercentItems == null)
        {
            return;
        }
        // Destroys earlier addon items so repeated redraws do not stack duplicates under
        // m_percentTransform.
        foreach (var slotPercent in m_slotPercentItems)
        {
            ObjectUtils.Destroy(slotPercent.gameObject);
        }
        m_slotPercentItems = null;
    }

    void UpdateVisual()
    {
        ClearPercentItems();
        // Only a found challenge card writes a subheading.
        SubheadingDisplay = string.Empty;

        if (!HasData)
        {
            UIUtils.SetLabelText(m_SlotNameLabel, m_EmptyString);
            SlotDateDisplay = string.Empty;
            PercentDisplay = string.Empty;
            m_ChallengeSpriteIcon.spriteName = m_EmptySpriteName;
            m_deleteButtonSelectable_Standalone.gameObject.SetActive(false);
            m_deleteButtonSelectable_Other.gameObject.SetActive(false);

            m_modButtonSelectable.gameObject.SetActive(false);
        }
        else
        {
            ChallengeCard card = null;

            // Lookup order is the manager's prefab list by id first, then the card manager if it
            // exists. A card that is found but is not a ChallengeCard becomes null through the as
            // cast and falls through to the stored values.
            if (!string.IsNullOrEmpty(m_Data.CurrentChallengeId))
            {
                //if we're currently on a challenge, then that overrides all other settings
                card = ChallengeManager.Instance.ChallengeCardPrefabs.FirstOrDefault((c) => { return c.CardData.Id == m_Data.CurrentChallengeId; });
                if(card == null)
                {
                    if (CardManager.Instance != null)
                    {
                        Card newCard = CardManager.Instance.GetCardById(m_Data.CurrentChallengeId);

                        if (newCard != null)
                        {
                            card = newCard as ChallengeCard;
                        }
                    }
                }

                if (card != null)
                {
                    m_ChallengeSpriteIcon.spriteName = card.ChallengePrefab.SpriteName;
                    SlotNameDisplay = card.Title.GetValue(card.StringLibrary);
                    // In every filled case the percent label shows the slot's name, which also
                    // reveals the percent icon when that name is non-empty.
                    PercentDisplay = m_Data.SlotName;
                    SubheadingDisplay = card.PlatformPresence.String.GetValue(card.StringLibrary);
                }
                else
                {
                    //we cant create the card from the data we have, so just show the stored values
                    m_ChallengeSpriteIcon.spriteName = !string.IsNullOrEmpty(m_Data.CurrentChallengeIcon) ? m_Data.CurrentChallengeIcon : m_MapSpriteName;

                    // The saved translated name is used only when it was stored in the language
                    // now active. Otherwise the generic map string is shown, so a name in another
                    // language does not appear.
                    if (!string.IsNullOrEmpty(m_Data.CurrentChallengeTranslatedName) && LanguageManager.Instance.CurrentLanguage == m_Data.CurrentLanguageId)
                    {
                        this.SlotNameDisplay = m_Data.CurrentChallengeTranslatedName;
                    }
                    else
                    {
                        UIUtils.SetLabelText(m_SlotNameLabel, m_ChallengeMapString);
                    }

                    PercentDisplay = m_Data.SlotName;
                }

            }
            else
            {
                //not on a challenge, so we are on the base map and use that sprite
                m_ChallengeSpriteIcon.spriteName = m_MapSpriteName;
                PercentDisplay = m_Data.SlotName;
                UIUtils.SetLabelText(m_SlotNameLabel, m_ChallengeMapString);
            }

            // One item per addon, laid out left to right 110 units apart from m_percentTransform:
            // three addons land at x 0, 110 and 220.
            if (m_Data.AddonProgress.Count > 0)
            {
                int addonCount = m_Data.AddonProgress.Count;
                Vector3 offset = Vector3.zero;
                m_slotPercentItems = new UISaveSlotPercentItem[addonCount];
                for (int i = 0; i < addonCount; ++i)
                {
                    var slotPercent = ObjectUtils.Instantiate(m_percentItemPrefab, m_percentTransform);
                    slotPercent.transform.localPosition = offset;
                    offset.x += 110f;
                    m_slotPercentItems[i] = slotPercent;
                    var addon = m_Data.AddonProgress[i];
                    slotPercent.Set(addon.AddonProgress, addon.AddonIcon);
                }
            }

            // Convert time to user's local time
            System.DateTime localSaveTime = m_Data.LastSavedTime.ToLocalTime();
            // Short date and time formats follow the current culture, so the exact text varies by
            // system locale.
            SlotDateDisplay = localSaveTime.ToShortDateString() + " " + localSaveTime.ToShortTimeString();

            DeleteSelectable.gameObject.SetActive(true);

            m_modButtonSelectable.gameObject.SetActive(true);

            var button = ModButton;
            // A slot that already uses mods cannot be modded again, so the mod button is disabled
            // both as a selectable and visually.
            if (m_Data.UsesMods)
            {
                ModSelectable.IsEnabled = false;
                button.isEnabled = false;
                button.state = UIButtonColor.State.Disabled;
            }
            else
            {
                ModSelectable.IsEnabled = true;
                button.isEnabled = true;
                button.state = UIButtonColor.State.Normal;
            }

            // The notice ping appears only when mods are installed and no slot in the profile
            // collection is modded yet.
            bool showNewModdingIcon = ModManager.Instance && ModManager.Instance.Mods.Count > 0 && !ProfileUtils.HasModdedSlots(ProfileManager.Instance.ProfileCollection);
            m_ModPing.gameObject.SetActive(showNewModdingIcon);
        }
    }

    /// <summary>
    /// Selectables that match none of this row's buttons are ignored, and each event fires only
    /// when it has subscribers.
    /// </summary>
    public void Select(UISelectable a_selectable)
    {
        if (a_selectable == m_selectable)
        {
            if(OnLoadSave != null)
            {
                OnLoadSave(this);
            }
        }
        else if(a_selectable == DeleteSelectable)
        {
            if (OnDeleteSave != null)
            {
                OnDeleteSave(this);
            }
        }
        else if(a_selectable == ModSelectable)
        {
            if (OnModSave != null)
            {
                OnModSave(this);
            }
        }
    }

    public void DeleteSlot()
    {
        // Replaces this row's data with the cleared slot for its index, then saves asynchronously;
        // the caller rebuilds navigation afterwards.
        Data = ProfileUtils.ClearDataInSlot(ProfileManager.Instance.ProfileCollection, m_Data.SlotIndex);
        ProfileManager.Instance.SaveAsync();
        SlotNameDisplay = string.Empty;
        PercentDisplay = string.Empty;
        SlotDateDisplay = string.Empty;
        SubheadingDisplay = string.Empty;
        UpdateVisual();
    }

    public int CloneSlot()
    {
        // Returns the index of the slot the copy was placed in, which the selector uses to find
        // the matching row.
        return ProfileUtils.CloneDataInSlot(ProfileManager.Instance.ProfileCollection, m_Data.SlotIndex).SlotIndex;
    }

    public void ModSlot()
    {
        // Swaps in the modded slot data for the same index and saves asynchronously before
        // redrawing.
        Data = ProfileUtils.ModDataInSlot(ProfileManager.Instance.ProfileCollection, m_Data.SlotIndex);
        ProfileManager.Instance.SaveAsync();
        UpdateVisual();
    }

    public event System.Action<UISaveSlotContainer> OnLoadSave;
    public event System.Action<UISaveSlotContainer> OnDeleteSave;
    public event System.Action<UISaveSlotContainer> OnModSave;
}
