/*
 * Tests NodeCanvas action tasks that change player and companion stats, announce changes inside an
 * encounter tree, roll a d100, describe fortune cards and reshape pending stat modifications. The
 * constructor resets Host, seeds Random with 0, zeroes the D100 cheat, and builds a Player with a
 * companion card and a Blackboard. Make builds any task type by reflection from one set of
 * operands, and Run executes it against the blackboard, returning the success flag it reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NodeCanvas.Framework;
using ParadoxNotion;
using UnityEngine;
using Xunit;
using IntOperation = ModifyNumberAgentTask<StatModification<int>>.Operation;
using IntRounding = ModifyNumberAgentTask<StatModification<int>>.Rounding;
using FloatOperation = ModifyNumberAgentTask<StatModification<float>>.Operation;
using FloatRounding = ModifyNumberAgentTask<StatModification<float>>.Rounding;

public class TaskTests
{
    private readonly Player m_player;
    private readonly CompanionCard m_companion;
    private readonly Blackboard m_blackboard;

    public TaskTests()
    {
        Host.Reset();
        UnityEngine.Random.InitState(0);
        DebugMenu_Cheats.D100 = 0;
        m_player = new GameObject("Player").AddComponent<Player>();
        m_companion = new GameObject("Companion").AddComponent<CompanionCard>();
        Host.Set(m_player, "m_companionCard", m_companion);
        m_blackboard = new GameObject("Graph").AddComponent<Blackboard>();
    }

    /// <summary>
    /// A template task of a_type set to A a_operation (a_b a_secondOperation a_c).
    /// </summary>
    private static ActionTask Make(Type a_type, OperationMethod a_operation, float a_b, OperationMethod a_secondOperation = OperationMethod.Add, float a_c = 0.0f, string a_modifiable = "Base")
    {
        // Operation and SecondOperation are written through Host.Set. valueB and valueC are
        // generic wrappers whose single type argument is the value type, so a_b and a_c are
        // converted (4f becomes int 4 for int tasks) and wrapped through the wrapper's
        // one-argument constructor. Modifiable is parsed from a name such as "Offset".
        ActionTask task = (ActionTask)Activator.CreateInstance(a_type);
        Host.Set(task, "Operation", a_operation);
        Host.Set(task, "SecondOperation", a_secondOperation);
        foreach (FieldInfo field in a_type.GetFields())
        {
            if (field.Name == "valueB" || field.Name == "valueC")
            {
                object value = Convert.ChangeType(field.Name == "valueB" ? a_b : a_c, field.FieldType.GetGenericArguments()[0]);
                field.SetValue(task, Activator.CreateInstance(field.FieldType, value));
            }
            else if (field.Name == "Modifiable")
            {
                field.SetValue(task, Enum.Parse(field.FieldType, a_modifiable));
            }
        }
        return task;
    }

    private bool? Run(ActionTask a_task, Agent a_agent = null, ITaskSystem a_owner = null)
    {
        // Stays null if the task doesn't report during ExecuteAction; the asserts of true rely on
        // tasks finishing at once.
        bool? result = null;
        // An EncounterTree as owner collects announcements into tree.Announcements; with a null
        // owner none are checked.
        a_task.SetOwnerSystem(a_owner);
        a_task.ExecuteAction(a_agent, m_blackboard, null, a_success => result = a_success);
        return result;
    }

    [Theory]
    [InlineData(typeof(SetGoldTask), "Gold")]
    [InlineData(typeof(SetFoodTask), "Food")]
    [InlineData(typeof(SetFameTask), "Fame")]
    [InlineData(typeof(SetHealthIntTask), "Health")]
    public void EachIntPlayerStatTaskSetsItsStatToAOpBOp2C(Type a_task, string a_stat)
    {
        // The stat is looked up by property name, so one theory covers every int task.
        IStat<int> stat = (IStat<int>)typeof(Player).GetProperty(a_stat).GetValue(m_player);
        stat.Set(10, null, null);
        // The result is A op (B op2 C), with C read from the blackboard: 10 - (4 - 1) = 7,
        // announced as "-3".
        ActionTask task = Make(a_task, OperationMethod.Subtract, 4, OperationMethod.Subtract);
        BBParameter valueC = (BBParameter)a_task.GetField("valueC").GetValue(task);
        valueC.useBlackboard = true;
        valueC.name = "cost";
        m_blackboard.SetValue("cost", 1);
        EncounterTree tree = new EncounterTree();

        Assert.True(Run(task, null, tree));

        Assert.Equal(7, stat.Get());
        // The four int stats sum to 7, so the task changed only its own stat.
        Assert.Equal(7, m_player.Gold.Get() + m_player.Food.Get() + m_player.Fame.Get() + (int)m_player.Health.Get());
        Assert.Equal("-3 " + a_stat, Assert.Single(tree.Announcements.Page).ToString());
    }

    [Theory]
    [InlineData(typeof(SetGoldFloatTask), "Gold", 8.0f)]
    [InlineData(typeof(SetFoodFloatTask), "Food", 8.0f)]
    [InlineData(typeof(SetHealthTask), "Health", 8.75f)]
    public void EachFloatPlayerStatTaskSetsItsStatToAOpBOp2C(Type a_task, string a_stat, float a_expected)
    {
        IStat<float> stat = (IStat<float>)typeof(Player).GetProperty(a_stat).GetValue(m_player);
        stat.Set(10.0f, null, null);
        // 10 - (2 - 0.75) = 8.75 for health. Gold and Food end at 8, yet every announcement reads
        // "-1.25".
        SetStatFloatTask task = (SetStatFloatTask)Make(a_task, OperationMethod.Subtract, 2.0f, OperationMethod.Subtract, 0.75f);
        task.m_announce.value = true;
        // The sprite is bound to the blackboard but no value is set, and the icon is expected to
        // be "icon_" plus the lowercase stat name.
        task.m_announceIconData.SpriteName.useBlackboard = true;
        EncounterTree tree = new EncounterTree();

        Assert.True(Run(task, null, tree));

        Assert.Equal(a_expected, stat.Get());
        Announcement announcement = Assert.Single(tree.Announcements.Page);
        Assert.Equal("-1.25 " + a_stat, announcement.ToString());
        Assert.Equal("icon_" + a_stat.ToLowerInvariant(), announcement.Icon.SpriteName.value);
    }

    [Theory]
    [InlineData(typeof(SetMaxHealthTask), "Base", OperationMethod.Subtract, 19.0f)]
    [InlineData(typeof(SetMaxHealthTask), "Offset", OperationMethod.Subtract, 16.0f)]
    [InlineData(typeof(SetMaxHealthTask), "Multiplier", OperationMethod.Multiply, 66.0f)]
    [InlineData(typeof(SetMaxHealthIntTask), "Base", OperationMethod.Subtract, 19.0f)]
    [InlineData(typeof(SetMaxHealthIntTask), "Offset", OperationMethod.Subtract, 16.0f)]
    [InlineData(typeof(SetMaxHealthIntTask), "Multiplier", OperationMethod.Multiply, 66.0f)]
    [InlineData(typeof(SetDefenceTask), "Offset", OperationMethod.Subtract, 16.0f)]
    [InlineData(typeof(SetDefenceIntTask), "Multiplier", OperationMethod.Multiply, 66.0f)]
    public void EachModifiableStatTaskChangesTheChosenPartOfItsStat(Type a_task, string a_modifiable, OperationMethod a_operation, float a_expected)
    {
        // From base 10, offset 1 and multiplier 2, the value is 22. "Base" is expected to give 22
        // - 3 = 19, "Offset" (10 + (1 - 3)) * 2 = 16, and "Multiplier" (10 + 1) * (2 * 3) = 66.
        ActionTask task = Make(a_task, a_operation, 3, OperationMethod.Add, 0, a_modifiable);
        ModifiableFloatStat stat = m_player.MaxHealth;
        // Defence tasks are aimed at Ranged defence, and the check on Melee staying 0 shows that
        // only the chosen defence changes.
        if (a_task.Name.StartsWith("SetDefence"))
        {
            Host.Set(task, "m_defenceType", new BBParameter<DefenceType>(DefenceType.Ranged));
            stat = m_player.GetDefenceStat(DefenceType.Ranged);
        }
        stat.Init(10.0f);
        stat.SetOffset(1.0f, null, null);
        stat.SetMultiplier(2.0f, null, null);

        Assert.True(Run(task));

        Assert.Equal(a_expected, (float)stat.Get());
        Assert.Equal(0.0f, (float)m_player.GetDefenceStat(DefenceType.Melee).Get());
    }

    [Theory]
    [InlineData(typeof(SetCompanionHealthTask), 14.0f, 0.0f)]
    [InlineData(typeof(SetCompanionHealthIntTask), 14.0f, 0.0f)]
    [InlineData(typeof(SetCompanionMaxHealthTask), 10.0f, 4.0f)]
    [InlineData(typeof(SetCompanionMaxHealthIntTask), 10.0f, 4.0f)]
    public void EachCompanionStatTaskSetsTheCompanionsStat(Type a_task, float a_health, float a_maxHealth)
    {
        m_companion.Stats.Health.Set(10.0f);

        Assert.True(Run(Make(a_task, OperationMethod.Add, 4)));

        Assert.Equal(a_health, m_companion.Stats.Health.Get());
        Assert.Equal(a_maxHealth, (float)m_companion.Stats.MaxHealth.Get());
        // The companion tasks leave the player's own health and max health at 0.
        Assert.Equal(0.0f, m_player.Health.Get() + m_player.MaxHealth.Get());
    }

    [Fact]
    public void AStatChangeIsAnnouncedOnlyInsideAnEncounterTree()
    {
        EncounterTree tree = new EncounterTree();
        m_player.Gold.Set(10);
        SetGoldTask gold = (SetGoldTask)Make(typeof(SetGoldTask), OperationMethod.Subtract, 3);

        // The first run announces "-3 Gold". The ownerless run takes off another 3 with no
        // announcement. The float task adds 1 without announcing, since its m_announce isn't set,
        // leaving 10 - 3 - 3 + 1 = 5.
        Run(gold, null, tree);
        Run(gold);
        Run(Make(typeof(SetGoldFloatTask), OperationMethod.Add, 1), null, tree);

        Assert.Equal(5, m_player.Gold.Get());
        Announcement announcement = Assert.Single(tree.Announcements.Page);
        Assert.Equal("-3 Gold", announcement.ToString());
        Assert.Equal("icon_gold", announcement.Icon.SpriteName.value);

        SetMaxHealthTask maxHealth = (SetMaxHealthTask)Make(typeof(SetMaxHealthTask), OperationMethod.Add, 4, OperationMethod.Add, 0, "Offset");
        maxHealth.m_announce.value = true;
        // With the icon bound to the blackboard key "icon", that value replaces the default icon.
        maxHealth.m_announceIconData.SpriteName.useBlackboard = true;
        maxHealth.m_announceIconData.SpriteName.name = "icon";
        m_blackboard.SetValue("icon", "icon_heart");
        Run(maxHealth, null, tree);

        announcement = tree.Announcements.Page.ToArray()[1];
        Assert.Equal("+4 Max Health", announcement.ToString());
        Assert.Equal("icon_heart", announcement.Icon.SpriteName.value);
    }

    [Fact]
    public void RollD100WritesARollFrom1To100UnlessTheCheatSetsIt()
    {
        RollD100Task task = new RollD100Task();
        task.m_result = new BBParameter<int> { name = "roll", useBlackboard = true };
        HashSet<int> rolls = new HashSet<int>();
        // With the seed of 0, 2000 rolls cover every value from 1 to 100, and the sorted set
        // equalling that range shows nothing outside it.
        for (int i = 0; i < 2000; ++i)
        {
            Assert.True(Run(task));
            rolls.Add((int)m_blackboard.GetValue("roll"));
        }
        Assert.Equal(Enumerable.Range(1, 100), rolls.OrderBy(a_roll => a_roll));

        DebugMenu_Cheats.D100 = 42;
        Run(task);
        Assert.Equal(42, m_blackboard.GetValue("roll"));
    }

    [Theory]
    [InlineData(typeof(SetGoldTask), OperationMethod.Add, -5, "Lose 5 Gold", FortuneCard.FortuneType.Curse, "Curse of Gold")]
    [InlineData(typeof(SetFoodFloatTask), OperationMethod.Subtract, -2.5f, "Gain 2.5 Food", FortuneCard.FortuneType.Blessing, "Blessing of Food")]
    [InlineData(typeof(SetMaxHealthTask), OperationMethod.Multiply, 2, "Max Health times 2", FortuneCard.FortuneType.Blessing, "Blessing of Max Health")]
    [InlineData(typeof(SetDefenceIntTask), OperationMethod.Set, -1, "Melee Defence becomes -1", FortuneCard.FortuneType.Curse, "Curse of Melee Defence")]
    public void AFortuneTaskGivesItsCardTitleAndDescription(Type a_task, OperationMethod a_operation, float a_b, string a_description, FortuneCard.FortuneType a_type, string a_title)
    {
        // A negative B flips the wording, so adding -5 reads "Lose 5" and subtracting -2.5 reads
        // "Gain 2.5". The title joins the fortune type with the stat's name.
        IFortuneTask task = (IFortuneTask)Make(a_task, a_operation, a_b);
        FortuneStringLibrary fortunes = new FortuneStringLibrary();

        // The description is a format string whose placeholders are filled from the task's
        // parameters.
        string description = string.Format(task.GetDescription().GetValue(fortunes), task.GetDescriptionParams(UIManager.StringLibrary));

        Assert.Equal(a_description, description);
        Assert.Equal(a_title, task.GetTitle(a_type, fortunes).GetValue(fortunes));
    }

    [Theory]
    [InlineData(IntOperation.AddRatio, IntRounding.Floor, 0.5f, 7)]
    [InlineData(IntOperation.SubtractRatio, IntRounding.Ceiling, 0.5f, 3)]
    [InlineData(IntOperation.Multiply, IntRounding.Round, 0.5f, 2)]
    [InlineData(IntOperation.Subtract, IntRounding.None, 7.7f, -2)]
    [InlineData(IntOperation.Min, IntRounding.None, 3.0f, 3)]
    [InlineData(IntOperation.Max, IntRounding.None, 3.0f, 5)]
    [InlineData(IntOperation.Set, IntRounding.None, 9.0f, 9)]
    public void TheIntModificationTaskOperatesOnTheDiffThenRounds(IntOperation a_operation, IntRounding a_rounding, float a_modifier, int a_expected)
    {
        // The diff starts at 5. AddRatio gives 5 + 2.5 = 7.5, floored to 7; SubtractRatio gives
        // 2.5, ceiled to 3; Multiply gives 2.5, rounded to 2; Subtract 7.7 gives -2.7, which
        // becomes -2 with no rounding set.
        IntStatModification mod = new GameObject("Gold").AddComponent<IntStatModification>();
        mod.Init(5, null);
        SetPlayerIntStatModification task = new SetPlayerIntStatModification();
        task.m_operation = a_operation;
        task.m_rounding = a_rounding;
        task.m_modifier = a_modifier;

        Assert.True(Run(task, Agent.Make(mod)));

        Assert.Equal(a_expected, mod.Diff);
    }

    [Fact]
    public void TheModificationTasksClampAfterRoundingWithTheMaximumLast()
    {
        FloatStatModification mod = new GameObject("Health").AddComponent<FloatStatModification>();
        // 2 + 0.9 = 2.9 floors to 2, and the minimum then lifts it to 2.5, so clamping follows
        // rounding.
        mod.Init(2.0f, null);
        SetPlayerFloatStatModification task = new SetPlayerFloatStatModification();
        task.m_operation = FloatOperation.Add;
        task.m_rounding = FloatRounding.Floor;
        task.m_modifier = 0.9f;
        task.m_useMin = true;
        task.m_min = 2.5f;

        Run(task, Agent.Make(mod));
        Assert.Equal(2.5f, mod.Diff);

        task.m_useMax = true;
        task.m_max = 1.5f;
        // With both limits set and the maximum below the minimum, the maximum wins because it is
        // applied last.
        Run(task, Agent.Make(mod));
        Assert.Equal(1.5f, mod.Diff);

        IntStatModification intMod = new GameObject("Gold").AddComponent<IntStatModification>();
        intMod.Init(4, null);
        SetPlayerIntStatModification intTask = new SetPlayerIntStatModification();
        intTask.m_operation = IntOperation.Add;
        intTask.m_modifier = 3.0f;
        intTask.m_useMin = true;
        intTask.m_min = 10;
        intTask.m_useMax = true;
        intTask.m_max = 6;
        Run(intTask, Agent.Make(intMod));
        // 4 + 3 = 7 is raised to the minimum of 10, then capped at 6.
        Assert.Equal(6, intMod.Diff);
        // With no agent at all, the task still reports success.
        Assert.True(Run(intTask));
    }
}
