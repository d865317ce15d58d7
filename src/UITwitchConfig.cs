/*
 * Runs the Twitch settings dialog. Show creates it under the dialogue root. Init pushes it onto
 * the menu stack, locks input to its selectable group, wires every control and copies the
 * manager's current settings into the inputs and check sprites. After that, each control writes
 * straight to the TwitchManager singleton. Username, OAuth and connect changes restart the
 * connection. OK removes the connection-state handler, releases the selection group and pops the
 * menu.
 */
using UnityEngine;

public class UITwitchConfig : Menu
{
    [SerializeField] private UISelectableGroup m_selectableGroup;

    [SerializeField] private LabelInput m_usernameInput;
    [SerializeField] private LabelInput m_oauthInput;
    [SerializeField] private UISelectable m_oauthLink;
    [SerializeField] private UISelectable m_connect;
    [SerializeField] private UISprite m_connectCheckSprite;
    [SerializeField] private UISprite m_connectDisconnectedSprite;
    [SerializeField] private UISprite m_connectConnectingSprite;
    [SerializeField] private UISprite m_connectConnectedSprite;

    [SerializeField] private UISelectable m_encounterVoting;
    [SerializeField] private UISprite m_encounterVotingCheckSprite;
    [SerializeField] private UISelectable m_chanceVoting;
    [SerializeField] private UISprite m_chanceVotingCheckSprite;
    [SerializeField] private UISelectable m_giftVoting;
    [SerializeField] private UISprite m_giftVotingCheckSprite;
    [SerializeField] private UISelectable m_adventureVoting;
    [SerializeField] private UISprite m_adventureVotingCheckSprite;
    [SerializeField] private UISelectable m_bossNaming;
    [SerializeField] private UISprite m_bossNamingCheckSprite;

    [SerializeField] private UISelectable m_ok;

    private bool m_ignoreInputComplete;

    /// <summary>
    /// Init must run right after instantiation, because the menu does nothing until it is pushed
    /// and wired.
    /// </summary>
    public static UITwitchConfig Show()
    {
        UITwitchConfig menu = ObjectUtils.Instantiate(TwitchManager.Instance.ConfigUIPrefab, MenuManager.Instance.DialogueRoot);
        menu.Init();
        return menu;
    }

    private void Init()
    {
        MenuManager.Instance.Push(this);

        // Gives this dialog's group exclusive selection while it is open.
        SetSelection(m_selectableGroup);

        m_usernameInput.OnSubmit += OnUsernameSubmit;
        m_usernameInput.OnCancel += OnUsernameCancel;
        m_oauthInput.OnSubmit += OnOAuthSubmit;
        m_oauthInput.OnCancel += OnOAuthCancel;

        // Uses plain assignment, not +=, so each button gets exactly one action.
        m_oauthLink.SelectAction = OnSelectOAuthLink;
        m_connect.SelectAction = OnSelectConnect;
        m_encounterVoting.SelectAction = OnSelectEncounterVoting;
        m_chanceVoting.SelectAction = OnSelectChanceVoting;
        m_giftVoting.SelectAction = OnSelectGiftVoting;
        m_adventureVoting.SelectAction = OnSelectAdventureVoting;
        m_bossNaming.SelectAction = OnSelectBossNaming;
        m_ok.SelectAction = OnSelectOK;

        TwitchManager manager = TwitchManager.Instance;
        manager.OnConnectionStateChanged += OnConnectionStateChanged;

        m_usernameInput.value = manager.Username;
        m_oauthInput.value = manager.OAuth;

        m_connectCheckSprite.gameObject.SetActive(manager.IsEnabled);
        m_encounterVotingCheckSprite.gameObject.SetActive(manager.CanVoteOnEncounter);
        m_chanceVotingCheckSprite.gameObject.SetActive(manager.CanVoteOnChance);
        m_giftVotingCheckSprite.gameObject.SetActive(manager.CanVoteOnGift);
        m_adventureVotingCheckSprite.gameObject.SetActive(manager.CanVoteOnAdventure);
        m_bossNamingCheckSprite.gameObject.SetActive(manager.CanNameBosses);

        // Runs the handler once by hand so the status sprite matches the state before any change
        // event arrives.
        OnConnectionStateChanged();
    }

    /// <summary>
    /// Unlocks first, so the new group can be set even if something else holds the lock. It locks
    /// only when the switch succeeds.
    /// </summary>
    private void SetSelection(UISelectableGroup a_selectableGroup)
    {
        UISelection.UnlockHoveredObject(a_selectableGroup);
        UISelection.UnlockGroup(a_selectableGroup);

        if (UISelection.TrySetGroup(a_selectableGroup))
            UISelection.LockGroup(a_selectableGroup);
    }

    /// <summary>
    /// Always disconnects, then reconnects only if enabled. A credential change is used at once,
    /// and disabling leaves the client disconnected.
    /// </summary>
    private void UpdateConnectionState()
    {
        TwitchManager manager = TwitchManager.Instance;

        manager.Disconnect();

        if (manager.IsEnabled)
            manager.Connect();
    }

