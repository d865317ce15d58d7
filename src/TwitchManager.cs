/*
 * Connects to Twitch chat through a TwitchChatConnection, polls it every frame, and routes each
 * line by its command. The welcome reply marks the chat connected, a notice during login ends the
 * attempt, and viewer messages feed boss-name offers, the running votes and the gift handler.
 * Votes sit in one slot per VoteKind and change only through StartVote and StopVote, which raise
 * the gift and chance events. Feature switches are kept in the profile's key data as 0 or 1 and
 * saved on every change, as are the login settings. A shown message replaces the previous one and
 * hides after a span of unscaled time.
 */
using System;
using System.Collections.Generic;
using Fentera.Data;
using UnityEngine;

/// <summary>
/// The game's side of Twitch chat: it logs in to the streamer's channel with the settings kept in the
/// profile, runs the votes that viewers cast by typing an option's id, shows its messages and hands
/// out the boss names that viewers offer.
/// </summary>
public class TwitchManager : MonoBehaviour
{
    public enum ConnectionState
    {
        Disconnected,
        Connecting,
        Connected
    }

    public enum VoteKind
    {
        Encounter,
        Chance,
        Gift,
        Adventure
    }

    /// <summary>
    /// One choice in a vote. Viewers pick it by typing Id, and Data carries what the caller needs
    /// back when it wins. Card lets a vote be searched by the card it shows, or is null.
    /// </summary>
    public class VoteOption
    {
        public VoteOption(string a_id, object a_data, Card a_card)
        {
            Id = a_id;
            Data = a_data;
            Card = a_card;
        }

        public string Id { get; private set; }
        public object Data { get; private set; }
        public Card Card { get; private set; }
        public int Count { get; internal set; }
    }

    /// <summary>
    /// A running vote: each viewer's latest choice counts once.
    /// </summary>
    public class Vote
    {
        public event Action<Vote> OnVotesChanged;

        private readonly VoteOption[] m_options;
        /// <summary>
        /// Maps each viewer to their current option, so one viewer never counts twice and
        /// TotalCount is the number of distinct viewers who voted.
        /// </summary>
        private readonly Dictionary<string, VoteOption> m_choices = new Dictionary<string, VoteOption>();

        public Vote(VoteOption[] a_options)
        {
            m_options = a_options;
        }

        public VoteOption[] Options
        {
            get { return m_options; }
        }

        public int TotalCount
        {
            get { return m_choices.Count; }
        }

        /// <summary>
        /// The option with the most votes, the first of those tied; null while none is cast.
        /// </summary>
        public VoteOption Winner
        {
            get
            {
                VoteOption winner = null;
                foreach (VoteOption option in m_options)
                {
                    // The strict greater-than keeps the earlier option on a tie: counts 2, 3, 3
                    // make the second option the winner.
                    if (option.Count > 0 && (winner == null || option.Count > winner.Count))
                    {
                        winner = option;
                    }
                }
                return winner;
            }
        }

        public VoteOption Get(Card a_card)
        {
            // Null when no option holds that card.
            return Array.Find(m_options, a_option => a_option.Card == a_card);
        }

        /// <summary>
        /// Counts the viewer's line when it is an option's id; a viewer who chose before moves their
        /// vote.
        /// </summary>
        internal void Cast(string a_viewer, string a_text)
        {
            // The line is trimmed and compared without case, so " A " picks the option whose id is
            // "a".
            VoteOption option = Array.Find(m_options, a_option => string.Equals(a_option.Id, a_text.Trim(), StringComparison.OrdinalIgnoreCase));
            VoteOption previous;
            m_choices.TryGetValue(a_viewer, out previous);
            // Repeating the same choice, or typing text that is no id, changes nothing and raises
            // no event.
            if (option == null || option == previous)
            {
                return;
            }
            if (previous != null)
            {
                // The vote is taken from the old option before it is added to the new one, so
                // within this vote the counts still sum to TotalCount.
                previous.Count--;
            }
            m_choices[a_viewer] = option;
            option.Count++;
            if (OnVotesChanged != null)
            {
                OnVotesChanged(this);
            }
        }
    }

    public class Message
    {
        public Message(string a_text)
        {
            Text = a_text;
        }

        public string Text { get; private set; }
    }

