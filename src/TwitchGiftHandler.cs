using System;
using UnityEngine;

/// <summary>
/// Counts viewers' chat lines towards the next gift. Each time the count reaches the interval, a
/// gift vote starts over the options, which viewers choose by typing an option's command; when its
/// time is up the vote stops and chat's choice is announced.
/// </summary>
public class TwitchGiftHandler : MonoBehaviour
{
    [Serializable]
    public class Option
    {
        public Keyword Keyword;
        public int Amount;
        public string Command;
    }

    public event Action OnGiftCounterChanged;

    [SerializeField]
    private Option[] m_options = new Option[0];
    [SerializeField]
    private int m_giftInterval = 20;
    [SerializeField]
    private float m_voteDuration = 30f;

    private int m_giftCounter;
    private float m_voteTime;

    public int GiftCounter
    {
        get { return m_giftCounter; }
    }

    public int GiftInterval
    {
        get { return m_giftInterval; }
    }

    /// <summary>
    /// A viewer's chat line, which counts while gift votes are on and none is running.
    /// </summary>
    internal void Count()
    {
        TwitchManager manager = TwitchManager.Instance;
        if (manager.GiftVote != null || !manager.CanVoteOnGift)
        {
            return;
        }
        SetCounter(m_giftCounter + 1);
        if (m_giftCounter >= m_giftInterval)
        {
            SetCounter(0);
            m_voteTime = m_voteDuration;
            manager.StartVote(TwitchManager.VoteKind.Gift, Array.ConvertAll(m_options, a_option => new TwitchManager.VoteOption(a_option.Command, a_option, null)));
        }
    }

    private void SetCounter(int a_count)
    {
        m_giftCounter = a_count;
        if (OnGiftCounterChanged != null)
        {
            OnGiftCounterChanged();
        }
    }

    private void Update()
    {
        TwitchManager manager = TwitchManager.Instance;
        TwitchManager.Vote vote = manager.GiftVote;
        if (vote == null || (m_voteTime -= Time.deltaTime) > 0f)
        {
            return;
        }
        manager.StopGiftVote();
        if (vote.Winner != null)
        {
            Option gift = (Option)vote.Winner.Data;
            IStat<float> stat = Array.Find(Player.Instance.GetComponentsInChildren<IStat<float>>(), a_stat => ((Component)a_stat).name == gift.Keyword.ToString());
            stat.Set(stat.Get() + gift.Amount, null, null);
            manager.ShowMessage(string.Format(manager.StringLibrary.GetValue("twitch_gift_chosen"), vote.Winner.Id));
        }
    }
}
