/*
 * Checks visual effect components by building objects, advancing Host frames and reading back the
 * state they leave: texture scrollers, a flipbook cycle, light flicker and fade, lightning
 * strikes, a world-space trail, a blur post effect, a delayed animation, a safe-area overlay and a
 * garbage collection monitor. Objects are put together with Build so their components wake only
 * after the test has set their fields. The expected values take each Host frame as one sixtieth of
 * a second, so Host.Run(60) stands for one second of time.
 */
using System;
using Fentera.Environment;
using Fentera.GC;
using InControl;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so this reset runs before every
    /// test and no frames or objects carry over from one test to the next.
    /// </summary>
    public EffectsTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// An object with the given components, woken only after its fields are set, as a scene does.
    /// </summary>
    private static GameObject Build(string a_name, Action<GameObject> a_setUp)
    {
        GameObject gameObject = new GameObject(a_name);
        // Unity does not wake components on an inactive object, so their Awake and OnEnable run at
        // the SetActive(true) below, after a_setUp has filled in their fields.
        gameObject.SetActive(false);
        a_setUp(gameObject);
        gameObject.SetActive(true);
        return gameObject;
    }

    private static Renderer AddRenderer(GameObject a_gameObject)
    {
        Renderer renderer = a_gameObject.AddComponent<MeshRenderer>();
        // A material with no shader is enough for the offset and property calls made here; it
        // becomes the shared material that renderer.material later copies into a per-renderer
        // instance.
        renderer.sharedMaterial = new Material((Shader)null);
        return renderer;
    }

    [Fact]
    public void UVScrollerMovesItsRenderersOwnMaterialBySpeedTimesTimeWrapped()
    {
        Renderer renderer = null;
        Material shared = null;
        Build("water", a_object =>
        {
            renderer = AddRenderer(a_object);
            // The shared material is kept so the test can show that the scroller writes only to
            // the renderer's own material instance and leaves this one at zero.
            shared = renderer.sharedMaterial;
            Host.Set(a_object.AddComponent<UVScroller>(), "speed", new Vector2(0.5f, -0.25f));
        });

        // 150 frames is 2.5 seconds: x is 0.5 × 2.5 = 1.25, which wraps to 0.25, and y is -0.25 ×
        // 2.5 = -0.625, which lies inside (-1, 1) and so keeps both its sign and its value.
        Host.Run(150);
        Assert.Equal(0.25f, renderer.material.mainTextureOffset.x, 3);
        Assert.Equal(-0.625f, renderer.material.mainTextureOffset.y, 3);
        Assert.Equal(0f, shared.mainTextureOffset.x);
    }

    [Fact]
    public void UVRendererScrollerKeepsEveryNamedTextureInStepWithTheFirst()
    {
        Renderer renderer = null;
        Build("river", a_object =>
        {
            renderer = AddRenderer(a_object);
            UVRendererScroller scroller = a_object.AddComponent<UVRendererScroller>();
            scroller.Speed = new Vector2(0.3f, 0f);
            Host.Set(scroller, "m_propertyNames", new[] { "_MainTex", "_Foam" });
        });
        // The foam offset starts at 0.9. Advanced on its own it would reach 1.2, which wraps to
        // 0.2, so the 0.3 expected below shows that it is made to match _MainTex.
        renderer.material.SetTextureOffset("_Foam", new Vector2(0.9f, 0f));

        // 60 frames at 0.3 per second move _MainTex to 0.3.
        Host.Run(60);
        Assert.Equal(0.3f, renderer.material.GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(0.3f, renderer.material.GetTextureOffset("_Foam").x, 3);
    }

    [Fact]
    public void UVScrollerSimpleCountsFromWhenItWakes()
    {
        // Half a second passes before the scroller exists. Counting from the start of the game
        // would give 0.1 × 1.5 = 0.15 instead of the 0.1 expected after the scroller's own 60
        // frames.
        Host.Run(30);
        Renderer renderer = null;
        Build("cloud", a_object =>
        {
            renderer = AddRenderer(a_object);
            Host.Set(a_object.AddComponent<UVScrollerSimple>(), "speed", new Vector2(0.1f, 0f));
        });

        Host.Run(60);
        Assert.Equal(0.1f, renderer.material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void UVFrameCycleShowsTheNextFrameAfterItsIntervalAndWraps()
    {
        Renderer renderer = null;
        UVFrameCycle cycle = null;
        Build("flipbook", a_object =>
        {
            renderer = AddRenderer(a_object);
            cycle = a_object.AddComponent<UVFrameCycle>();
            // This is a 2 × 2 sheet at 4 frames per second, so each cell is 0.5 × 0.5 of the
            // texture and the cell changes every 0.25 s, which is 15 Host frames.
            Host.Set(cycle, "m_framesW", 2);
            Host.Set(cycle, "m_framesH", 2);
            Host.Set(cycle, "m_framesPerSecond", 4f);
        });
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        // This reads the scale and offset that the cycle writes into the renderer's property
        // block, not into a material. The xy values are the cell size and zw is the offset of the
        // current cell.
        Func<Vector4> shown = () => { renderer.GetPropertyBlock(block); return block.GetVector("_MainTex_ST"); };
        // Before any frame has passed, cell 0 is shown at offset (0, 0).
        Assert.Equal(new Vector4(0.5f, 0.5f, 0f, 0f), shown());

        Host.Run(15);
        // After 15 frames, cell 1 is shown in column 1, which is offset x 0.5.
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.5f, 0f), shown());
        // At 45 frames (0.75 s), cell 3 is shown in column 1, row 1, which is offset (0.5, 0.5).
        Host.Run(30);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.5f, 0.5f), shown());

        cycle.enabled = false;
        Host.Run(60);
        cycle.enabled = true;
        Host.Run(15);
        // After the component is disabled and enabled again, one more interval moves past cell 3,
        // and the index wraps to cell 0 of the four.
        Assert.Equal(new Vector4(0.5f, 0.5f, 0f, 0f), shown());
    }

    [Fact]
    public void UITextureUVScrollerScrollsInRealTimeWhileTheGameIsPaused()
    {
        UITexture texture = null;
        Build("sky", a_object =>
        {
            texture = a_object.AddComponent<UITexture>();
            UITextureUVScroller scroller = a_object.AddComponent<UITextureUVScroller>();
            // Equal minimum and maximum values leave only one possible speed on each axis, so the
            // result can be predicted.
            scroller.minMaxSpeedX = new Vector2(0.3f, 0.3f);
            scroller.minMaxSpeedY = new Vector2(0f, 0f);
        });
        // Game time is stopped, so the scroller has to use unscaled time. 240 frames is 4 real
        // seconds, and 0.3 × 4 = 1.2 wraps to 0.2.
        Time.timeScale = 0f;

        Host.Run(240);
        Assert.Equal(0.2f, texture.uvRect.x, 3);
        Assert.Equal(0f, texture.uvRect.y);
        // Only the offset moves; the rect keeps its full width.
        Assert.Equal(1f, texture.uvRect.width);
    }

    [Fact]
    public void LightFlickerFollowsItsWaveOrSnapsAtTheCutoff()
    {
        Light light = null;
        LightFlicker flicker = null;
        Build("torch", a_object =>
        {
            light = a_object.AddComponent<Light>();
            flicker = a_object.AddComponent<LightFlicker>();
            flicker.MinIntensity = 1f;
            flicker.MaxIntensity = 3f;
            flicker.FlickerSpeed = 2f;
        });

        Host.Run(45);
        // 45 frames is 0.75 s, so at speed 2 the phase of the wave is 1.5. The sine's range of
        // [-1, 1] is mapped to [0, 1] and then onto the intensity range of 1 to 3.
        Assert.Equal(1f + 2f * (Mathf.Sin(1.5f) * 0.5f + 0.5f), light.intensity, 4);

        flicker.Style = LightFlicker.FlickerStyle.Noise;
        flicker.HardCutoff = true;
        // With the Noise style and a hard cutoff, no value between the limits is allowed: every
        // frame must show exactly the minimum or the maximum.
        for (int i = 0; i < 60; ++i)
        {
            Host.Frame();
            Assert.Contains(light.intensity, new[] { 1f, 3f });
        }
    }

    [Fact]
    public void AnItemLightStaysLitThenFadesAndGoes()
    {
        // The light is made without Build, so the transition wakes at once with its default
        // settings and sets the light to 3 straight away.
        Light light = new GameObject("item").AddComponent<Light>();
        light.gameObject.AddComponent<ItemLightTransition>();
        Assert.Equal(3f, light.intensity);

        // The light holds full brightness through 90 frames (1.5 s), is halfway down by frame 136,
        // and has been destroyed by frame 186.
        Host.Run(90);
        Assert.Equal(3f, light.intensity);
        Host.Run(46);
        Assert.Equal(1.5f, light.intensity, 3);
        Host.Run(50);
        // Unity's == operator reports a destroyed object as null even though the C# reference
        // still exists.
        Assert.True(light == null);
    }

    [Fact]
    public void AStrikeBrightensTheEnabledLightsAlongItsCurveAndLetsThemFallBackEvenWhenASecondStrikesDuringIt()
    {
        Light lit = new GameObject("lit").AddComponent<Light>();
        // A strike intensity of 2 on a light whose base is 1 gives 3 at the moment of a strike.
        lit.gameObject.AddComponent<LightningLight>().StrikeLightIntensity = 2f;
        Light off = new GameObject("off").AddComponent<Light>();
        off.gameObject.AddComponent<LightningLight>();
        // This light is inactive when the strike comes and must stay at its base of 1.
        off.gameObject.SetActive(false);
        LightningSource source = new GameObject("bolt").AddComponent<LightningSource>();

        LightningManager.Strike(source);
        Assert.Equal(3f, lit.intensity, 3);
        // Along the strike's curve the light is at 2 after 31 frames and back at its base of 1
        // after 63 frames.
        Host.Run(31);
        Assert.Equal(2f, lit.intensity, 3);
        Host.Run(32);
        Assert.Equal(1f, lit.intensity);
        Assert.Equal(1f, off.intensity);
        // A second strike lands 31 frames into this one, while the light is still raised. The
        // light must still end at 1, and not at the raised value, 63 frames after the last strike.
        LightningManager.Strike(source);
        Host.Run(31);
        LightningManager.Strike(source);
        Host.Run(63);
        Assert.Equal(1f, lit.intensity);
    }

    [Fact]
    public void TheTrailMeshFollowsItsParentsPath()
    {
        Transform parent = new GameObject("blade").transform;
        MeshFilter filter = null;
        Build("trail", a_object =>
        {
            filter = a_object.AddComponent<MeshFilter>();
            a_object.AddComponent<MeshRenderer>();
            TrailWorldSpace trail = a_object.AddComponent<TrailWorldSpace>();
            trail.ParentTransform = parent;
            // pointA and pointB are the two edges of the trail, so every drawn vertex pair sits at
            // y 1 and y -1.
            trail.pointA = new Vector3(0f, 1f, 0f);
            trail.pointB = new Vector3(0f, -1f, 0f);
            trail.fadeTime = 10f;
        });

        // The parent moves 0.1 along x each frame and ends at x 25 after 250 frames.
        for (int i = 1; i <= 250; ++i)
        {
            parent.position = new Vector3(0.1f * i, 0f, 0f);
            Host.Frame();
        }

        Vector3[] vertices = filter.mesh.vertices;
        int[] triangles = filter.mesh.GetTriangles(0);
        float minX = float.MaxValue, maxX = float.MinValue;
        int drawn = 0;
        for (int i = 0; i < triangles.Length; i += 3)
        {
            // A triangle whose first two indices are equal has no area and draws nothing, so these
            // triangles are skipped in the checks.
            if (triangles[i] == triangles[i + 1])
            {
                continue;
            }
            ++drawn;
            for (int k = 0; k < 3; ++k)
            {
                Vector3 vertex = vertices[triangles[i + k]];
                // Vertices alternate between the two edges: even indices belong to pointA at y 1
                // and odd indices to pointB at y -1.
                Assert.Equal(triangles[i + k] % 2 == 0 ? 1f : -1f, vertex.y, 3);
                minX = Math.Min(minX, vertex.x);
                maxX = Math.Max(maxX, vertex.x);
            }
        }
        Assert.True(drawn > 10);
        // The oldest point still drawn is at x 7, which is where the parent stood at frame 70. The
        // newest point lies within the last step before x 25.
        Assert.Equal(7f, minX, 2);
        Assert.True(maxX > 24.8f && maxX <= 25f, "the trail reaches " + maxX);
    }

    [Fact]
    public void BlurRampBlendsAQuarterSizeBlurOverTheCameraImage()
    {
        // Each blit onto this target is recorded as a source texture paired with the material
        // used, which is null when there is none.
        RenderTexture target = new RenderTexture(400, 200, 24);
        Shader blend = new Shader();
        Build("camera", a_object =>
        {
            a_object.AddComponent<Camera>().targetTexture = target;
            BlurRampEffect blur = a_object.AddComponent<BlurRampEffect>();
            blur.blurShader = new Shader();
            blur.blendShader = blend;
            blur.BlendAmount = 0.25f;
        });

        Host.Frame();
        // There are two blits. The first is the full 400-wide camera image with no material. The
        // second draws a 100-wide, quarter-width blur over it through the blend shader, with
        // BlendAmount passed in as _Alpha.
        Assert.Equal(2, target.blits.Count);
        Assert.Null(target.blits[0].Value);
        Assert.Equal(400, target.blits[0].Key.width);
        Assert.Equal(100, target.blits[1].Key.width);
        Assert.Same(blend, target.blits[1].Value.shader);
        Assert.Equal(0.25f, target.blits[1].Value.GetFloat("_Alpha"));
    }

    [Fact]
    public void DelayAnimationPlaysOnceItsTimeIsUp()
    {
        Animation animation = null;
        Build("banner", a_object =>
        {
            animation = a_object.AddComponent<Animation>();
            // A limit of 0.5 s is 30 frames.
            a_object.AddComponent<DelayAnimation>().timerLimit = 0.5f;
        });

        // After exactly 30 frames the animation has not started; it first plays on the 31st frame.
        Host.Run(30);
        Assert.False(animation.isPlaying);
        Host.Frame();
        Assert.True(animation.isPlaying);
    }

    [Fact]
    public void ScreenSafeShowsTheSafeAreaWhileTheStickButtonIsHeld()
    {
        InputDevice device = new InputDevice();
        InputManager.AttachDevice(device);
        new GameObject("safe").AddComponent<ScreenSafe>();

        // While the right stick button is held, the overlay draws its two labels on that frame.
        // Once the button is released, no label is drawn.
        device.RightStickButton.UpdateWithState(true);
        Host.Frame();
        Assert.Equal(new[] { "0.9", "Title Safe Area" }, GUI.labels);
        device.RightStickButton.UpdateWithState(false);
        Host.Frame();
        Assert.Empty(GUI.labels);
    }

    [Fact]
    public void TheGarbageCollectionManagerSeesAManualCollection()
    {
        GarbageCollectionManager manager = new GameObject("gc").AddComponent<GarbageCollectionManager>();
        // Adding the component makes it the static Instance.
        Assert.Same(manager, GarbageCollectionManager.Instance);
        Host.Frame();
        // The 10 MB array becomes garbage once AllocateGarbage returns, so the next frame measures
        // a positive allocation delta.
        AllocateGarbage();
        Host.Frame();
        Assert.True(manager.AllocationDeltaLastFrame > 0);

        // After a requested collection, the next frame records the collection as manual, with more
        // than 5,000,000 bytes freed, and resets the time since the last collection to zero.
        GarbageCollectionManager.InvokeGarbageCollector();
        Host.Frame();
        Assert.True(manager.PreviousCollectionWasManuallyInvoked);
        Assert.True(manager.AmountFreedLastCollection > 5000000);
        Assert.Equal(0f, manager.TimeSinceLastCollectionSeconds);
    }

    private static void AllocateGarbage()
    {
        // KeepAlive uses the array, so it is really allocated, and it becomes unreachable as soon
        // as this method returns.
        GC.KeepAlive(new byte[10000000]);
    }
}
