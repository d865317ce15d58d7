using Fentera.Data;
using Newtonsoft.Json;

/// <summary>
/// The save slots: how many there are and are free, and clearing, copying and modding one.
/// </summary>
public static class ProfileUtils
{
    public const int MaxSlots = 3;

    public static int GetNumFreeSlots(ProfileCollection a_collection)
    {
        return a_collection.Slots.FindAll(a_slot => a_slot.ProfileData == null).Count;
    }

    public static int GetUsedSlotCount(ProfileCollection a_collection)
    {
        return a_collection.Slots.Count - GetNumFreeSlots(a_collection);
    }

    public static bool HasModdedSlots(ProfileCollection a_collection)
    {
        return a_collection.Slots.Exists(a_slot => a_slot.ProfileData != null && a_slot.UsesMods);
    }

    /// <summary>
    /// Empties the slot; its new, empty data.
    /// </summary>
    public static SlotData ClearDataInSlot(ProfileCollection a_collection, int a_slot)
    {
        a_collection.Slots[a_slot] = new SlotData { SlotIndex = a_slot };
        return a_collection.Slots[a_slot];
    }

    /// <summary>
    /// Copies the slot into the first free one, in place; the copy, or null when no slot is free.
    /// </summary>
    public static SlotData CloneDataInSlot(ProfileCollection a_collection, int a_slot)
    {
        SlotData free = a_collection.Slots.Find(a_other => a_other.ProfileData == null);
        if (free == null)
        {
            return null;
        }
        JsonSerializerSettings settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
        int index = free.SlotIndex;
        JsonConvert.PopulateObject(JsonConvert.SerializeObject(a_collection.Slots[a_slot], settings), free, settings);
        free.SlotIndex = index;
        return free;
    }

    /// <summary>
    /// Turns mods on for the slot; its data.
    /// </summary>
    public static SlotData ModDataInSlot(ProfileCollection a_collection, int a_slot)
    {
        a_collection.Slots[a_slot].UsesMods = true;
        return a_collection.Slots[a_slot];
    }
}
