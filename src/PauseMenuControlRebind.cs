using System;

/// <summary>
/// Which actions the player may rebind with each control method: on a controller the pause action
/// stays on its button.
/// </summary>
public class PauseMenuControlRebind
{
    private static readonly string[] s_controllerFixedActions = { "Pause" };

    public static bool IsAllowedAction(string a_actionName, UserInputControl.ControlMethod a_controlMethod)
    {
        return a_controlMethod != UserInputControl.ControlMethod.Controller || Array.IndexOf(s_controllerFixedActions, a_actionName) < 0;
    }
}
