using UnityEngine;

/// <summary>
/// Scene singleton exposing the table's prop, pendulum and dice game.
/// </summary>
public class CardTable : MonoBehaviour
{
	[SerializeField]
	AnimatedProp m_prop = null;
	[SerializeField]
	Pendulum m_pendulum = null;
	[SerializeField]
	DiceGame m_diceGame = null;

	private static CardTable m_instance = null;
	public static CardTable Instance { get { return m_instance; } }

	public AnimatedProp Prop { get { return m_prop; } }
	public Pendulum Pendulum { get { return m_pendulum; } }
	public DiceGame DiceGame { get { return m_diceGame; } }

	#region MonoBehaviour

	void Awake()
	{
		// The last table to awake wins; Instance is null before Awake and once that table is destroyed.
		m_instance = this;
	}

	void OnDestroy()
	{
		if (m_instance == this)
		{
			m_instance = null;
		}
	}

	#endregion
}
