/*
 * Shows this card's share of a running chance vote as a whole percentage in a label. The label is
 * hidden when the card has no option in the vote or no votes have been cast. SetCard subscribes to
 * the TwitchManager vote start and stop events and joins a vote that is already running. OnFree
 * drops every subscription and hides the label.
 */
using UnityEngine;

public class VoteCardTemplateComponent : CardTemplateComponent
{
	#region Fields

	[SerializeField]
	private UILabel m_label = null;

	private Card m_card = null;
	private TwitchManager.Vote m_vote = null;
	private TwitchManager.VoteOption m_voteOption = null;

	#endregion

	#region Methods

	public override void SetCard( Card a_card )
	{
		m_card = a_card;

		TwitchManager instance = TwitchManager.Instance;
		if( instance )
		{
			instance.OnChanceVoteStarted += OnVoteStarted;
			instance.OnChanceVoteStopped += OnVoteStopped;

			if( instance.ChanceVote != null )
			{
				OnVoteStarted( instance.ChanceVote );
			}
		}

		SetState( m_vote != null && m_voteOption != null );
	}

	protected override void OnFree( Card a_card )
	{
		TwitchManager instance = TwitchManager.Instance;
		if( instance )
		{
			instance.OnChanceVoteStarted -= OnVoteStarted;
			instance.OnChanceVoteStopped -= OnVoteStopped;
		}

		if( m_vote != null )
		{
			m_vote.OnVotesChanged -= OnVotesChanged;

			m_vote = null;
			m_voteOption = null;
		}

		m_card = null;

		SetState( false );
	}

	void OnVoteStarted( TwitchManager.Vote a_vote )
	{
		// Subscribes to vote changes only when the vote contains an option for this card.
		m_voteOption = a_vote.Get( m_card );
		if( m_voteOption != null )
		{
			m_vote = a_vote;
			m_vote.OnVotesChanged += OnVotesChanged;

			OnVotesChanged( m_vote );
		}
	}

	void OnVoteStopped( TwitchManager.Vote a_vote )
	{
		if( a_vote != m_vote )
			return;

		m_vote.OnVotesChanged -= OnVotesChanged;
		m_vote = null;

		m_voteOption = null;

		SetState( false );
	}

	void OnVotesChanged( TwitchManager.Vote a_vote )
	{
		if( a_vote != m_vote )
			return;

		string shareText = null;
		int totalVoteCount = a_vote.TotalCount;
		if( totalVoteCount > 0 )
		{
			int optionCount = m_voteOption.Count;
			// Rounds the share down; for example, 1 of 3 votes gives 33.33, shown as 33%. With a
			// total of zero the text stays null and the label is hidden.
			shareText = Mathf.FloorToInt( optionCount / (float)totalVoteCount * 100 ) + "%";
		}

		m_label.text = shareText;

		SetState( !string.IsNullOrEmpty( shareText ) );
	}

	void SetState( bool a_show )
	{
		m_label.enabled = a_show;
	}

	#endregion
}
