using UnityEngine;

/// <summary>
/// The player's piece on the map, standing on a slot.
/// </summary>
public class PlayerCounter : MonoBehaviour
{
    public MapLayoutSlot CurrentSlot { get; private set; }

    public void MoveTo(MapLayoutSlot a_slot)
    {
        CurrentSlot = a_slot;
        transform.position = a_slot.transform.position;
    }
}