    /// <summary>
    /// Keys of the switches in the profile's key data. Each reads as on by default, except the
    /// master switch.
    /// </summary>
    private const string EnabledKey = "TWITCH_ENABLED";
    private const string EncounterKey = "TWITCH_VOTE_ENCOUNTER";
    private const string ChanceKey = "TWITCH_VOTE_CHANCE";
    private const string GiftKey = "TWITCH_VOTE_GIFT";
    private const string AdventureKey = "TWITCH_VOTE_ADVENTURE";
    private const string BossNamesKey = "TWITCH_BOSS_NAMES";

    private static TwitchManager m_instance;
    public static TwitchManager Instance { get { return m_instance; } }

    /// <summary>
    /// Fixed texts for the manager's own messages, looked up like any library, so a missing key
    /// shows as the key itself. The {0} is filled with the username, the refusal reason or the
    /// winning option's id.
    /// </summary>
    private static readonly StringLibrary m_stringLibrary = new StringLibrary(new Dictionary<string, string>
    {
        { "twitch_gift_info", "Vote for the next gift: type its name in chat" },
        { "twitch_connected", "Connected to {0}'s chat" },
        { "twitch_refused", "Twitch refused the login: {0}" },
        { "twitch_gift_chosen", "Chat chose the gift {0}" },
    });

    public event Action OnConnectionStateChanged;
    public event Action<Vote> OnGiftVoteStarted;
    public event Action<Vote> OnGiftVoteStopped;
    public event Action<Vote> OnChanceVoteStarted;
    public event Action<Vote> OnChanceVoteStopped;
    public event Action<Message> OnShowMessage;
    public event Action<Message> OnHideMessage;

    [SerializeField]
    private UITwitchConfig m_configUIPrefab;
    [SerializeField]
    private TwitchGiftHandler m_giftHandler;
    [SerializeField]
    private StringLink m_giftVoteInfo = new StringLink { Key = "twitch_gift_info" };
    [SerializeField]
    private float m_messageDuration = 5f;
    [SerializeField]
    private string m_bossNameCommand = "!bossname";

    private TwitchChatConnection m_connection;
    private ConnectionState m_connectionState;
    /// <summary>
    /// One slot per VoteKind, indexed by the enum's value; a null slot means no vote of that kind
    /// is running.
    /// </summary>
    private readonly Vote[] m_votes = new Vote[Enum.GetValues(typeof(VoteKind)).Length];
    private readonly List<string> m_bossNames = new List<string>();
    private Message m_message;
    /// <summary>
    /// Seconds left before the shown message hides.
    /// </summary>
    private float m_messageTime;

    public UITwitchConfig ConfigUIPrefab
    {
        get { return m_configUIPrefab; }
    }

    public TwitchGiftHandler GiftHandler
    {
        get { return m_giftHandler; }
    }

    public StringLibrary StringLibrary
    {
        get { return m_stringLibrary; }
    }

    public IStringLibraryReader GiftVoteInfo
    {
        get { return m_giftVoteInfo; }
    }

    public ConnectionState CurrentConnectionState
    {
        get { return m_connectionState; }
    }

    public Vote GiftVote
    {
        get { return m_votes[(int)VoteKind.Gift]; }
    }

    public Vote ChanceVote
    {
        get { return m_votes[(int)VoteKind.Chance]; }
    }

    /// <summary>
    /// Each set writes the profile and starts a save. The value serves both as the login nick and
    /// as the channel joined.
    /// </summary>
    public string Username
    {
        get { return Profile.TwitchUsername; }
        set
        {
            Profile.TwitchUsername = value;
            ProfileManager.Instance.SaveAsync();
        }
    }

    public string OAuth
    {
        get { return Profile.TwitchOAuth; }
        set
        {
            Profile.TwitchOAuth = value;
            ProfileManager.Instance.SaveAsync();
        }
    }

    public bool IsEnabled
    {
        get { return GetFlag(EnabledKey, false); }
        set { SetFlag(EnabledKey, value); }
    }

    public bool CanVoteOnEncounter
    {
        get { return GetFlag(EncounterKey, true); }
        set { SetFlag(EncounterKey, value); }
    }

    public bool CanVoteOnChance
    {
        get { return GetFlag(ChanceKey, true); }
        set { SetFlag(ChanceKey, value); }
    }

    public bool CanVoteOnGift
    {
        get { return GetFlag(GiftKey, true); }
        set { SetFlag(GiftKey, value); }
    }

    public bool CanVoteOnAdventure
    {
        get { return GetFlag(AdventureKey, true); }
        set { SetFlag(AdventureKey, value); }
    }

