/*
 * Graph action that adds m_amount nudges to the WheelOfFortune component on the deck manager's
 * wheel spin container and ends at once; a negative amount lowers the count.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

[Name("Add Wheel Nudge")]
[Category("Wheel")]
public class AddWheelNudgeTask : ActionTask
{
    [SerializeField, HideInInspector]
    public BBParameter<int> m_amount = 1;

    protected override string info
    {
        get
        {
            return "Add Wheel Nudge\n(while mini-game is running)";
        }
    }

    protected override void OnExecute()
    {
        CardContainer wheelContainer = DeckManager.Instance.WheelSpinContainer;
        WheelOfFortune wheel = wheelContainer.GetComponent<WheelOfFortune>();
        wheel.NudgesLeft += m_amount.value;
        EndAction();
    }
}
