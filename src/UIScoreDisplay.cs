using System;
using System.Collections;
using Fentera.Data;
using UnityEngine;

/// <summary>
/// The score screen: the run's total and the high score, counted up when animated; its restart and
/// continue buttons close it.
/// </summary>
public class UIScoreDisplay : MonoBehaviour
{
    public enum CloseAction
    {
        Restart,
        Continue
    }

    public event Action<CloseAction, UIScoreDisplay> OnCloseEvent;

    [SerializeField]
    private UILabel m_scoreLabel;
    [SerializeField]
    private UILabel m_highScoreLabel;
    [SerializeField]
    private GameObject m_background;
    [SerializeField]
    private UISelectable m_restart;
    [SerializeField]
    private UISelectable m_continue;
    [SerializeField]
    private float m_animationTime = 1f;

    private int m_total;

    /// <summary>
    /// The companion the next attempt is played with.
    /// </summary>
    public CompanionCard CurrentCompanion
    {
        get { return Player.Instance.CompanionCard; }
    }

    public void SetBackground(bool a_shown)
    {
        m_background.SetActive(a_shown);
    }

    /// <summary>
    /// Shows the run's total, and the high score if a_showHighScore; restart is offered if
    /// a_allowRestart.
    /// </summary>
    public void DisplayScores(ScoreData a_run, ScoreData a_highScore, bool a_showHighScore, bool a_allowRestart)
    {
        m_total = ScoreUtils.CalculateTotal(a_run);
        m_scoreLabel.text = m_total.ToString();
        m_highScoreLabel.text = a_showHighScore ? ScoreUtils.CalculateTotal(a_highScore).ToString() : string.Empty;
        m_restart.IsEnabled = a_allowRestart;
    }

    public void AnimateScoreboard()
    {
        StartCoroutine(CountUp());
    }

    private IEnumerator CountUp()
    {
        for (float time = 0f; time < m_animationTime; time += Time.deltaTime)
        {
            m_scoreLabel.text = Mathf.RoundToInt(m_total * time / m_animationTime).ToString();
            yield return null;
        }
        m_scoreLabel.text = m_total.ToString();
    }

    private void Close(CloseAction a_action)
    {
        if (OnCloseEvent != null)
        {
            OnCloseEvent(a_action, this);
        }
    }

    private void Awake()
    {
        m_restart.SelectAction = a_selectable => Close(CloseAction.Restart);
        m_continue.SelectAction = a_selectable => Close(CloseAction.Continue);
    }
}