    public bool CanNameBosses
    {
        get { return GetFlag(BossNamesKey, true); }
        set { SetFlag(BossNamesKey, value); }
    }

    /// <summary>
    /// Every switch and login setting goes through the current profile, so ProfileManager.Instance
    /// must exist before any of them is read.
    /// </summary>
    private static ProfileData Profile
    {
        get { return ProfileManager.Instance.Profile; }
    }

    /// <summary>
    /// Logs in to the chat of the streamer's channel; the state is Connecting until the service
    /// answers.
    /// </summary>
    public void Connect()
    {
        // Closing any old connection first means at most one is held. It also resets the state to
        // Disconnected, so the later change to Connecting is always announced.
        Disconnect();
        m_connection = TwitchChatService.Open();
        m_connection.Send("PASS " + OAuth);
        m_connection.Send("NICK " + Username);
        // The channel is the username with '#' in front, lowercased: "ABC" joins "#abc".
        m_connection.Send("JOIN " + ("#" + Username).ToLowerInvariant());
        SetConnectionState(ConnectionState.Connecting);
    }

    public void Disconnect()
    {
        if (m_connection != null)
        {
            m_connection.Close();
            m_connection = null;
        }
        SetConnectionState(ConnectionState.Disconnected);
    }

    /// <summary>
    /// Starts a vote of that kind over the options, in place of one already running. It is refused,
    /// and null returned, while the chat is not connected or votes of that kind are off.
    /// </summary>
    public Vote StartVote(VoteKind a_kind, VoteOption[] a_options)
    {
        // A refused call leaves any vote of that kind already running in place.
        if (m_connectionState != ConnectionState.Connected || !CanVoteOn(a_kind))
        {
            return null;
        }
        // The replaced vote's stopped event is raised before the new vote's started event.
        StopVote(a_kind);
        Vote vote = new Vote(a_options);
        m_votes[(int)a_kind] = vote;
        // Only gift and chance votes have events; encounter and adventure votes are held and
        // counted without them.
        Action<Vote> started = a_kind == VoteKind.Gift ? OnGiftVoteStarted : a_kind == VoteKind.Chance ? OnChanceVoteStarted : null;
        if (started != null)
        {
            started(vote);
        }
        return vote;
    }

    public void StopEncounterVote()
    {
        StopVote(VoteKind.Encounter);
    }

    public void StopChanceVote()
    {
        StopVote(VoteKind.Chance);
    }

    public void StopGiftVote()
    {
        StopVote(VoteKind.Gift);
    }

    public void StopAdventureVote()
    {
        StopVote(VoteKind.Adventure);
    }

    /// <summary>
    /// Shows the message in place of the one shown, for the message duration.
    /// </summary>
    public void ShowMessage(string a_text)
    {
        // Hiding first raises OnHideMessage for the replaced message, so each show is matched by
        // one hide.
        HideMessage();
        m_message = new Message(a_text);
        m_messageTime = m_messageDuration;
        Debug.Log("Twitch message: " + a_text);
        if (OnShowMessage != null)
        {
            OnShowMessage(m_message);
        }
    }

    /// <summary>
    /// A name that a viewer offered with the boss-name command, drawn at random and then dropped;
    /// null while boss naming is off or no name is offered.
    /// </summary>
    public string ChooseBossName()
    {
        if (!CanNameBosses || m_bossNames.Count == 0)
        {
            return null;
        }
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1.
        // Removing the entry keeps it from being drawn again.
        int index = UnityEngine.Random.Range(0, m_bossNames.Count);
        string name = m_bossNames[index];
        m_bossNames.RemoveAt(index);
        return name;
    }

    private bool CanVoteOn(VoteKind a_kind)
    {
        switch (a_kind)
        {
            case VoteKind.Encounter:
                return CanVoteOnEncounter;
            case VoteKind.Chance:
                return CanVoteOnChance;
            case VoteKind.Gift:
                return CanVoteOnGift;
            default:
                // Adventure, and any value beyond the four kinds, falls to the adventure switch.
                return CanVoteOnAdventure;
        }
    }

    private void StopVote(VoteKind a_kind)
    {
        // Stopping an empty slot does nothing and raises no event.
        Vote vote = m_votes[(int)a_kind];
        if (vote == null)
        {
            return;
        }
        m_votes[(int)a_kind] = null;
        Action<Vote> stopped = a_kind == VoteKind.Gift ? OnGiftVoteStopped : a_kind == VoteKind.Chance ? OnChanceVoteStopped : null;
        if (stopped != null)
        {
            stopped(vote);
        }
    }

