/*
 * Tests tweened motion for the caravan lantern, for anchor relative values and for
 * TweenController, advancing time with Host.Run and comparing vectors with AssertClose within a
 * tolerance.
 */
using UnityEngine;
using Xunit;
using static VectorAssert;

public class TweenTests
{
    public TweenTests()
    {
        Host.Reset();
    }

    [Fact]
    public void TheLanternEasesToItsPositionAndSnapsWithNoDuration()
    {
        GameObject lantern = new GameObject("lantern");
        // The lantern starts inactive so its positions are set before activation makes it
        // CaravanLantern.Instance.
        lantern.SetActive(false);
        CaravanLantern component = lantern.AddComponent<CaravanLantern>();
        Host.Set(component, "m_defaultPosition", new Vector3(0f, 4f, 0f));
        Host.Set(component, "m_introPosition", new Vector3(2f, 0f, 0f));
        lantern.SetActive(true);

        CaravanLantern.Instance.ToDefault(1f);
        // Thirty frames reach the halfway point of the one-second move, two of the four units up.
        Host.Run(30);
        AssertClose(new Vector3(0f, 2f, 0f), lantern.transform.localPosition);
        Host.Run(30);
        AssertClose(new Vector3(0f, 4f, 0f), lantern.transform.localPosition);

        // A zero duration snaps at once, with no frames run.
        CaravanLantern.Instance.ToIntro(0f);
        AssertClose(new Vector3(2f, 0f, 0f), lantern.transform.localPosition);
    }

    [Fact]
    public void AnAnchorTweenMovesTheRelativeValueToItsEndOrByItsOffset()
    {
        UIRect.AnchorPoint absolute = new UIRect.AnchorPoint { relative = 0.2f };
        UIRect.AnchorPoint offset = new UIRect.AnchorPoint { relative = 0.2f };
        Go.to(absolute, 1f, new GoTweenConfig().addTweenProperty(new AnchorRelativeTween(0.8f)));
        // With true, 0.3 is an offset from the start, so 0.2 heads to 0.5; without it, 0.8 is the
        // end value.
        Go.to(offset, 1f, new GoTweenConfig().addTweenProperty(new AnchorRelativeTween(0.3f, true)));

        Host.Run(30);
        // Halfway, the absolute tween is at 0.5 and the offset one at 0.35.
        Assert.Equal(0.5f, absolute.relative, 4);
        Assert.Equal(0.35f, offset.relative, 4);
        Host.Run(40);
        Assert.Equal(0.8f, absolute.relative, 4);
        Assert.Equal(0.5f, offset.relative, 4);
    }

    [Fact]
    public void ATweenControllerReplaysItsTweenOnEachEnableAndIsDoneWhenItStops()
    {
        GameObject effect = new GameObject("effect");
        effect.SetActive(false);
        TweenPositionEffect tween = effect.AddComponent<TweenPositionEffect>();
        Host.Set(tween, "m_to", new Vector3(0f, 2f, 0f));
        Host.Set(tween, "m_duration", 0.5f);
        TweenController controller = effect.AddComponent<TweenController>();
        Host.Set(controller, "m_tween", tween);

        effect.SetActive(true);
        Assert.False(controller.IsDone);
        // Thirty frames are enough to finish the 0.5-second tween.
        Host.Run(30);
        Assert.True(controller.IsDone);
        AssertClose(new Vector3(0f, 2f, 0f), effect.transform.localPosition);

        effect.SetActive(false);
        // Re-enabling restarts the tween from the origin and clears IsDone.
        effect.SetActive(true);
        AssertClose(Vector3.zero, effect.transform.localPosition);
        Assert.False(controller.IsDone);
    }
}
