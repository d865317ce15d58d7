/*
 * Applies the inherited modifiable int operation to the player's defence stat for a
 * blackboard-chosen defence type, and reports the Defence keyword.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;
using UnityEngine;

[Category("Player Stats")]
[Name("Set Defence (Int)")]
public class SetDefenceIntTask : SetPlayerStatModifiableIntTask, IKeywordOwner
{
    [SerializeField, HideInInspector]
    public BBParameter<DefenceType> m_defenceType = new BBParameter<DefenceType>();

    protected override IModifiableIntStat Stat
    {
        get { return Player.Instance.GetDefenceStat(m_defenceType.value); }
    }

    protected override string StatName
    {
        // No separator is added, so the label is "Defence" directly followed by the enum value's
        // name.
        get { return "Defence" + m_defenceType.value; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            yield return Keyword.Defence;
        }
    }
}
