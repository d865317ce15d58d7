using Fentera.Data;

/// <summary>
/// The scores of runs: their totals, and the history and high scores that the profile keeps for
/// each challenge and companion.
/// </summary>
public static class ScoreUtils
{
    public static int CalculateTotal(ScoreData a_score)
    {
        int total = 0;
        foreach (ScoreData.Entry entry in a_score.Scores)
        {
            total += entry.Value;
        }
        return total;
    }

    /// <summary>
    /// The last run of the challenge with the companion card and companion types, or null when
    /// there was none.
    /// </summary>
    public static ScoreData GetLastScore(ProfileData a_profile, string a_challengeCard, string a_companionCard, int a_companionTypes)
    {
        return a_profile.RunHistory.FindLast(a_run => IsRunOf(a_run, a_challengeCard, a_companionCard, a_companionTypes));
    }

    /// <summary>
    /// How many runs of the challenge with the companion card and companion types were played.
    /// </summary>
    public static int GetHistory(ProfileData a_profile, string a_challengeCard, string a_companionCard, int a_companionTypes)
    {
        return a_profile.RunHistory.FindAll(a_run => IsRunOf(a_run, a_challengeCard, a_companionCard, a_companionTypes)).Count;
    }

    private static bool IsRunOf(ScoreData a_run, string a_challengeCard, string a_companionCard, int a_companionTypes)
    {
        return a_run.ChallengeCard == a_challengeCard && a_run.CompanionCard == a_companionCard && a_run.CompanionType == a_companionTypes;
    }

    /// <summary>
    /// The profile's high score of the run's challenge and companion, or an empty score when it has
    /// none.
    /// </summary>
    public static ScoreData GetHighScore(ProfileData a_profile, ScoreData a_run)
    {
        ScoreData high = a_profile.HighScores.Find(a_score => a_score.ChallengeCard == a_run.ChallengeCard && a_score.CompanionType == a_run.CompanionType);
        return high ?? new ScoreData { ChallengeCard = a_run.ChallengeCard, CompanionType = a_run.CompanionType };
    }

    /// <summary>
    /// The best of a_total and the totals of the profile's runs played without a companion.
    /// </summary>
    public static int CalculateBestCompanionFreeScore(ProfileData a_profile, int a_total)
    {
        int best = a_total;
        foreach (ScoreData run in a_profile.RunHistory)
        {
            if (run.CompanionType == 0 && CalculateTotal(run) > best)
            {
                best = CalculateTotal(run);
            }
        }
        return best;
    }

    public static void SaveRun(ProfileData a_profile, ScoreData a_run)
    {
        a_profile.RunHistory.Add(a_run);
    }

    /// <summary>
    /// Keeps the run as the high score of its challenge and companion if it beats the one kept.
    /// </summary>
    public static void TrySetHighScore(ProfileData a_profile, ScoreData a_run)
    {
        ScoreData high = GetHighScore(a_profile, a_run);
        if (CalculateTotal(a_run) > CalculateTotal(high))
        {
            a_profile.HighScores.Remove(high);
            a_profile.HighScores.Add(a_run);
        }
    }
}
