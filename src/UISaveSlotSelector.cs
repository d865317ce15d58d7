/*
 * Builds and runs the save-slot menu. Init creates one row per possible slot, fills rows from the
 * profile collection and links their navigation groups vertically above a back button. ChooseSlot
 * runs as a coroutine after Init: it pushes the menu, waits until ProfileManager.SaveSlot leaves
 * -1, then pops the menu. Row events set that value for a load, or open confirmation dialogues for
 * delete and mod whose option callbacks change the slot and close the dialogue held in a field.
 * Selecting outside every row sets -2, which WaitForChoice turns back into -1 to mean no slot was
 * chosen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISaveSlotSelector : MonoBehaviour
{
    [SerializeField]
    Menu m_Menu;
    [SerializeField]
    UISelectableGroup m_SelectableGroup;
    [SerializeField]
    Transform m_ItemContainer;
    [SerializeField]
    UISaveSlotContainer m_SaveSlotSelectorPrefab;
    [SerializeField]
    float m_ItemSpacing = 120.0f;
    [SerializeField]
    Dialogue m_deleteConfirmationPopup;
    [SerializeField]
    Dialogue m_modConfirmationPopup;
    [SerializeField]
    Dialogue m_modWorkshopConfirmationPopup;
    [SerializeField]
    UISelectable m_backButtonSelectable;

    /// <summary>
    /// Set in Awake to the latest instance and cleared in OnDestroy.
    /// </summary>
    static UISaveSlotSelector m_Instance;

    List<UISaveSlotContainer> m_Slots = new List<UISaveSlotContainer>();

    public static UISaveSlotSelector Instance { get { return m_Instance; } }

    Dialogue m_confirmDeleteDialogue;
    Dialogue m_confirmModDialogue;

    /// <summary>
    /// Guards Init so rows are built only once; later calls just reset the chosen slot.
    /// </summary>
    bool m_initialised = false;

    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        if(m_Instance != null)
        {
            m_Instance = null;
        }
    }

    public void Init()
    {
        if (m_initialised)
        {
            ProfileManager.Instance.SaveSlot = -1;
            return;
        }

        Vector3 offset = Vector3.zero;
        // Rows stack downward by m_ItemSpacing and the back button goes below the last row. With
        // spacing 120 and three slots, the rows sit at y 0, -120 and -240 and the back button at
        // -360.
        for (int i = 0; i < ProfileUtils.MaxSlots; ++i)
        {
            var container = ObjectUtils.Instantiate(m_SaveSlotSelectorPrefab, m_ItemContainer);
            var go = container.gameObject;
            go.name = go.name + " (" + i + ")";
            m_Slots.Add(container);
            container.Slot = i;
            // Starts every row in the empty state; only indexes present in the profile collection
            // get data below, which assumes it holds no more slots than MaxSlots.
            container.Data = null;
            container.OnLoadSave += HandleOnSlotLoad;
            container.OnDeleteSave += HandleOnSlotDelete;
            container.OnModSave += HandleOnSlotMod;
            container.transform.localPosition = offset;
            offset.y -= m_ItemSpacing;
        }
        m_backButtonSelectable.transform.localPosition = offset;

        var slots = ProfileManager.Instance.ProfileCollection.Slots;
        if(slots != null)
        {
            for(int i = 0; i < slots.Count; ++i)
            {
                m_Slots[i].Data = slots[i];
            }
        }

        UISaveSlotContainer previousContainer = null;

        for (int i = 0; i < m_Slots.Count; ++i)
        {
            var container = m_Slots[i];
            m_SelectableGroup.Groups.Add(container.SelectableGroup);
            if (previousContainer != null)
            {
                previousContainer.SelectableGroup.selectOnDown = container.SelectableGroup;
                container.SelectableGroup.selectOnUp = previousContainer.SelectableGroup;
            }
            previousContainer = container;
            container.InitSelection();
        }

        m_SelectableGroup.Add(m_backButtonSelectable);

        // After the loop this is the last row, so at least one slot is needed. Its bottom-row
        // buttons lead down to the back button, and the back button leads up to its load button.
        var containerBottomRow = previousContainer;

        foreach (var selectable in containerBottomRow.BottomRowSelectables)
        {
            selectable.selectOnDown = m_backButtonSelectable;
        }
        m_backButtonSelectable.selectOnUp = containerBottomRow.Selectable;

        m_SelectableGroup.SelectAction = OnItemSelected;

        // -1 means no choice yet; WaitForChoice waits until a handler changes it.
        ProfileManager.Instance.SaveSlot = -1;
        m_initialised = true;
    }

    public IEnumerator ChooseSlot(bool a_disableBack = false)
    {
        m_backButtonSelectable.gameObject.SetActive(!a_disableBack);
        // Push is retried each frame until it succeeds.
        while (!MenuManager.Instance.Push(m_Menu))
        {
            yield return null;
        }

        // Auto-select the first group so the default item isn't highlighted
        UISelection.UnlockGroup(m_SelectableGroup);
        if (UISelection.TrySetGroup(m_SelectableGroup, false))
        {
            UISelection.LockGroup(m_SelectableGroup, null);
        }
        // But still try to hover it here
        UISelection.TryHover(m_Slots[0].Selectable);

        // Blocks until a load handler stores a slot index or the back button stores -2.
        yield return StartCoroutine(WaitForChoice());

        UISelection.BlockSelection(m_SelectableGroup);

        while (!MenuManager.Instance.Pop())
        {
            yield return null;
        }

        while (MenuManager.Instance.IsTransitioning)
        {
            yield return null;
        }
    }

    IEnumerator WaitForChoice()
    {
        while (ProfileManager.Instance.SaveSlot == -1)
        {
            yield return null;
        }

        // -2 marks a back press and is reset to -1, so callers see that no slot was chosen.
        if (ProfileManager.Instance.SaveSlot == -2)
        {
            ProfileManager.Instance.SaveSlot = -1;
        }
    }

    void OnItemSelected(UISelectable a_selectable)
    {
        // Only row groups carry a UISaveSlotContainer; anything else selected here is the back
        // button.
        var container = m_SelectableGroup.Selection.SelectedGroup.GetComponent<UISaveSlotContainer>();
        if(container != null)
        {
            container.Select(a_selectable);
        }
        else
        {
            ProfileManager.Instance.SaveSlot = -2;
        }

    }

    void HandleOnSlotLoad(UISaveSlotContainer a_slot)
    {
        ProfileManager.Instance.SaveSlot = a_slot.Slot;
        // Picks the effect by whether the slot already holds a profile.
        if(ProfileManager.Instance.ProfileCollection.Slots[a_slot.Slot].ProfileData != null)
        {
            UIManager.Instance.TriggerEffect("save_slot_load");
        }
        else
        {
            UIManager.Instance.TriggerEffect("save_slot_new");
        }
    }

    void HandleOnSlotDelete(UISaveSlotContainer a_slot)
    {
        m_confirmDeleteDialogue = Dialogue.Show(m_deleteConfirmationPopup);
        // The delete happens only from the option 0 callback, not when the dialogue opens.
        m_confirmDeleteDialogue.SetOptionAction(0, delegate ()
        {
            DeleteSlot(a_slot);
        });
        UIManager.Instance.TriggerEffect("save_slot_delete");
    }

    void DeleteSlot(UISaveSlotContainer a_slot)
    {
        a_slot.DeleteSlot();
        // The slot is now empty, so navigation is rebuilt to drop the delete and mod buttons.
        a_slot.InitSelection();
        m_confirmDeleteDialogue.Close();
        m_confirmDeleteDialogue = null;
        UISelection.TryHover(a_slot.Selectable);
        UIManager.Instance.TriggerEffect("save_slot_delete_confirm");
    }

    void HandleOnSlotMod(UISaveSlotContainer a_slot)
    {
        if (ModManager.Instance && ModManager.Instance.Mods.Count > 0)
        {
            m_confirmModDialogue = Dialogue.Show(m_modConfirmationPopup);

            m_confirmModDialogue.SetOptionAction(0, delegate ()
            {
                CloneAndModSlot(a_slot);
            });

            m_confirmModDialogue.SetOptionAction(1, delegate ()
            {
                ModSlot(a_slot);
            });

            // Copy-and-mod needs an empty slot to copy into, so option 0 is disabled when none is
            // free.
            m_confirmModDialogue.SetOptionEnabled(0, ProfileUtils.GetNumFreeSlots(ProfileManager.Instance.ProfileCollection) > 0);
        }
        else
        {
            m_confirmModDialogue = Dialogue.Show(m_modWorkshopConfirmationPopup);

            m_confirmModDialogue.SetOptionAction(0, delegate ()
            {
                ShowWorkshop();
            });
        }

        UIManager.Instance.TriggerEffect("save_slot_mod");
    }

    void CloneAndModSlot(UISaveSlotContainer a_slot)
    {
        var newSlot = a_slot.CloneSlot();
        // The copy lands in another row, which now has data and needs its delete and mod buttons
        // wired. If that is the last row, its bottom-row buttons must again lead down to the back
        // button, since Init linked only the buttons that existed then.
        a_slot = m_Slots[newSlot];
        a_slot.InitSelection();
        if (newSlot == m_Slots.Count - 1)
        {
            foreach (var selectable in a_slot.BottomRowSelectables)
            {
                selectable.selectOnDown = m_backButtonSelectable;
            }
        }
        // The original slot stays unmodded; only the copy is modded.
        ModSlot(a_slot);
    }

    void ModSlot(UISaveSlotContainer a_slot)
    {
        a_slot.ModSlot();
        m_confirmModDialogue.Close();
        m_confirmModDialogue = null;
        UISelection.TryHover(a_slot.Selectable);
        UIManager.Instance.TriggerEffect("save_slot_mod_confirm");
    }

    void ShowWorkshop()
    {
        // Opens the mod workshop page in the platform overlay before closing the dialogue.
        SteamManager.m_instance.ShowURLInOverlay("http://steamcommunity.com/app/STEAM_APP_ID/workshop/");
        m_confirmModDialogue.Close();
        m_confirmModDialogue = null;
        UIManager.Instance.TriggerEffect("save_slot_mod_confirm");
    }
}
