/*
 * Graph action that treats m_faction as a set of flags and calls ApplyNextRuleChanges once for
 * each defined CreatureType value sharing a bit with it; with no FactionRuleChanges instance it
 * only ends.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Category("Rule Changes")]
[Name("Apply Next Faction Rule Change")]
public class ApplyNextFactionRuleChangesTask : ActionTask
{
    [SerializeField, HideInInspector]
    public BBParameter<CreatureType> m_faction = new BBParameter<CreatureType>();

    protected override string info
    {
        get
        {
            return "Apply next faction rule changes for " + m_faction;
        }
    }

    protected override void OnExecute()
    {
        FactionRuleChanges ruleChangePool = FactionRuleChanges.Instance;

        if (ruleChangePool != null)
        {
            var creatureTypes = System.Enum.GetValues(typeof(CreatureType));

            for(int i = 0 ; i < creatureTypes.Length ; ++i)
            {
                var creatureType = (CreatureType)(creatureTypes.GetValue(i));

                // A zero-valued member never matches, and combined members match too if the enum
                // defines any that overlap; e.g. a faction of two flag values triggers both, in
                // the order GetValues returns them.
                if((m_faction.value & creatureType) != (CreatureType)0)
                {
                    ruleChangePool.ApplyNextRuleChanges(creatureType);
                }
            }            
        }

        EndAction();
    }
}
