using System.Collections.Generic;
using Fentera.Data;

/// <summary>
/// The save slots, in order.
/// </summary>
public class ProfileCollection
{
    public List<SlotData> Slots = new List<SlotData>();
}
