using System;
using NodeCanvas.Framework;

/// <summary>
/// The player's points of one score category in the run being played.
/// </summary>
public class PlayerPointsStat : IStat<int>
{
    private readonly ScoreCategoryEnum m_category;

    public PlayerPointsStat(ScoreCategoryEnum a_category)
    {
        m_category = a_category;
    }

    public ScoreCategoryEnum Category
    {
        get { return m_category; }
    }

    public bool Active
    {
        get { return Player.Instance != null; }
    }

    /// <summary>
    /// The sum of the run's scores in the category.
    /// </summary>
    public int Get()
    {
        int total = 0;
        foreach (Fentera.Data.ScoreData.Entry entry in Player.Instance.RunScore.Scores)
        {
            if (entry.Category == (int)m_category)
            {
                total += entry.Value;
            }
        }
        return total;
    }

    /// <summary>
    /// Scores the difference to a_value in the category, as it is, then calls back.
    /// </summary>
    public void Set(int a_value, Action<Agent> a_callback, IStatModSource a_source)
    {
        Player.Instance.AddScore(m_category, string.Empty, a_value - Get(), false, a_source, () =>
        {
            if (a_callback != null)
            {
                a_callback(Agent.Make(a_source));
            }
        });
    }
}
