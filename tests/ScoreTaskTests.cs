/*
 * Tests the graph action tasks that score the run, scale or set a card's score, apply score
 * multipliers, and set objectives, environments, rule changes, gold tokens and achievement counts.
 * Before each test the constructor gives a fresh host and data folder, a profile in slot 0, no
 * equipped rule changes, a Player, a Challenge, a Blackboard and a trial card crypt worth 10 at
 * difficulty 1. Make builds a task by reflection and fills its named parameters, and Run drives it
 * through ExecuteAction against the shared blackboard, recording how it ended. The asserts read
 * the run's scores, the card, the challenge and the profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentera.EnvironmentalStates;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;
using MultiplierType = AddScoreMultiplier.ScoreMultiplierType;

public class ScoreTaskTests
{
    private readonly Blackboard m_blackboard;
    private readonly Challenge m_challenge;
    private readonly TrialCard m_trial;
    /// <summary>
    /// Counts every end callback from every Run in the test, including ends that come after Run
    /// returns, so a test can check that a task ended exactly once.
    /// </summary>
    private int m_ends;

    public ScoreTaskTests()
    {
        Host.Reset();
        Scene.FreshDataPath();
        Scene.AddProfile();
        PlayerRuleChanges.UnequipAll();
        new GameObject("Player").AddComponent<Player>();
        m_challenge = new GameObject("Challenge").AddComponent<Challenge>();
        m_blackboard = new GameObject("Graph").AddComponent<Blackboard>();
        m_trial = new GameObject("Crypt").AddComponent<TrialCard>();
        Host.Set(m_trial, "m_id", "crypt");
        Host.Set(m_trial, "m_scoreValue", 10);
        m_trial.Trial.Difficulty = 1;
    }

    /// <summary>
    /// Runs the task as the graph does; true once it has ended, each end counted.
    /// </summary>
    private bool? Run(ActionTask a_task, object a_agent = null)
    {
        // Stays null if the task has not ended by the time ExecuteAction returns; a task that ends
        // at once sets it from inside the callback.
        bool? result = null;
        a_task.ExecuteAction(a_agent == null ? null : Agent.Make(a_agent), m_blackboard, null, a_success =>
        {
            result = a_success;
            ++m_ends;
        });
        return result;
    }

    /// <summary>
    /// A task of a_type with each of its parameters that the tests name set.
    /// </summary>
    private static ActionTask Make(Type a_type, float a_multiplier = 1f)
    {
        // Activator needs a parameterless constructor. For each name the type has as a public
        // field, the field gets a new instance of its own type built from the value, so that type
        // needs a one-argument constructor taking it. Names the type lacks are skipped, which lets
        // one table serve every task type.
        ActionTask task = (ActionTask)Activator.CreateInstance(a_type);
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { "m_scoreCategory", ScoreCategoryEnum.Trials }, { "m_quantity", 10 }, { "m_newScore", 25 }, { "m_multiplier", a_multiplier }
        };
        foreach (KeyValuePair<string, object> value in values)
        {
            System.Reflection.FieldInfo field = a_type.GetField(value.Key);
            if (field != null)
            {
                field.SetValue(task, Activator.CreateInstance(field.FieldType, value.Value));
            }
        }
        return task;
    }

    private static string Scores()
    {
        // Each entry is written as Category:Id:Value and the entries are joined by commas, for
        // example Trials:crypt:10; the result is an empty string when nothing was scored.
        return string.Join(",", Player.Instance.RunScore.Scores.Select(a_entry => (ScoreCategoryEnum)a_entry.Category + ":" + a_entry.Id + ":" + a_entry.Value));
    }

    /// <summary>
    /// ScoreTask scores under the card's id and ScoreAnythingTask under the id generic.
    /// SetScoreTask and ScaleTrialCardScoreTask leave the run unscored and change the card from 10,
    /// to m_newScore's 25 or to 14 at difficulty 1 with the task's own scale. Each ends once,
    /// during ExecuteAction.
    /// </summary>
    [Theory]
    [InlineData(typeof(ScoreTask), "Trials:crypt:10", 10)]
    [InlineData(typeof(ScoreAnythingTask), "Trials:generic:10", 10)]
    [InlineData(typeof(SetScoreTask), "", 25)]
    [InlineData(typeof(ScaleTrialCardScoreTask), "", 14)]
    public void EachScoreTaskScoresTheRunOrSetsTheCardsScoreAndEndsOnce(Type a_task, string a_scores, int a_cardScore)
    {
        Assert.True(Run(Make(a_task), new CardLink(m_trial)));

        Assert.Equal(1, m_ends);
        Assert.Equal(a_scores, Scores());
        Assert.Equal(a_cardScore, m_trial.ScoreValue);
    }

    [Theory]
    [InlineData(MultiplierType.Global, ScoreCategoryEnum.Adventures, 20)]
    [InlineData(MultiplierType.Trials, ScoreCategoryEnum.Trials, 10)]
    [InlineData(MultiplierType.Equipment, ScoreCategoryEnum.Equipment, 10)]
    [InlineData(MultiplierType.Blessings, ScoreCategoryEnum.Blessings, 10)]
    [InlineData(MultiplierType.Curses, ScoreCategoryEnum.Curses, 10)]
    [InlineData(MultiplierType.Adventures, ScoreCategoryEnum.Adventures, 10)]
    public void AScoreMultiplierScalesItsCategorysScoresUntilItIsReverted(MultiplierType a_type, ScoreCategoryEnum a_category, int a_generic)
    {
        // Make sets m_multiplier to 1, and the task is run with no agent.
        AddScoreMultiplier apply = (AddScoreMultiplier)Make(typeof(AddScoreMultiplier), 1f);
        apply.m_multiplierType = a_type;
        ScoreAnythingTask score = (ScoreAnythingTask)Make(typeof(ScoreAnythingTask));
        score.m_scoreCategory.value = a_category;
        ScoreAnythingTask generic = (ScoreAnythingTask)Make(typeof(ScoreAnythingTask));
        generic.m_scoreCategory.value = ScoreCategoryEnum.Generic;

        Assert.True(Run(apply));
        Run(score);
        Run(generic);
        // The same task switched to Revert undoes what it applied.
        apply.m_mode = AddScoreMultiplier.Mode.Revert;
        Run(apply);
        Run(score);

        // With the multiplier on, a quantity of 10 in the category scores 20, and a generic 10 is
        // scaled only by the Global type. After Revert the same score gives 10 and the challenge
        // reports 1 for the category.
        Assert.Equal(new[] { 20, a_generic, 10 }, Player.Instance.RunScore.Scores.Select(a_entry => a_entry.Value));
        Assert.Equal(1f, m_challenge.GetScoreMultiplier(a_category));
    }

    [Fact]
    public void ATrialCardsScoreIsScaledFromItsOwnScoreAndMultipliedWhenScoredAsATrial()
    {
        Card plain = new GameObject("Plain").AddComponent<Card>();
        Host.Set(plain, "m_scoreValue", 10);
        ScaleTrialCardScoreTask scale = new ScaleTrialCardScoreTask();
        scale.m_difficultyScale.value = 0.25f;
        m_trial.Trial.Difficulty = 0;
        m_challenge.ScoreMultiplierTrials = 1.5f;

        // Difficulty 0 with scale 0.25 turns 10 into 12. The second run still gives 12, so scaling
        // starts from the card's own score and does not compound. The plain card is not a trial
        // card and stays at 10, and scoring the trial multiplies 12 by the trial multiplier 1.5 to
        // give 18.
        Run(scale, new CardLink(m_trial));
        Run(scale, new CardLink(m_trial));
        Run(scale, new CardLink(plain));
        Run(Make(typeof(ScoreTask)), new CardLink(m_trial));

        Assert.Equal(12, m_trial.ScoreValue);
        Assert.Equal(10, plain.ScoreValue);
        Assert.Equal("Trials:crypt:18", Scores());
    }

    [Fact]
    public void SetScoreTaskKeepsTheCardsPreviousScoreOnTheBlackboardAndZeroWithoutACard()
    {
        SetScoreTask task = (SetScoreTask)Make(typeof(SetScoreTask));
        task.m_previousScore.useBlackboard = true;
        task.m_previousScore.name = "previous";

        // Each run stores the score the card had before it ran: first the original 10, then the 25
        // set by the first run. A link with no card stores 0 and still ends in success.
        Run(task, new CardLink(m_trial));
        Assert.Equal(10, m_blackboard.GetValue("previous"));
        Run(task, new CardLink(m_trial));
        Assert.Equal(25, m_blackboard.GetValue("previous"));
        Assert.True(Run(task, new CardLink(null)));
        Assert.Equal(0, m_blackboard.GetValue("previous"));
    }

    [Fact]
    public void ScoreDisplayDataShowsEachListedCategoryAndTheTotalForTheRest()
    {
        ScoreDisplayData data = ScriptableObject.CreateInstance<ScoreDisplayData>();
        data.TotalScore = new ScoreDisplayData.DisplayData { IconSprite = "total" };
        data.ScoreItemData = new[] { new ScoreDisplayData.ScoreDisplayItemData { Type = ScoreCategoryEnum.Trials, Display = new ScoreDisplayData.DisplayData { IconSprite = "trials" } } };

        // A category listed in ScoreItemData gets its own display; any other category, here
        // Curses, falls back to TotalScore.
        Assert.Equal("trials", data.GetDisplay(ScoreCategoryEnum.Trials).IconSprite);
        Assert.Equal("total", data.GetDisplay(ScoreCategoryEnum.Curses).IconSprite);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SetGoldTokenTaskRecordsTheGoldTokenAndPlaysItsLossBeforeEnding(bool a_win)
    {
        new GameObject("Tokens").AddComponent<TokenManager>();
        ChallengeCard card = new GameObject("Siege").AddComponent<ChallengeCard>();
        Host.Set(card, "m_tokenOwner", new TokenOwner { TokenInstance = ScriptableObject.CreateInstance<Token>() });
        m_challenge.Card = card;
        // WinGoldToken starts opposite to a_win, so the assert shows that the task wrote it.
        m_challenge.WinGoldToken = !a_win;

        bool? ended = Run(new SetGoldTokenTask { m_winToken = a_win });

        Assert.Equal(a_win, m_challenge.WinGoldToken);
        // A win ends during Run, while a loss does not end at once. After 40 frames the count
        // shows the task ended exactly once in both cases.
        Assert.Equal(a_win, ended == true);
        Host.Run(40);
        Assert.Equal(1, m_ends);
    }

    [Theory]
    [InlineData(1, "Active,Complete")]
    [InlineData(2, "Active,Active")]
    public void TheObjectiveTasksSetTheStateOfTheObjectiveAtTheIndexAndNoneOutsideIt(int a_index, string a_states)
    {
        // Index 1 picks the second objective, which Complete then marks. Index 2 is past the end,
        // so both objectives keep the Active state they start in.
        List<ObjectiveChannel.Objective> objectives = new List<ObjectiveChannel.Objective> { new ObjectiveChannel.Objective(), new ObjectiveChannel.Objective() };
        ObjectiveChannel channel = ScriptableObject.CreateInstance<ObjectiveChannel>();
        Host.Set(channel, "m_objectives", objectives);
        SetObjectiveIndexTask index = new SetObjectiveIndexTask { m_channel = channel, m_targetIndex = a_index };
        SetObjectiveStateTask state = new SetObjectiveStateTask { m_channel = channel, m_state = ObjectiveChannel.Objective.StateType.Complete };

        Assert.True(Run(index));
        Assert.True(Run(state));

        Assert.Equal(a_states, string.Join(",", objectives.Select(a_objective => a_objective.State)));
    }

    [Fact]
    public void SetChallengeEnvironmentStateTypeTaskSetsTheChallengesEnvironment()
    {
        Assert.True(Run(new SetChallengeEnvironmentStateTypeTask { m_environmentStateType = EnvironmentStateType.Storm }));

        Assert.Equal(EnvironmentStateType.Storm, m_challenge.EnvironmentStateType);
    }

    [Fact]
    public void SetCaravanEnvironmentTaskQueuesTheStateThatTheCaravanShowsAndTheProfileKeeps()
    {
        CaravanEnvironmentStateManager caravan = new GameObject("Caravan").AddComponent<CaravanEnvironmentStateManager>();

        Assert.True(Run(new SetCaravanEnvironmentTask { m_caravanEnvironment = EnvironmentStateCaravanType.Storm }));
        // The task only queues the state: the caravan shows Default until Show applies it, and the
        // profile then holds the state as an int.
        Assert.Equal(EnvironmentStateCaravanType.Default, caravan.State);
        caravan.Show();

        Assert.Equal(EnvironmentStateCaravanType.Storm, caravan.State);
        Assert.Equal((int)EnvironmentStateCaravanType.Storm, ProfileManager.Instance.Profile.CaravanEnvironmentState);
        // Puts the static pending state back to Default before the next test.
        CaravanEnvironmentStateManager.SetPendingState(EnvironmentStateCaravanType.Default);
    }

    private static RuleChange Rule(string a_name)
    {
        RuleChange rule = ScriptableObject.CreateInstance<RuleChange>();
        rule.name = a_name;
        return rule;
    }

    private static string Equipped()
    {
        return string.Join(",", PlayerRuleChanges.Equipped.Select(a_rule => a_rule.name));
    }

    [Fact]
    public void ApplyNextFactionRuleChangesTaskEquipsTheNextRuleChangeOfEachChosenFaction()
    {
        // Empire has Haste then Siege and Companion has only Loyal; m_faction combines both flags.
        Scene.Build("Factions", a_object => Host.Set(a_object.AddComponent<FactionRuleChanges>(), "m_factions", new List<FactionRuleChanges.FactionData>
        {
            new FactionRuleChanges.FactionData { Faction = CreatureType.Empire, RuleChanges = { Rule("Haste"), Rule("Siege") } },
            new FactionRuleChanges.FactionData { Faction = CreatureType.Companion, RuleChanges = { Rule("Loyal") } }
        }));
        ApplyNextFactionRuleChangesTask task = new ApplyNextFactionRuleChangesTask { m_faction = CreatureType.Empire | CreatureType.Companion };

        Assert.True(Run(task));
        // The first run equips the first rule change of each chosen faction.
        Assert.Equal("Haste,Loyal", Equipped());
        Run(task);
        Run(task);
        // The two further runs add only Siege between them, with no duplicates once the lists are
        // used up.
        Assert.Equal("Haste,Loyal,Siege", Equipped());
    }

    [Fact]
    public void AddRuleChangeTaskEquipsItsRuleChangeOnceAndIgnoresAnEmptyLink()
    {
        AddRuleChangeTask task = new AddRuleChangeTask();

        Run(task, new RuleChangeLink(Rule("Haste")));
        // Linking the instance that is already equipped adds nothing but still succeeds, and so
        // does a link with no rule change.
        Assert.True(Run(task, new RuleChangeLink(PlayerRuleChanges.Equipped.First())));
        Assert.True(Run(task, new RuleChangeLink(null)));

        Assert.Equal("Haste", Equipped());
    }

    [Fact]
    public void AddAchievementCountTaskCountsTowardTheAchievementInTheProfileUntilAchievementsAreDisabled()
    {
        AchievementManager achievements = new GameObject("Achievements").AddComponent<AchievementManager>();
        AddAchievementCountTask task = new AddAchievementCountTask { m_id = "slayer", m_value = 2 };

        Assert.True(Run(task));
        Run(task);
        achievements.DisableAchievements();
        Run(task);

        // Two counted runs of 2 give 4; the run after DisableAchievements adds nothing.
        Assert.Equal(4, ProfileManager.Instance.Profile.AchievementCounts["slayer"]);
    }
}
