using System;
using System.IO;
using InControl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests build as a scene would hold it.
/// </summary>
public static class Scene
{
    private static readonly InputDevice s_device = new InputDevice();

    /// <summary>
    /// An object with the given components, woken only after its fields are set.
    /// </summary>
    public static GameObject Build(string a_name, Action<GameObject> a_setUp, Transform a_parent = null)
    {
        GameObject gameObject = new GameObject(a_name);
        gameObject.SetActive(false);
        gameObject.transform.parent = a_parent;
        a_setUp(gameObject);
        gameObject.SetActive(true);
        return gameObject;
    }

    /// <summary>
    /// A hidden menu whose transition takes a_duration each way.
    /// </summary>
    public static Menu AddMenu(string a_name, float a_duration = 0f, bool a_pausesGame = false, MenuManager.StackPriority a_priority = MenuManager.StackPriority.Primary)
    {
        GameObject gameObject = new GameObject(a_name);
        gameObject.SetActive(false);
        Menu menu = gameObject.AddComponent<Menu>();
        Host.Set(menu, "m_pausesGame", a_pausesGame);
        Host.Set(menu, "m_priority", a_priority);
        Transition transition = gameObject.AddComponent<Transition>();
        Host.Set(transition, "m_showDuration", a_duration);
        Host.Set(transition, "m_hideDuration", a_duration);
        return menu;
    }

    /// <summary>
    /// A label that texts from a string library can be set on.
    /// </summary>
    public static UILabel AddLabel(GameObject a_gameObject)
    {
        a_gameObject.AddComponent<UILocalize>();
        return a_gameObject.AddComponent<UILabel>();
    }

    /// <summary>
    /// The 3D interface's root, with the black fade it needs.
    /// </summary>
    public static UI3D AddUI3D(Action<UI3D> a_setUp = null)
    {
        return Build("UI3D", a_object =>
        {
            UI3D ui = a_object.AddComponent<UI3D>();
            Host.Set(ui, "m_blackFade", Build("Fade", a_fade => Host.Set(a_fade.AddComponent<TransitionCounter>(), "m_transition", a_fade.AddComponent<Transition>()), a_object.transform).GetComponent<TransitionCounter>());
            if (a_setUp != null)
            {
                a_setUp(ui);
            }
        }).GetComponent<UI3D>();
    }

    /// <summary>
    /// The card camera, its start and map viewpoints one camera at the origin.
    /// </summary>
    public static CardCamera AddCardCamera()
    {
        FixedCamera start = Build("Start", a_object => Host.Set(a_object.AddComponent<FixedCamera>(), "m_camera", a_object.AddComponent<Camera>())).GetComponent<FixedCamera>();
        return Build("CardCamera", a_object =>
        {
            Host.Set(a_object.AddComponent<CardCamera>(), "m_startCamera", start);
            Host.Set(a_object.GetComponent<CardCamera>(), "m_mapCamera", start);
        }).GetComponent<CardCamera>();
    }

    /// <summary>
    /// The input device, attached once and fed by Press.
    /// </summary>
    public static InputDevice Device
    {
        get
        {
            if (InControl.InputManager.ActiveDevice != s_device)
            {
                InControl.InputManager.AttachDevice(s_device);
            }
            return s_device;
        }
    }

    /// <summary>
    /// Holds the control for a frame, then lets it go for a frame.
    /// </summary>
    public static void Press(InputControlType a_control)
    {
        Device.GetControl(a_control).UpdateWithState(true);
        Host.Frame();
        Device.GetControl(a_control).UpdateWithState(false);
        Host.Frame();
    }

    /// <summary>
    /// A singleton manager of each type, each on an object named after it.
    /// </summary>
    public static void AddManagers(params System.Type[] a_managers)
    {
        foreach (System.Type manager in a_managers)
        {
            new GameObject(manager.Name).AddComponent(manager);
        }
    }

    /// <summary>
    /// The profile manager, playing slot 0.
    /// </summary>
    public static ProfileManager AddProfile()
    {
        ProfileManager profiles = new GameObject("ProfileManager").AddComponent<ProfileManager>();
        profiles.SetPlayerProfile(0);
        return profiles;
    }

    /// <summary>
    /// Points the saves at a new empty folder.
    /// </summary>
    public static string FreshDataPath()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
        return path;
    }
}

public static class VectorAssert
{
    public static void AssertClose(Vector3 a_expected, Vector3 a_actual)
    {
        Assert.True((a_expected - a_actual).magnitude < 1e-4f, "expected " + a_expected + ", was " + a_actual);
    }
}
