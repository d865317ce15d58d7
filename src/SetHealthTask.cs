/*
 * Sets the player's Health as a float through the inherited stat logic, and reports the Health
 * keyword unless that is switched off.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;
using UnityEngine;

[Category("Player Stats")]
[Name("Set Health (Float)")]
public class SetHealthTask : SetPlayerStatFloatTask, IKeywordOwner
{
    /// <summary>
    /// When true, Keywords yields nothing, but the stat is still set as usual.
    /// </summary>
    [SerializeField, Name("Suppress Keyword")]
    public bool m_suppressKeyword = false;

    protected override IStat<float> Stat
    {
        get { return Player.Instance.Health; }
    }

    public override string ValueAString
    {
        get { return "Health"; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            if (!m_suppressKeyword) {
                yield return Keyword.Health;
            }
        }
    }
}