    private static bool GetFlag(string a_key, bool a_default)
    {
        // Switches are stored as integers: the default becomes 1 or 0, and any stored non-zero
        // value reads as on.
        return Convert.ToBoolean(Profile.KeyData.GetInt(a_key, Convert.ToInt16(a_default)));
    }

    private static void SetFlag(string a_key, bool a_value)
    {
        Profile.KeyData.SetInt(a_key, Convert.ToInt16(a_value));
        ProfileManager.Instance.SaveAsync();
    }

    private void SetConnectionState(ConnectionState a_state)
    {
        // Setting the same state again is ignored, so the log line and the event fire only on a
        // real change.
        if (m_connectionState == a_state)
        {
            return;
        }
        m_connectionState = a_state;
        Debug.Log("Twitch chat: " + a_state);
        if (OnConnectionStateChanged != null)
        {
            OnConnectionStateChanged();
        }
    }

    private void HideMessage()
    {
        // Nothing is raised when no message is shown.
        Message message = m_message;
        if (message == null)
        {
            return;
        }
        m_message = null;
        if (OnHideMessage != null)
        {
            OnHideMessage(message);
        }
    }

    /// <summary>
    /// One line from the service: ":prefix COMMAND target :text".
    /// </summary>
    private void Read(string a_line)
    {
        // Splitting into at most four parts keeps the message text, spaces and all, in the last
        // part. ":v!v@host PRIVMSG #chan :hello there" gives the prefix, the command, the channel
        // and ":hello there".
        string[] parts = a_line.Split(new[] { ' ' }, 4);
        switch (parts[1])
        {
            // 001 is the welcome reply the chat service sends once the login succeeds.
            case "001":
                SetConnectionState(ConnectionState.Connected);
                ShowMessage(string.Format(m_stringLibrary.GetValue("twitch_connected"), Username));
                break;
            case "NOTICE":
                // A notice counts as a refusal only during login; once connected, notices are
                // ignored. The leading ':' of the reason is cut off.
                if (m_connectionState == ConnectionState.Connecting)
                {
                    Disconnect();
                    ShowMessage(string.Format(m_stringLibrary.GetValue("twitch_refused"), parts[3].Substring(1)));
                }
                break;
            case "PRIVMSG":
                // The viewer is the part of the prefix between its leading ':' and the first '!',
                // so ":abc!abc@host" gives "abc". The text drops its leading ':'.
                OnChat(parts[0].Substring(1, parts[0].IndexOf('!') - 1), parts[3].Substring(1));
                break;
        }
    }

    /// <summary>
    /// A viewer's line offers a boss name, or counts towards the running votes and the next gift.
    /// </summary>
    private void OnChat(string a_viewer, string a_text)
    {
        Debug.Log("Twitch chat: " + a_viewer + ": " + a_text);
        // The command must be followed by a space, so a bare "!bossname" falls through to the
        // votes. "!bossname  Grim " offers "Grim". A boss-name line never counts as a vote or
        // towards a gift.
        if (a_text.StartsWith(m_bossNameCommand + " "))
        {
            if (CanNameBosses)
            {
                m_bossNames.Add(a_text.Substring(m_bossNameCommand.Length + 1).Trim());
            }
            return;
        }
        // The same line is cast into every running vote, and each vote ignores text that is not
        // one of its ids.
        foreach (Vote vote in m_votes)
        {
            if (vote != null)
            {
                vote.Cast(a_viewer, a_text);
            }
        }
        // Every other chat line, vote or not, is passed on towards the next gift.
        m_giftHandler.Count();
    }

    private void Update()
    {
        string line;
        // Drains all the lines waiting this frame before the message timer runs.
        while (m_connection != null && m_connection.TryReceive(out line))
        {
            Read(line);
        }
        // Unscaled time keeps messages hiding on schedule while the game's time scale is slowed or
        // zero.
        if (m_message != null && (m_messageTime -= Time.unscaledDeltaTime) <= 0f)
        {
            HideMessage();
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        // Only the connection is closed here; no state event is raised while the object goes away.
        if (m_connection != null)
        {
            m_connection.Close();
        }
        m_instance = null;
    }
}
