/*
 * Tests for two scene behaviours, driven through the simulated Unity host. The first test covers
 * the hourglass, whose static Progress and HasSand values pick which sand object is shown and
 * whether the glass or the ouroboros container is visible once a scored challenge exists. The
 * second test covers the scrolling props, which should keep reusing the same pooled clones frame
 * after frame. Each component is added to an inactive GameObject, and its private fields are set
 * by name before the object is switched on, so the component starts with its references already in
 * place.
 */
using System.Linq;
using Fentera.Environment;
using UnityEngine;
using Xunit;

public class EnvironmentTests
{
    public EnvironmentTests()
    {
        // Reset runs before every test so each one starts with a clean simulated host.
        Host.Reset();
    }

    [Fact]
    public void TheHourglassShowsTheSandVariationForItsProgress()
    {
        GameObject hourglass = new GameObject("hourglass");
        GameObject glass = new GameObject("glass");
        GameObject ouroboros = new GameObject("ouroboros");
        GameObject[] sand = Enumerable.Range(0, 5).Select(i => new GameObject("sand" + i)).ToArray();
        // The hourglass stays inactive until its three containers are assigned below, so nothing
        // it does on enable can see them unset.
        hourglass.SetActive(false);
        HourglassController controller = hourglass.AddComponent<HourglassController>();
        Host.Set(controller, "m_hourglassContainer", glass);
        Host.Set(controller, "m_oroborousContainer", ouroboros);
        Host.Set(controller, "m_sandVariations", sand);
        hourglass.SetActive(true);
        try
        {
            // With five variations, 0.6 is expected to light only the third one (index 2), and the
            // glass rather than the ouroboros.
            HourglassController.Progress = 0.6f;
            Assert.Equal(new[] { false, false, true, false, false }, sand.Select(s => s.activeSelf));
            Assert.True(glass.activeSelf);
            Assert.False(ouroboros.activeSelf);
            // Progress beyond 1 is expected to settle on the last variation rather than run off
            // the array.
            HourglassController.Progress = 7f;
            Assert.True(sand[4].activeSelf);
            HourglassController.HasSand = false;
            Assert.DoesNotContain(true, sand.Select(s => s.activeSelf));

            // A Challenge whose m_isScored is true makes the next HasSand change show the
            // ouroboros in place of the glass.
            GameObject challenge = new GameObject("challenge");
            challenge.SetActive(false);
            Host.Set(challenge.AddComponent<Challenge>(), "m_isScored", true);
            challenge.SetActive(true);
            HourglassController.HasSand = true;
            Assert.False(glass.activeSelf);
            Assert.True(ouroboros.activeSelf);
        }
        finally
        {
            // Progress and HasSand are static, so they are put back to 1 and true even when an
            // assertion fails, keeping other tests unaffected.
            HourglassController.Progress = 1f;
            HourglassController.HasSand = true;
        }
    }

    [Fact]
    public void PropsScrollDownTheRoadAndReturnToTheirPoolPastItsEndAndZeroWidthOnesStopAtTheCap()
    {
        GameObject assets = new GameObject("assets");
        assets.SetActive(false);
        GameObject tree = new GameObject("tree");
        // The tree template sits under an inactive parent, which keeps it out of play while its
        // own active flag stays set for the clones to copy.
        tree.transform.parent = assets.transform;
        CaravanScrollingPropList list = new CaravanScrollingPropList();
        list.m_props = new[] { new CaravanScrollingProp { GameObject = tree, Width = 2f, Density = 1f, InitialPoolSize = 30 } };
        list.RoadWidth = 10f;
        list.SpeedVariation = 0f;
        GameObject road = new GameObject("road");
        road.SetActive(false);
        Host.Set(road.AddComponent<CaravanScrollingProps>(), "m_propList", list);
        road.SetActive(true);

        Transform[] props = road.GetComponentsInChildren<Transform>(true).Where(t => t.name == "tree(Clone)").ToArray();
        // Road width 10, prop width 2, density 1 and a pool of 30 are expected to give 32 active
        // clones right away.
        Assert.Equal(32, props.Length);
        Assert.Equal(32, props.Count(t => t.gameObject.activeSelf));

        Host.Run(600);
        Transform[] later = road.GetComponentsInChildren<Transform>(true).Where(t => t.name == "tree(Clone)").ToArray();
        // After 600 frames the clones are exactly the same objects, so props leaving the road are
        // recycled and never re-created.
        Assert.Equal(props, later);
        foreach (Transform prop in later.Where(t => t.gameObject.activeSelf))
        {
            // Each prop sits on one edge of the road, at half its width of 10.
            Assert.Equal(5f, System.Math.Abs(prop.localPosition.x));
            Assert.InRange(prop.localPosition.z, -15f, 17f);
        }
        Assert.InRange(later.Count(t => t.gameObject.activeSelf), 30, 32);

        CaravanScrollingPropList flat = new CaravanScrollingPropList();
        // This prop has no width and no pool size, and 100 clones are expected: the cap that stops
        // the zero-width case from growing without bound.
        flat.m_props = new[] { new CaravanScrollingProp { GameObject = tree, Density = 1f } };
        GameObject flatRoad = new GameObject("flatRoad");
        flatRoad.SetActive(false);
        Host.Set(flatRoad.AddComponent<CaravanScrollingProps>(), "m_propList", flat);
        flatRoad.SetActive(true);
        Assert.Equal(100, flatRoad.GetComponentsInChildren<Transform>(true).Count(t => t.name == "tree(Clone)"));
    }
}
