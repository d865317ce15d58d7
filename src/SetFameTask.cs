/*
 * Sets the player's Fame through the inherited int stat logic; unlike its sibling tasks, Keywords
 * yields nothing at all.
 */
using ParadoxNotion.Design;
using System.Collections.Generic;

[Category("Player Stats")]
[Name("Set Fame")]
public class SetFameTask : SetPlayerStatIntTask, IKeywordOwner
{
    protected override IStat<int> Stat
    {
        get { return Player.Instance.Fame; }
    }

    public override string ValueAString
    {
        get { return "Fame"; }
    }

    public IEnumerable<Keyword> Keywords {
        get {
            yield break;
        }
    }
}