    private void OnConnectionStateChanged()
    {
        TwitchManager manager = TwitchManager.Instance;

        // Exactly one of the three status sprites is active for each known state. Any other state
        // throws NotSupportedException.
        switch (manager.CurrentConnectionState)
        {
            case TwitchManager.ConnectionState.Disconnected:
                m_connectDisconnectedSprite.gameObject.SetActive(true);
                m_connectConnectingSprite.gameObject.SetActive(false);
                m_connectConnectedSprite.gameObject.SetActive(false);
                break;
            case TwitchManager.ConnectionState.Connecting:
                m_connectDisconnectedSprite.gameObject.SetActive(false);
                m_connectConnectingSprite.gameObject.SetActive(true);
                m_connectConnectedSprite.gameObject.SetActive(false);
                break;
            case TwitchManager.ConnectionState.Connected:
                m_connectDisconnectedSprite.gameObject.SetActive(false);
                m_connectConnectingSprite.gameObject.SetActive(false);
                m_connectConnectedSprite.gameObject.SetActive(true);
                break;
            default:
                throw new System.NotSupportedException();
        }
    }

    private void OnUsernameSubmit(LabelInput a_labelInput)
    {
        TwitchManager manager = TwitchManager.Instance;

        // Reconnects only when the value actually changed, so submitting unchanged text does not
        // drop the connection.
        if (manager.Username != m_usernameInput.value)
        {
            manager.Username = m_usernameInput.value;
            UpdateConnectionState();
        }
    }

    /// <summary>
    /// Cancelling puts back the manager's stored value and drops the edit.
    /// </summary>
    private void OnUsernameCancel(LabelInput a_labelInput)
    {
        TwitchManager manager = TwitchManager.Instance;
        m_usernameInput.value = manager.Username;
    }

    private void OnOAuthSubmit(LabelInput a_labelInput)
    {
        TwitchManager manager = TwitchManager.Instance;

        if (manager.OAuth != m_oauthInput.value)
        {
            manager.OAuth = m_oauthInput.value;
            UpdateConnectionState();
        }
    }

    private void OnOAuthCancel(LabelInput a_labelInput)
    {
        TwitchManager manager = TwitchManager.Instance;
        m_oauthInput.value = manager.OAuth;
    }

    private void OnSelectOAuthLink(UISelectable a_selectable)
    {
        // Opens an external web page in the system browser from the OAuth button.
        Application.OpenURL("http://twitchapps.com/tmi/");
    }

    private void OnSelectConnect(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;

        // Flips the enabled flag and mirrors it on the check sprite. UpdateConnectionState then
        // connects or disconnects to match.
        bool check = !manager.IsEnabled;
        manager.IsEnabled = check;

        m_connectCheckSprite.gameObject.SetActive(check);

        UpdateConnectionState();
    }

    private void OnSelectEncounterVoting(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;

        bool check = !manager.CanVoteOnEncounter;
        manager.CanVoteOnEncounter = check;

        m_encounterVotingCheckSprite.gameObject.SetActive(check);

        // Turning a vote type off also ends any vote of that type already running. Turning it on
        // starts nothing.
        if (!check)
            manager.StopEncounterVote();
    }

    private void OnSelectChanceVoting(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;

        bool check = !manager.CanVoteOnChance;
        manager.CanVoteOnChance = check;

        m_chanceVotingCheckSprite.gameObject.SetActive(check);

        if (!check)
            manager.StopChanceVote();
    }

    private void OnSelectGiftVoting(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;

        bool check = !manager.CanVoteOnGift;
        manager.CanVoteOnGift = check;

        m_giftVotingCheckSprite.gameObject.SetActive(check);

        if (!check)
            manager.StopGiftVote();
    }

    private void OnSelectAdventureVoting(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;

        bool check = !manager.CanVoteOnAdventure;
        manager.CanVoteOnAdventure = check;

        m_adventureVotingCheckSprite.gameObject.SetActive(check);

        if (!check)
            manager.StopAdventureVote();
    }

    /// <summary>
    /// Only changes the flag and its sprite, since there is no running vote to stop.
    /// </summary>
    private void OnSelectBossNaming(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;

        bool check = !manager.CanNameBosses;
        manager.CanNameBosses = check;

        m_bossNamingCheckSprite.gameObject.SetActive(check);
    }

    private void OnSelectOK(UISelectable a_selectable)
    {
        TwitchManager manager = TwitchManager.Instance;
        // Removes the handler added in Init, so the singleton no longer calls back into a popped
        // menu.
        manager.OnConnectionStateChanged -= OnConnectionStateChanged;

        UISelection.UnlockHoveredObject(m_selectableGroup);
        UISelection.UnlockGroup(m_selectableGroup);
        UISelection.TryClearGroup(m_selectableGroup);

        // Pops using this menu's own Priority.
        MenuManager.Instance.Pop(Priority);
    }
}
