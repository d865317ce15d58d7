/*
 * Sets the player's Food as a float through the inherited stat logic, labelled "Food" and
 * reporting the Food keyword.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System.Collections.Generic;

[Category("Player Stats")]
[Name("Set Food (Float)")]
public class SetFoodFloatTask : SetPlayerStatFloatTask, IKeywordOwner
{
    protected override IStat<float> Stat
    {
        get { return Player.Instance.Food; }
    }

    public override string ValueAString
    {
        get { return "Food"; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            yield return Keyword.Food;
        }
    }
}
