using UnityEngine;

/// <summary>
/// A weapon or artifact in the player's hands, made from its card.
/// </summary>
public class Equipment : MonoBehaviour
{
    [SerializeField]
    private EquipmentCard m_card;
    [SerializeField]
    private Handedness m_handedness;
    [SerializeField]
    private EffectSet m_effectSet = new EffectSet();

    public EquipmentCard Card
    {
        get { return m_card; }
    }

    public Handedness Handedness
    {
        get { return m_handedness; }
    }

    /// <summary>
    /// The effects it plays by name.
    /// </summary>
    public EffectSet EffectSet
    {
        get { return m_effectSet; }
    }

    public Model Model
    {
        get { return GetComponentInChildren<Model>(); }
    }
}
