using InControl;

/// <summary>
/// What the interface shows for an input.
/// </summary>
public class UIInputBinding
{
    /// <summary>
    /// The controller control that an action is bound to.
    /// </summary>
    public class Binding
    {
        public InputControlType InputControlType;
    }
}
