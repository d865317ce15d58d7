/*
 * Graph action that adds the agent card's Count to an int parameter when the card is a monster or
 * companion card; for any other card, or none, the value is left unchanged.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

[Category("Card/Monster")]
public class AddMonsterCount : ActionTaskCard
{ 
    [SerializeField, HideInInspector]
    public BBParameter<int> m_value = new BBParameter<int>();

    protected override void OnExecute()
    {
        var card = Card;

        var monsterCard = card as MonsterCard;
        if (monsterCard != null)
        {
            // An unset parameter is skipped; e.g. a value of 2 with a Count of 3 becomes 5.
            if(m_value != null && !m_value.isNone)
            {
                m_value.value += monsterCard.Count;            
            }
        }
        else
        {
            var companionCard = card as CompanionCard;
            if (companionCard != null)
            {
                if(m_value != null && !m_value.isNone)
                {
                    m_value.value += companionCard.Count;
                }
            }
        }

        EndAction();
    }
}
