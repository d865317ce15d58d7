using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// A condition on the map slot that is its agent: that it stands at a grid position, in a row or a
/// column, or in the area between two positions.
/// </summary>
[Name("Map Slot Position"), Category("Map")]
public class ConditionTaskMapLayoutSlot : ConditionTask
{
    public enum Test
    {
        At,
        Row,
        Column,
        Area
    }

    [SerializeField]
    public Test m_test = Test.At;

    [SerializeField]
    public BBParameter<Vector2> m_position = new BBParameter<Vector2>();

    [SerializeField]
    public BBParameter<Vector2> m_areaEnd = new BBParameter<Vector2>();

    protected override string info
    {
        get
        {
            switch (m_test)
            {
                case Test.Row:
                    return "Slot in row " + m_position.value.y;
                case Test.Column:
                    return "Slot in column " + m_position.value.x;
                case Test.Area:
                    return "Slot in " + m_position.value + " to " + m_areaEnd.value;
            }
            return "Slot at " + m_position.value;
        }
    }

    protected override bool OnCheck()
    {
        MapLayoutSlot slot = m_agent.Component as MapLayoutSlot;
        switch (m_test)
        {
            case Test.Row:
                return slot.InRow(m_position.value.y);
            case Test.Column:
                return slot.InColumn(m_position.value.x);
            case Test.Area:
                return slot.IsInArea(m_position.value, m_areaEnd.value);
        }
        return slot.IsAt(m_position.value);
    }
}
