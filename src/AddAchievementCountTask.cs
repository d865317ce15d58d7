/*
 * Graph action that passes an achievement id and an amount to whatever handler is attached to the
 * static OnAchievementCount delegate, then ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Name("Add Achievement Count")]
public class AddAchievementCountTask : ActionTask
{
    public delegate void AchievementCountDelegate (string a_id, int a_value);
    /// <summary>
    /// Shared by every instance; with no subscriber the task ends without reporting anything.
    /// </summary>
    public static AchievementCountDelegate OnAchievementCount;

    [SerializeField, HideInInspector]
    public BBParameter<string> m_id = new BBParameter<string>();

    [SerializeField, HideInInspector]
    public BBParameter<int> m_value = new BBParameter<int>();

    protected override string info
    {
        get
        {
            return "Add Achievement Count : " + m_id.value;
        }
    }

    protected override void OnExecute()
    {
        if (OnAchievementCount != null)
        {
            OnAchievementCount(m_id.value, m_value.value);    
        }

        EndAction();
    }
}
