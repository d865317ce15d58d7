/*
 * Sets the player's Gold as an int through the inherited stat logic, labelled "Gold" and reporting
 * the Gold keyword.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;

[Category("Player Stats")]
[Name("Set Gold (Int)")]
public class SetGoldTask : SetPlayerStatIntTask, IKeywordOwner
{
    protected override IStat<int> Stat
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
