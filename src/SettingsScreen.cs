/// <summary>
/// A page of settings, told as it starts to show or hide.
/// </summary>
public class SettingsScreen : Menu
{
    protected virtual void Awake()
    {
        base.OnTransitionStart += OnTransitionStart;
    }

    public new virtual void OnTransitionStart(Menu a_menu, bool a_showing)
    {
    }
}
