/*
 * Tests for CardCamera's stack of viewpoints and the camera components built around it. The
 * constructor parents the UI camera under a rig. It builds two fixed viewpoints, Start at the
 * origin and Map at x 10, and gives both to a CardCamera. Tests add and remove viewpoints, with or
 * without durations, run frames and check the rig's position. The rig follows the top viewpoint's
 * camera, and the test reads whether a blend is still going.
 */
using InControl;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;
using static VectorAssert;

public class CameraTests
{
    private readonly CardCamera m_cardCamera;
    /// <summary>
    /// The object whose position every blend assertion reads. The UI camera is its child.
    /// </summary>
    private readonly Transform m_rig;
    private readonly FixedCamera m_start;
    private readonly FixedCamera m_map;

    public CameraTests()
    {
        Host.Reset();
        new GameObject("MenuManager").AddComponent<MenuManager>();
        new GameObject("Input").AddComponent<Fentera.InputManager>();
        // Filled by the inner Scene.Build, which parents the UI camera under the rig. The rig's
        // own build then hands it to UI3D.
        UICamera uiCamera = null;
        m_rig = Scene.Build("Rig", a_rig => uiCamera = Scene.Build("UICamera", a_camera =>
        {
            a_camera.AddComponent<Camera>();
            a_camera.AddComponent<UICamera>();
        }, a_rig.transform).GetComponent<UICamera>()).transform;
        Scene.AddUI3D(a_ui => Host.Set(a_ui, "m_uiCamera", uiCamera));
        m_start = AddFixedCamera<FixedCamera>("Start", Vector3.zero);
        m_map = AddFixedCamera<FixedCamera>("Map", new Vector3(10f, 0f, 0f));
        m_cardCamera = Scene.Build("CardCamera", a_object =>
        {
            CardCamera camera = a_object.AddComponent<CardCamera>();
            Host.Set(camera, "m_startCamera", m_start);
            Host.Set(camera, "m_mapCamera", m_map);
        }).GetComponent<CardCamera>();
        // One frame lets the new components start before any test uses the CardCamera.
        Host.Frame();
    }

    /// <summary>
    /// A viewpoint at a_position whose camera sits 4 back from it.
    /// </summary>
    private static T AddFixedCamera<T>(string a_name, Vector3 a_position, System.Action<T> a_setUp = null) where T : FixedCamera
    {
        // a_setUp runs inside the build, before the viewpoint is moved to a_position.
        GameObject viewpoint = Scene.Build(a_name, a_object =>
        {
            T fixedCamera = a_object.AddComponent<T>();
            Host.Set(fixedCamera, "m_camera", new GameObject(a_name + "Camera").AddComponent<Camera>());
            // The camera is made a child of the viewpoint, so moving the viewpoint carries its
            // camera along.
            fixedCamera.Camera.transform.parent = a_object.transform;
            if (a_setUp != null)
            {
                a_setUp(fixedCamera);
            }
        });
        viewpoint.transform.position = a_position;
        return viewpoint.GetComponent<T>();
    }

    [Fact]
    public void AnAddedViewpointIsReachedAfterItsBlendAndRemovingItBlendsBackOrLeavesTheViewWhenItIsTheOnlyOne()
    {
        // The default-duration add starts a blend at once, with Map already the top camera.
        m_cardCamera.Add(m_map);
        Assert.True(m_cardCamera.IsActiveCameraBlending);
        Assert.Same(m_map, m_cardCamera.TopCamera);
        Host.Run(10);
        // Ten frames in, the rig is partway between x 0 and x 10. By 32 frames it has arrived and
        // the blend has ended.
        Assert.InRange(m_rig.position.x, 0.1f, 9.9f);
        Host.Run(22);
        Assert.False(m_cardCamera.IsActiveCameraBlending);
        AssertClose(new Vector3(10f, 0f, -4f), m_rig.position);

        // Removing the top viewpoint blends back to Start over about the same number of frames.
        m_cardCamera.Remove(m_map);
        Host.Run(32);
        AssertClose(new Vector3(0f, 0f, -4f), m_rig.position);
        Assert.Same(m_start, m_cardCamera.TopCamera);
        // After RemoveAll, Map is the only entry. A zero-duration add followed by a remove leaves
        // no top camera at all.
        m_cardCamera.RemoveAll();
        m_cardCamera.Add(m_map, 0f);
        m_cardCamera.Remove(m_map);
        Assert.Null(m_cardCamera.TopCamera);
    }

    [Fact]
    public void TheActiveViewpointAndANoDurationAddSnapANegativeOneTakesTheDefaultAndAnInnerRemoveStays()
    {
        // Start is already the active viewpoint, so adding it does not start a blend.
        m_cardCamera.Add(m_start);
        Assert.False(m_cardCamera.IsActiveCameraBlending);
        // A duration of 0 snaps: one frame is enough to put the rig at Map.
        m_cardCamera.Add(m_map, 0f);
        Host.Frame();
        AssertClose(new Vector3(10f, 0f, -4f), m_rig.position);

        FixedCamera wheel = AddFixedCamera<FixedCamera>("Wheel", new Vector3(0f, 10f, 0f));
        // Passing -1 gives the default duration. The blend is still going at 20 frames and done by
        // 32, as in the previous test.
        m_cardCamera.Add(wheel, -1f);
        Host.Run(20);
        Assert.True(m_cardCamera.IsActiveCameraBlending);
        Host.Run(12);
        Assert.False(m_cardCamera.IsActiveCameraBlending);
        // Map is no longer on top, so removing it leaves Wheel as the top viewpoint and the rig at
        // Wheel.
        m_cardCamera.Remove(m_map);
        Host.Run(40);
        AssertClose(new Vector3(0f, 10f, -4f), m_rig.position);
        Assert.Same(wheel, m_cardCamera.TopCamera);
    }

