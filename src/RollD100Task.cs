/*
 * Rolls a number from 1 to 100 into a blackboard integer and ends at once, unless a positive debug
 * cheat value replaces the roll.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Roll D100")]
public class RollD100Task : ActionTask
{
    [SerializeField, HideInInspector]

    public BBParameter<int> m_result = new BBParameter<int>();


    protected sealed override void OnExecute()
    {
        // Unity's integer Range excludes its upper bound, so 101 yields 1 to 100 inclusive.
        int d100 = UnityEngine.Random.Range(1, 101);

        if(DebugMenu_Cheats.D100 > 0)
        {
            d100 = DebugMenu_Cheats.D100;
        }

        m_result.value = d100;

        EndAction();
    }

    protected override string info
    {
        get
        {
            return "Roll D100\ninto <" + m_result.name + ">";
        }
    }
}
