/// <summary>
/// Tells an actor to answer a bully with the chosen action.
/// </summary>
public class StimulusAntiBully
{
    private readonly global::Fentera.Action m_action;

    public StimulusAntiBully(global::Fentera.Action a_action)
    {
        m_action = a_action;
    }

    public global::Fentera.Action Action
    {
        get { return m_action; }
    }
}
