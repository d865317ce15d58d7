/*
 * Applies the inherited modifiable float operation to the player's defence stat for a
 * blackboard-chosen defence type, and reports the Defence keyword.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;
using UnityEngine;

[Category("Player Stats")]
[Name("Set Defence (Float)")]
public class SetDefenceTask : SetPlayerStatModifiableFloatTask, IKeywordOwner
{
    [SerializeField, HideInInspector]
    public BBParameter<DefenceType> m_defenceType = new BBParameter<DefenceType>();

    protected override IModifiableFloatStat Stat
    {
        get { return Player.Instance.GetDefenceStat(m_defenceType.value); }
    }

    protected override string StatName
    {
        // The enum value's name is appended straight after "Defence" with no space between them.
        get { return "Defence" + m_defenceType.value; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            yield return Keyword.Defence;
        }
    }
}
