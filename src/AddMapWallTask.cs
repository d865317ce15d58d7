using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

[Category("Walls")]
[Name("Add Map Wall")]
public class AddMapWallTask : ActionTask
{
    [SerializeField, HideInInspector]
    public BBParameter<MapWallLink> m_mapWallType = new BBParameter<MapWallLink>();

    [SerializeField, HideInInspector]
    public BBParameter<MapLayoutMapWall> m_mapWallLocation = new BBParameter<MapLayoutMapWall>();

    protected override string info
    {
        get 
        {
            var text = base.info;

            // Editor label. It shows "Default Wall" when no wall type is set.
            text += "\n" + (!m_mapWallType.isNull ? m_mapWallType.value.Id : "Default Wall");

            return text;
        }
    }

    protected override void OnExecute()
    {
        base.OnExecute();

        // Nothing is added when there is no location, but the action still ends. With no wall
        // type the default wall, of no id, is added.
        if (!m_mapWallLocation.isNull)
        {
            m_mapWallLocation.value.AddWall(m_mapWallType.isNull ? string.Empty : m_mapWallType.value.Id, true);
        }

        EndAction();
    }
}
