using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the card table's dungeons: laying a new dungeon's map out and dealing its slots their cards
/// and spices, and handing the map to the player, at the start of a dungeon and on return to it.
/// </summary>
public class CardTableManager : MonoBehaviour
{
    private static CardTableManager m_instance;
    public static CardTableManager Instance { get { return m_instance; } }

    [SerializeField]
    private MapLayout m_mapLayoutPrefab;
    [SerializeField]
    private MusicSet m_mapMusic;
    [SerializeField]
    private float m_dealInterval = 0.25f;

    public MusicSet MapMusic
    {
        get { return m_mapMusic; }
    }

    /// <summary>
    /// Lays out a new dungeon with the player's counter on its entry, and deals it slot by slot,
    /// a_transition's wait apart; a_onDealStart runs as the deal begins. The map is the player's
    /// once dealt.
    /// </summary>
    public IEnumerator StartNewDungeon(ITransition a_transition, Action a_onDealStart)
    {
        MapLayout layout = LayOut();
        if (a_onDealStart != null)
        {
            a_onDealStart();
        }
        foreach (MapLayoutSlot slot in layout.Slots)
        {
            if (Deal(slot))
            {
                yield return a_transition.WaitForSeconds(m_dealInterval);
            }
        }
        HandOver();
    }

    /// <summary>
    /// Deals a dungeon at once, with no transition, when none is laid out, and hands the map over.
    /// </summary>
    public void CompleteSilentDungeon()
    {
        if (Map.Instance.MapLayout == null)
        {
            foreach (MapLayoutSlot slot in LayOut().Slots)
            {
                Deal(slot);
            }
        }
        HandOver();
    }

    public void ReturnToMap()
    {
        HandOver();
    }

    private MapLayout LayOut()
    {
        // Made inactive so that each slot has its data before it wakes, which decides whether the
        // slot can be selected at all.
        bool active = m_mapLayoutPrefab.gameObject.activeSelf;
        m_mapLayoutPrefab.gameObject.SetActive(false);
        MapLayout layout = ObjectUtils.Instantiate(m_mapLayoutPrefab, Map.Instance.transform, true);
        m_mapLayoutPrefab.gameObject.SetActive(active);
        List<MapLayoutSlot> slots = layout.Slots;
        List<MapLayoutSlot> prefabSlots = m_mapLayoutPrefab.Slots;
        for (int i = 0; i < slots.Count; ++i)
        {
            slots[i].PrefillData = prefabSlots[i].PrefillData;
            if (slots[i].PrefillData != null)
            {
                slots[i].LoadMapSlotData(slots[i].PrefillData);
            }
        }
        layout.gameObject.SetActive(true);
        Map.Instance.MapLayout = layout;
        Map.Instance.MoveTo(layout.Entry);
        return layout;
    }

    /// <summary>
    /// Deals the slot's prefilled cards and spices; whether it had any.
    /// </summary>
    private static bool Deal(MapLayoutSlot a_slot)
    {
        if (a_slot.PrefillData == null)
        {
            return false;
        }
        foreach (Fentera.Data.CardData card in a_slot.PrefillData.CardData)
        {
            Card.Create(CardManager.Instance.GetCardById(card.Id), a_slot);
        }
        foreach (Fentera.Data.SpiceData spice in a_slot.PrefillData.SpiceData)
        {
            foreach (Spice asset in AssetManager.Instance.Spices.Assets)
            {
                if (asset.Id == spice.Id)
                {
                    Spice.Create(asset, a_slot);
                }
            }
        }
        return a_slot.PrefillData.CardData.Count + a_slot.PrefillData.SpiceData.Count > 0;
    }

    /// <summary>
    /// The player picks slots from the map, which takes the selection from whatever held it, such
    /// as the skip button during the deal.
    /// </summary>
    private static void HandOver()
    {
        Map map = Map.Instance;
        UISelection.BlockSelection(map.SelectableGroup);
        UISelection.UnlockGroup(map.SelectableGroup);
        UISelection.TrySetGroup(map.SelectableGroup);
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
