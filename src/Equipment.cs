using UnityEngine;

/// <summary>
/// A weapon or artifact in the player's hands, made from its card.
/// </summary>
public class Equipment : MonoBehaviour
{
    [SerializeField]
    private EquipmentCard m_card;

    public EquipmentCard Card
    {
        get { return m_card; }
    }
}
