/*
 * Writes a fixed count into one equipment stat record of the agent card, looked up by stat type
 * and card id. Agents that are not equipment cards are left untouched.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Set Equipment Stat"), Category("Equipment")]
public class SetEquipmentStatTask : ActionTaskCard
{
    /// <summary>
    /// A plain serialized field rather than a blackboard parameter, so the stat type is fixed per
    /// node.
    /// </summary>
    [SerializeField, HideInInspector]
    public EquipmentCard.EquipmentStatType m_equipmentStatType;

    [SerializeField, HideInInspector]
    public BBParameter<int> m_value = new BBParameter<int>();



    protected sealed override void OnExecute()
    {
        EquipmentCard card = Card as EquipmentCard;

        if (card != null)
        {
            Fentera.Data.EquipmentData equipmentData = EquipmentStats.Instance.GetDataForCard(m_equipmentStatType, card.CardData.Id);
            equipmentData.Count = m_value.value;
        }

        EndAction();
    }
}
