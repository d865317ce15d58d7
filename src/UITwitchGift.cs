/*
 * Shows the live Twitch gift vote: one option row per choice, its vote share, and the gift
 * counter. While enabled, it listens for gift votes starting and stopping on the TwitchManager,
 * and for counter changes on its gift handler. Each started vote rebuilds the option rows and
 * follows that vote's tallies until it stops or the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITwitchGift : MonoBehaviour
{
    [SerializeField] private Transition m_transition;
    [SerializeField] private UILabel m_info;
    [SerializeField] private UITable m_table;
    [SerializeField] private UILabel m_counter;
    [SerializeField] private UITwitchGiftOption m_optionPrefab;

    private List<UITwitchGiftOption> m_options = new List<UITwitchGiftOption>();

    private void OnEnable()
    {
        m_transition.SetMenuShow();

        TwitchManager manager = TwitchManager.Instance;
        // The Unity object check lets the panel be enabled while no TwitchManager exists. In that
        // case it only plays its transition.
        if (manager)
        {
            UIUtils.SetLabelText(m_info, manager.GiftVoteInfo, manager.StringLibrary);

            manager.OnGiftVoteStarted += OnGiftVoteStarted;
            manager.OnGiftVoteStopped += OnGiftVoteStopped;

            TwitchGiftHandler handler = manager.GiftHandler;
            handler.OnGiftCounterChanged += OnGiftCounterChanged;
        }
    }

    private void OnDisable()
    {
        m_transition.SetMenuHide();

        TwitchManager manager = TwitchManager.Instance;
        if (manager)
        {
            manager.OnGiftVoteStarted -= OnGiftVoteStarted;
            manager.OnGiftVoteStopped -= OnGiftVoteStopped;

            TwitchGiftHandler handler = manager.GiftHandler;
            if (handler)
                handler.OnGiftCounterChanged -= OnGiftCounterChanged;

            // Passes the current gift vote so that vote's handler is removed along with the
            // others.
            Hide(manager.GiftVote);
        }
        else
            Hide(null);
    }

    private void OnGiftVoteStarted(TwitchManager.Vote a_vote)
    {
        Show(a_vote);
    }

    private void OnGiftVoteStopped(TwitchManager.Vote a_vote)
    {
        Hide(a_vote);
    }

    private void OnGiftCounterChanged()
    {
        TwitchGiftHandler handler = TwitchManager.Instance.GiftHandler;
        // Shows progress as counter over interval, for example "3 / 10".
        m_counter.text = handler.GiftCounter + " / " + handler.GiftInterval;
    }

    /// <summary>
    /// Rows are matched to options by index, which holds because Show creates one row per option in
    /// the same order.
    /// </summary>
    private void OnGiftVotesChanged(TwitchManager.Vote a_vote)
    {
        int totalCount = a_vote.TotalCount;

        TwitchManager.VoteOption[] options = a_vote.Options;
        for (int i = 0; i < options.Length; ++i)
        {
            TwitchManager.VoteOption option = options[i];

            UITwitchGiftOption guiElement = m_options[i];
            guiElement.Set(option.Count, totalCount);
        }
    }

    /// <summary>
    /// Clears the rows from any earlier vote first. Otherwise the rows would build up and the
    /// indices used in OnGiftVotesChanged would shift.
    /// </summary>
    private void Show(TwitchManager.Vote a_vote)
    {
        ClearOptions();
        a_vote.OnVotesChanged += OnGiftVotesChanged;

        TwitchManager.VoteOption[] options = a_vote.Options;
        foreach (TwitchManager.VoteOption option in options)
        {
            UITwitchGiftOption guiElement = Instantiate(m_optionPrefab, m_table.transform);
            guiElement.VoteOption = option;

            m_options.Add(guiElement);
        }
        m_table.Reposition();
        // Also sets repositionNow, so the table lays out again on a later update once the new rows
        // are set up.
        m_table.repositionNow = true;

        m_transition.SetAutoShow();

        // Refreshes the counter at once, rather than waiting for the next counter change.
        OnGiftCounterChanged();
    }

    /// <summary>
    /// The vote may be null when there is no manager. The panel is still told to hide.
    /// </summary>
    private void Hide(TwitchManager.Vote a_vote)
    {
        if (a_vote != null)
            a_vote.OnVotesChanged -= OnGiftVotesChanged;

        m_transition.SetAutoHide();
    }

    private void ClearOptions()
    {
        for (int i = 0; i < m_options.Count; ++i)
        {
            UITwitchGiftOption option = m_options[i];
            // Rows may already be destroyed by Unity, and the implicit bool check skips those.
            if (option)
                Destroy(option.gameObject);
        }

        m_options.Clear();
    }
}
