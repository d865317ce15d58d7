/*
 * Sets the player's Gold as a float through the inherited stat logic, labelled "Gold" and
 * reporting the Gold keyword.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;

[Category("Player Stats")]
[Name("Set Gold (Float)")]
public class SetGoldFloatTask : SetPlayerStatFloatTask, IKeywordOwner
{
    protected override IStat<float> Stat
    {
        get { return Player.Instance.Gold; }
    }

    public override string ValueAString
    {
        get { return "Gold"; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            yield return Keyword.Gold;
        }
    }
}
