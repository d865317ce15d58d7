/*
 * Graph action that resolves the agent rule change link and equips the result through
 * PlayerRuleChanges, ending in the same call; a link that resolves to null equips nothing.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Category("Rule Changes")]
[Name("Add Rule Change")]
public class AddRuleChangeTask : ActionTask<RuleChangeLink>
{
    private RuleChange RuleChange
    {
        get
        {
            if (agentObject != null)
            {
                return agentObject.Resolve();
            }

            return null;
        }
    }

    protected override string info
    {
        get
        {
            return "Add " + agentInfo + " Rule Change";
        }
    }

    protected override void OnExecute()
    {
        base.OnExecute();

        var ruleChange = RuleChange;

        if (ruleChange != null)
        {
            PlayerRuleChanges.Equip(ruleChange);
        }

        EndAction();
    }
}
