/*
 * Tests the player's stats: direct and queued sets, stats built from a base, an offset and a
 * multiplier, and a panel whose labels track them. The constructor resets Host and builds a fresh
 * Player for each test. Watch routes a stat's four events into m_log as "event diff" strings, so
 * each test can compare the exact order and size of the events with one expected list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StatTests
{
    private readonly Player m_player;
    /// <summary>
    /// Records events in the order they fire; xUnit builds a new instance per test, so no entries
    /// carry over.
    /// </summary>
    private readonly List<string> m_log = new List<string>();

    public StatTests()
    {
        Host.Reset();
        m_player = new GameObject("Player").AddComponent<Player>();
    }

    private void Watch<T>(Stat<T> a_stat)
    {
        // The handlers are never removed, which is harmless because the player is rebuilt for
        // every test.
        a_stat.OnIncreased += (a_mod, a_diff) => Log("increased", a_diff);
        a_stat.OnDecreased += (a_mod, a_diff) => Log("decreased", a_diff);
        a_stat.OnUpdated += (a_mod, a_diff) => Log("updated", a_diff);
        a_stat.OnQueueUpdated += (a_mod, a_diff) => Log("queued", a_diff);
    }

    private void Log(string a_event, object a_diff)
    {
        // ModifiableFloat diffs are cast to float so they print as plain numbers, as in "updated
        // 24"; other diffs are printed through string concatenation.
        ModifiableFloat modifiable = a_diff as ModifiableFloat;
        m_log.Add(a_event + " " + (modifiable == null ? a_diff : (float)modifiable));
    }

    [Fact]
    public void ADirectSetAppliesAtOnceAndTellsAnIncreaseOrADecrease()
    {
        IntStat gold = m_player.Gold;
        Watch(gold);

        // 0 to 5 raises "increased 5", then "updated 5", then the callback, which already reads 5.
        // 5 to 2 logs "decreased -3". Setting 2 again logs only "updated 0", with no increase or
        // decrease.
        gold.Set(5, a_agent => m_log.Add("done " + gold.Get()), null);
        gold.Set(2);
        gold.Set(2);
        Host.Frame();

        Assert.Equal(new[] { "increased 5", "updated 5", "done 5", "decreased -3", "updated -3", "updated 0" }, m_log);
        // After the frame, no IntStatModification is left on the stat's object.
        Assert.Null(gold.GetComponent<IntStatModification>());
    }

    [Fact]
    public void AQueuedSetWaitsForApplyQueueAndMeasuresFromTheUnappliedValue()
    {
        FloatStat health = m_player.Health;
        // In queue mode Set only logs "queued" and runs its callback at once, so "done" follows
        // the first "queued"; the value stays 0 until ApplyQueue.
        health.SetMode(StatMode.Queue);
        Watch(health);

        health.Set(10.0f, a_agent => m_log.Add("done"), null);
        // Both queued diffs are measured from the unapplied 0, so each is 10, and applying them
        // adds 10 twice to reach 20.
        health.Set(10.0f);
        Assert.Equal(0.0f, health.Get());

        health.ApplyQueue(() => m_log.Add("applied " + health.Get()));

        Assert.Equal(new[] { "queued 10", "done", "queued 10", "increased 10", "updated 10", "increased 10", "updated 10", "applied 20" }, m_log);
    }

    [Fact]
    public void AModifiableStatIsItsBasePlusOffsetTimesItsMultiplier()
    {
        ModifiableFloatStat maxHealth = m_player.MaxHealth;
        maxHealth.Init(10.0f);
        Watch(maxHealth);

        // The offset event reports +2. The multiplier event reports its own change of +2 as
        // "increased", while "updated" reports the total's change: (10+2)*3 = 36, which is 24 more
        // than 12.
        maxHealth.SetOffset(2.0f, null, null);
        maxHealth.SetMultiplier(3.0f, null, null);
        Assert.Equal(36.0f, (float)maxHealth.Get());

        // Set takes the total and solves for the base: 48/3 - 2 = 14. Its increase event reports
        // the total's change of 12.
        maxHealth.Set(48.0f, null, null);
        Assert.Equal(14.0f, maxHealth.BaseValue);
        Assert.Equal(48.0f, (float)maxHealth.Get());

        maxHealth.SetMultiplier(0, null, null);
        // With a zero multiplier, this test expects Set to leave a base of -1 and to log
        // "increased 5" and "updated 5".
        maxHealth.Set(5.0f, null, null);
        Assert.Equal(-1.0f, maxHealth.BaseValue);
        Assert.Equal(new[] { "increased 2", "updated 2", "increased 2", "updated 24", "increased 12", "updated 12", "decreased -3", "updated -48", "increased 5", "updated 5" }, m_log);
    }

    [Fact]
    public void TheStatPanelsLabelsFollowThePlayersStatsWhileItIsEnabled()
    {
        // The expected "8/10" shows that 7.2 health is printed rounded up.
        m_player.Health.Init(7.2f);
        m_player.MaxHealth.Init(10.0f);
        m_player.Gold.Init(3);
        GameObject panelObject = new GameObject("Panel");
        // The panel starts inactive so its private label fields can be filled through Host.Set
        // before activation triggers its setup.
        panelObject.SetActive(false);
        StatPanel panel = panelObject.AddComponent<StatPanel>();
        UILabel[] labels = new UILabel[4];
        string[] fields = { "m_healthLabel", "m_goldLabel", "m_foodLabel", "m_fameLabel" };
        for (int i = 0; i < labels.Length; ++i)
        {
            labels[i] = new GameObject(fields[i]).AddComponent<UILabel>();
            Host.Set(panel, fields[i], labels[i]);
        }

        panelObject.SetActive(true);
        Assert.Equal(new[] { "8/10", "3", "0", "0" }, System.Array.ConvertAll(labels, a_label => a_label.text));

        // While enabled, the labels change at once, with no frame needed.
        m_player.MaxHealth.SetOffset(2.0f, null, null);
        m_player.Fame.Set(4);
        Assert.Equal("8/12", labels[0].text);
        Assert.Equal("4", labels[3].text);

        // Once disabled, the panel no longer follows changes, so the food label keeps "0".
        panel.enabled = false;
        m_player.Food.Set(1);
        Assert.Equal("0", labels[2].text);
    }
}
