/*
 * Resolves its SpiceLink agent to a Spice and sets that spice's rarity from a blackboard value.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using UnityEngine;

[Category("Spice")]
[Name("Set Rarity")]
public class SetSpiceRarityTask : ActionTask<SpiceLink>
{
    [SerializeField, HideInInspector]
    public BBParameter<CardRarity> m_rarity = new BBParameter<CardRarity>();

    protected override string info
    {
        get { return string.Format("Set {0} rarity to {1}", agentInfo, m_rarity); }
    }

    protected override void OnExecute()
    {
        // A null agent, or a link that resolves to null, leaves everything unchanged; the action
        // ends either way.
        if (agentObject != null)
        {
            Spice spice = agentObject.Resolve();
            if (spice != null)
            {
                spice.SetRarity(m_rarity.value);
            }
        }

        EndAction();
    }
}