    [Fact]
    public void TheBlendEasesByTheViewpointsOwnEaseOnlyWhenAsked()
    {
        // This viewpoint's own position ease is linear.
        FixedCamera linear = AddFixedCamera<FixedCamera>("Linear", new Vector3(0f, 10f, 0f), a_camera => Host.Set(a_camera, "m_positionEaseType", GoEaseType.Linear));

        // Without the fourth argument, 16 frames of a one-second blend bring y only to between 1.5
        // and 2 out of 10.
        m_cardCamera.Add(linear, 1f);
        Host.Run(16);
        Assert.InRange(m_rig.position.y, 1.5f, 2f);
        // Zero durations remove the viewpoint at once, so the second blend starts again from y 0.
        m_cardCamera.Remove(linear, 0f, 0f);
        // With the fourth argument true, the viewpoint's linear ease is used, and the same 16
        // frames bring y further, to between 2.5 and 2.8.
        m_cardCamera.Add(linear, 1f, 0f, true);
        Host.Run(16);
        Assert.InRange(m_rig.position.y, 2.5f, 2.8f);
    }

    [Fact]
    public void TheMovementCameraPansWithTheStickWithinItsBoundsAndFreezesWhilePaused()
    {
        // Bounds of ±2 on both axes, with zero offset.
        FixedMovementCamera reveal = AddFixedCamera<FixedMovementCamera>("Reveal", Vector3.zero, a_camera =>
        {
            Host.Set(a_camera, "m_xBounds", new Vector2(-2f, 2f));
            Host.Set(a_camera, "m_yBounds", new Vector2(-2f, 2f));
            Host.Set(a_camera, "m_scrollSpeed", 0.5f);
            Host.Set(a_camera, "m_offset", Vector3.zero);
            Host.Set(a_camera, "m_zoomLevel", 4f);
        });
        reveal.EnableMovement(Vector3.zero);

        // After 120 frames of the stick held right, x sits at the +2 bound and goes no further.
        Scene.Device.GetControl(InputControlType.LeftStickRight).UpdateWithState(true);
        Host.Run(120);
        Assert.InRange(reveal.transform.localPosition.x, 1.9f, 2f);

        // A pause menu is pushed, then the stick is held left for 30 frames. x does not move while
        // the menu is up.
        MenuManager.Instance.Push(Scene.AddMenu("Pause", 0f, true));
        Scene.Device.GetControl(InputControlType.LeftStickRight).UpdateWithState(false);
        Scene.Device.GetControl(InputControlType.LeftStickLeft).UpdateWithState(true);
        Host.Run(30);
        Scene.Device.GetControl(InputControlType.LeftStickLeft).UpdateWithState(false);
        Assert.InRange(reveal.transform.localPosition.x, 1.9f, 2f);
    }

    [Fact]
    public void SceneCameraViewpointsMeasureTheirDistancesAndTheGameForwardsTheNamedOnes()
    {
        // The player stands 5 along z. The missile camera's Distance is expected to be (5, 5).
        Transform player = new GameObject("Player").AddComponent<PlayerController>().transform;
        player.position = new Vector3(0f, 0f, 5f);
        Camera missileCamera = new GameObject("MissileCamera").AddComponent<Camera>();
        DealerMissileCamera missile = Scene.Build("Missile", a_object => Host.Set(a_object.AddComponent<DealerMissileCamera>(), "m_camera", missileCamera)).GetComponent<DealerMissileCamera>();
        // The enter-combat camera sits under a table 3 along z, and its Distance is expected to be
        // (3, 3).
        Transform parent = new GameObject("Table").transform;
        parent.position = new Vector3(0f, 0f, 3f);
        EnterCombatCamera enter = Scene.Build("Enter", a_object =>
        {
            EnterCombatCamera combat = a_object.AddComponent<EnterCombatCamera>();
            Host.Set(combat, "m_camera", a_object.AddComponent<Camera>());
            Host.Set(combat, "m_interpolator", new GameObject("Path").AddComponent<EnterCombatCameraInterpolator>());
        }, parent).GetComponent<EnterCombatCamera>();
        Host.Frame();

        Assert.Equal(new Vector2(5f, 5f), missile.Distance);
        Assert.Equal(new Vector2(3f, 3f), enter.Distance);
        // A new GameCardCameras reports the same Map viewpoint that the CardCamera was given.
        Assert.Same(m_map, new GameObject("Cameras").AddComponent<GameCardCameras>().MapCamera);
    }

    [Fact]
    public void AddFixedCameraEndsOnceItsBlendIsDone()
    {
        bool? result = null;
        AddFixedCameraTask task = new AddFixedCameraTask();
        // The task is given Map as its agent. Its callback has not fired when ExecuteAction
        // returns, and fires with true once the 32-frame blend ends.
        task.ExecuteAction(Agent.Make(m_map), null, null, a_success => result = a_success);

        Assert.Null(result);
        Host.Run(32);
        Assert.True(result);
        Assert.Same(m_map, m_cardCamera.TopCamera);
    }
}
