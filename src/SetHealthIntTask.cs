/*
 * Sets the player's Health as an int through the inherited stat logic, and reports the Health
 * keyword unless that is switched off.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;
using UnityEngine;

[Category("Player Stats")]
[Name("Set Health (Int)")]
public class SetHealthIntTask : SetPlayerStatIntTask, IKeywordOwner
{
    /// <summary>
    /// When true, Keywords yields an empty sequence; the health change itself still happens.
    /// </summary>
    [SerializeField, Name("Suppress Keyword")]
    public bool m_suppressKeyword = false;

    protected override IStat<int> Stat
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
