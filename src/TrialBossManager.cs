/*
 * Once assets finish loading, builds a lookup of trial boss and support monster cards from the
 * serialized faction configs, then answers queries for cards by faction, support faction and
 * difficulty. Data is keyed by faction, then support creature type, then difficulty; each
 * difficulty holds the AI setups and quantities allowed there. A query picks the highest
 * difficulty at or below the requested one that yields any match. It pairs each candidate prefab
 * with a random matching AI setup, trims the set at random to the allowed card count, then creates
 * the cards and makes some Brimstone. Queries made before Populate runs find no data.
 */
using Fentera;
using Fentera.Loading.Asset;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialBossManager : MonoBehaviour
{
	public class FactionData
	{
		/// <summary>
		/// Keyed by each single support creature type that a monster config's faction flags
		/// include.
		/// </summary>
		public Dictionary<CreatureType, MonsterCardData> BossCardData = new Dictionary<CreatureType, MonsterCardData>();
		public Dictionary<CreatureType, MonsterCardData> SupportCardData = new Dictionary<CreatureType, MonsterCardData>();

		public FactionData()
		{
		}
	}

	public class MonsterCardData
	{
		/// <summary>
		/// The key is the position in a difficulty config's MonsterData array; each AIData added
		/// records the name index it came from.
		/// </summary>
		public Dictionary<int, DifficultyData> DifficultyDataByDifficulty = new Dictionary<int, DifficultyData>();
		public List<MonsterCard> CardPrefabs = new List<MonsterCard>();

		public MonsterCardData()
		{
		}
	}

	public class DifficultyData
	{
		public int BrimstoneQuantity = 0;
		public List<AIData> AIData = new List<AIData>();
		/// <summary>
		/// Defaults to 1 and is overwritten only for support data, so boss queries return at most
		/// one card.
		/// </summary>
		public int CardQuantity = 1;

		public DifficultyData()
		{
		}
	}

	public class AIData
	{
        public int NameIndex = 0;
		public AIClassType Class;
		public int Category = 0;
		public int MonsterCount = 0;
		/// <summary>
		/// When set, the created card is forced to Brimstone rarity whatever the difficulty's
		/// BrimstoneQuantity is.
		/// </summary>
		public bool Brimstone = false;

		public AIData()
		{
		}
	}

	public class QueryResult
	{
		public DifficultyData DifficultyData = new DifficultyData();
		public List<CardQueryResult> CardQueryResults = new List<CardQueryResult>();

		public QueryResult()
		{
		}
	}

	public class CardQueryResult
	{
		public MonsterCard CardPrefab = null;
		public AIData AIData = new AIData();
		public CardQueryResult()
		{
		}
	}

	[SerializeField]
	TrialFactionBossConfig[] m_factionConfigs = null;

	[SerializeField]
	CardMark m_bossCardMark = null;

	private Dictionary<CreatureType, FactionData> m_factionDataByCreatureType = new Dictionary<CreatureType, FactionData>();

	/// <summary>
	/// Polls each frame until AssetManager exists and reports no loading in progress, then builds
	/// the lookup once.
	/// </summary>
	IEnumerator Start()
	{
		while( AssetManager.Instance == null || AssetManager.Instance.IsLoading )
			yield return null;

		Populate();
	}

	void Populate()
	{
		for( int factionIndex = 0; factionIndex < m_factionConfigs.Length; factionIndex++ )
		{
			TrialFactionBossConfig config = m_factionConfigs[factionIndex];

			FactionData factionData = null;
			// Several configs may share a faction; they merge into one FactionData.
			if( !m_factionDataByCreatureType.TryGetValue( config.Faction, out factionData ) )
			{
				factionData = new FactionData();
				m_factionDataByCreatureType.Add( config.Faction, factionData );
			}

			PopulateBossData( factionData, config.BossData );
			PopulateSupportData( factionData, config.SupportData );
		}
	}

	void PopulateBossData( FactionData a_factionData, TrialFactionBossConfig.BossConfig a_bossConfig )
	{
		for( int monsterIndex = 0; monsterIndex < a_bossConfig.MonsterConfig.Length; monsterIndex++ )
		{
			TrialFactionBossConfig.MonsterConfig monsterConfig = a_bossConfig.MonsterConfig[monsterIndex];
			PopulateMonsterCardData( a_factionData.BossCardData, monsterConfig, null );
		}
	}

	void PopulateSupportData( FactionData a_factionData, TrialFactionBossConfig.SupportConfig a_supportConfig )
	{
		for( int monsterIndex = 0; monsterIndex < a_supportConfig.MonsterConfig.Length; monsterIndex++ )
		{
			TrialFactionBossConfig.MonsterConfig monsterConfig = a_supportConfig.MonsterConfig[monsterIndex];
			// Support configs pass their per-difficulty quantity table; boss configs pass null and
			// keep the DifficultyData defaults.
			PopulateMonsterCardData( a_factionData.SupportCardData, monsterConfig, a_supportConfig.SupportQuantityData );
		}
	}

	void PopulateMonsterCardData( Dictionary<CreatureType, MonsterCardData> a_dictionary, TrialFactionBossConfig.MonsterConfig a_monsterConfig, TrialFactionBossConfig.SupportQuantityData[] a_quantityData )
	{
		// Files the config under every enum value that shares a bit with its faction flags. For
		// example, a faction of A|B is stored under A and under B, while a zero-valued member
		// never matches.
		foreach( CreatureType supportFaction in System.Enum.GetValues(typeof(CreatureType)) )
		{
			if( (supportFaction & a_monsterConfig.Faction) != 0 )
			{
				MonsterCardData monsterCardData = null;
				if( !a_dictionary.TryGetValue( supportFaction, out monsterCardData ) )
				{
					monsterCardData = new MonsterCardData();
					a_dictionary.Add( supportFaction, monsterCardData );
				}

				PopulateMonsterCardData( monsterCardData, a_monsterConfig, a_quantityData );
			}
		}
	}

	void PopulateMonsterCardData( MonsterCardData a_monsterCardData, TrialFactionBossConfig.MonsterConfig a_monsterConfig, TrialFactionBossConfig.SupportQuantityData[] a_quantityData )
	{
		for( int nameIndex = 0; nameIndex < a_monsterConfig.DifficultyData.Length; nameIndex++ )
		{
			TrialFactionBossConfig.DifficultyData difficultyConfig = a_monsterConfig.DifficultyData[nameIndex];

			PopulateDifficultyData( a_monsterCardData, nameIndex, difficultyConfig, a_quantityData );
		}

		// Replaces rather than appends. When two configs land on the same creature type, the last
		// one's prefabs are kept while the AI data from both accumulates.
		a_monsterCardData.CardPrefabs = new List<MonsterCard>( a_monsterConfig.CardPrefabs );
	}

	void PopulateDifficultyData( MonsterCardData a_monsterCardData, int a_nameIndex, TrialFactionBossConfig.DifficultyData a_difficultyConfig, TrialFactionBossConfig.SupportQuantityData[] a_quantityData )
	{
		// The array position is the difficulty key, so MonsterData[2] feeds difficulty 2 for every
		// name index.
		for( int difficulty = 0; difficulty < a_difficultyConfig.MonsterData.Length; difficulty++ )
		{
			DifficultyData difficultyData = null;
			if( !a_monsterCardData.DifficultyDataByDifficulty.TryGetValue( difficulty, out difficultyData ) )
			{
				difficultyData = new DifficultyData();
				a_monsterCardData.DifficultyDataByDifficulty.Add( difficulty, difficultyData );
			}

			TrialFactionBossConfig.MonsterData monsterData = a_difficultyConfig.MonsterData[difficulty];
			AIData aiData = new AIData();
			aiData.NameIndex = a_nameIndex;
			aiData.Class = a_difficultyConfig.ClassType;
			aiData.Category = a_difficultyConfig.Category;
			aiData.MonsterCount = monsterData.Count;
			aiData.Brimstone = monsterData.Brimstone;

			difficultyData.AIData.Add( aiData );

			if( a_quantityData != null )
			{
				// Indexed by the same difficulty, so the quantity table needs at least as many
				// entries as MonsterData. Later configs overwrite earlier quantities for that
				// difficulty.
				TrialFactionBossConfig.SupportQuantityData quantityData = a_quantityData[difficulty];
				difficultyData.CardQuantity = quantityData.CardQuantity;
				difficultyData.BrimstoneQuantity = quantityData.BrimstoneQuantity;
			}
		}
	}

	/// <summary>
	/// Collects every AI setup at this difficulty whose class, category and count equal the
	/// prefab's, then picks one uniformly at random. It returns null when none fit, which leaves
	/// the prefab out of the query.
	/// </summary>
	AIData GetAIData( MonsterCard a_cardPrefab, DifficultyData a_difficultyData )
	{
		List<AIData> possibleAIData = new List<AIData>();
		foreach( AIData aiData in a_difficultyData.AIData )
		{
			if( IsPossibleCard( a_cardPrefab, aiData ) )
			{
				possibleAIData.Add( aiData );
			}
		}

		if( possibleAIData.Count > 0 )
		{
			int randomIndex = Random.Range( 0, possibleAIData.Count );
			return possibleAIData[randomIndex];
		}

		return null;
	}

	bool IsPossibleCard( MonsterCard a_cardPrefab, AIData a_aiData )
	{
		return IsPossibleCard( a_cardPrefab, a_aiData.Class, a_aiData.Category, a_aiData.MonsterCount );
	}

	public static bool IsPossibleCard( MonsterCard a_cardPrefab, AIClassType a_classType, int a_monsterCategory, int a_monsterCount )
	{
		if( a_cardPrefab.PrimaryAIRef.Class != a_classType )
		{
			return false;
		}

		if( a_cardPrefab.MonsterCategory != a_monsterCategory )
		{
			return false;
		}

		if( a_cardPrefab.Count != a_monsterCount )
		{
			return false;
		}

		return true;
	}

	QueryResult GetCardPrefabs( MonsterCardData a_monsterCardData, int a_difficulty )
	{
		DifficultyData difficultyData = null;
		if( a_monsterCardData.DifficultyDataByDifficulty.TryGetValue( a_difficulty, out difficultyData ) )
		{
			List<CardQueryResult> cardPrefabs = new List<CardQueryResult>();

			for( int cardIndex = 0; cardIndex < a_monsterCardData.CardPrefabs.Count; cardIndex++ )
			{
				MonsterCard cardPrefab = a_monsterCardData.CardPrefabs[cardIndex];
				AIData aiData = GetAIData( cardPrefab, difficultyData );
				if( aiData != null )
				{
					CardQueryResult result = new CardQueryResult()
					{
						CardPrefab = cardPrefab,
						AIData = aiData
					};
					cardPrefabs.Add( result );
				}
			}

			// Removes random entries until the count fits. For example, five matches with
			// CardQuantity 2 drops three, leaving two chosen at random.
			while( cardPrefabs.Count > difficultyData.CardQuantity )
			{
				int randomIndex = Random.Range( 0, cardPrefabs.Count );
				cardPrefabs.RemoveAt( randomIndex );
			}

			// A difficulty that has data but no matching prefab returns null, so the caller falls
			// back to a lower difficulty.
			if( cardPrefabs.Count > 0 )
			{
				return new QueryResult()
				{
					DifficultyData = difficultyData,
					CardQueryResults = cardPrefabs
				};
			}
		}

		return null;
	}

	List<MonsterCard> CreateCards( QueryResult a_queryResult )
	{
		List<MonsterCard> cards = new List<MonsterCard>();
		// A null query yields an empty list, which callers use to detect failure.
		if( a_queryResult != null )
		{
			for( int i = 0; i < a_queryResult.CardQueryResults.Count; i++ )
			{
				CardQueryResult cardQueryResult = a_queryResult.CardQueryResults[i];

				MonsterCard card = CreateCard( cardQueryResult.CardPrefab, cardQueryResult.AIData );

				cards.Add( card );
			}

			int brimstoneQuantity = a_queryResult.DifficultyData.BrimstoneQuantity;
			if( brimstoneQuantity > 0 )
			{
				// Works on a copy so that each card is picked at most once. With BrimstoneQuantity
				// 3 and two cards, both become Brimstone and the loop stops.
				List<MonsterCard> possibleBrimstones = new List<MonsterCard>( cards );

				for( int i = 0; i < brimstoneQuantity && possibleBrimstones.Count > 0; i++ )
				{
					int randomIndex = Random.Range( 0, possibleBrimstones.Count );
					MonsterCard card = possibleBrimstones[randomIndex];

					Card.OverrideRarity( card, CardRarity.Brimstone, false, null );

					possibleBrimstones.RemoveAt(randomIndex);
				}
			}
		}

		return cards;
	}

	MonsterCard CreateCard( MonsterCard a_cardPrefab, AIData a_aiData )
	{
		MonsterCard card = Card.Create( a_cardPrefab, DeckManager.Instance.TrialBossDeck ) as MonsterCard;

		// Keeps the card around so the AI setup can always find it.
		card.CardData.InstantiatedOnDemand = true;

		// Applied per card from its AI setup, before CreateCards may make further cards Brimstone
		// based on the difficulty's quantity.
		if( a_aiData.Brimstone )
		{
			Card.OverrideRarity( card, CardRarity.Brimstone, false, null );
		}

		return card;
	}

	QueryResult GetCardPrefabs( Dictionary<CreatureType, MonsterCardData> a_dictionary, CreatureType a_supportFaction, int a_difficulty )
	{
		MonsterCardData monsterCardData = null;
		int difficulty = a_difficulty;

		if( a_dictionary.TryGetValue( a_supportFaction, out monsterCardData ) )
		{
			// Steps down one difficulty at a time. For example, a request for 3 with no match at 3
			// or 2 returns the result for 1, and a negative request returns null at once.
			while( difficulty >= 0 )
			{
				QueryResult queryResult = GetCardPrefabs( monsterCardData, difficulty );

				if( queryResult != null )
				{
					return queryResult;
				}

				difficulty--;
			}
		}

		return null;
	}

	QueryResult GetBossCardPrefab( CreatureType a_faction, CreatureType a_supportFaction, int a_difficulty )
	{
		QueryResult bossCard = null;
		FactionData factionData = null;
		if( m_factionDataByCreatureType.TryGetValue( a_faction, out factionData ) )
		{
			bossCard = GetCardPrefabs( factionData.BossCardData, a_supportFaction, a_difficulty );
		}

		if( bossCard == null )
		{
			Debug.LogError( string.Format( "Could not find {0} trial boss for Faction: {1} Difficulty: {2}", a_faction, a_supportFaction, a_difficulty ) );
		}

		return bossCard;
	}

	public MonsterCard GetBossCard( CreatureType a_faction, CreatureType a_supportType, int a_difficulty, out int a_nameIndex )
	{
		var queryResult = GetBossCardPrefab( a_faction, a_supportType, a_difficulty );

		List<MonsterCard> cards = CreateCards( queryResult );

		MonsterCard card = null;
		
		// Because the boss query's CardQuantity stays at 1, the first card created is the boss;
		// its name index comes from the AI setup paired with that card.
		if( cards.Count > 0 )
        {
			card = cards[0];

			card.SetMark(m_bossCardMark);

			a_nameIndex = queryResult.CardQueryResults[0].AIData.NameIndex;
        }
		else
        {
			// Set to zero when no boss was found, since an out parameter must be assigned on every
			// path.
			a_nameIndex = 0;
        }

		return card;
	}

	/// <summary>
	/// Unlike the boss lookup, this one does not log a missing result, and the result can be
	/// inspected before any cards are created.
	/// </summary>
	public QueryResult GetSupportCardPrefabs( CreatureType a_faction, CreatureType a_supportFaction, int a_difficulty )
	{
		QueryResult supportCard = null;
		FactionData factionData = null;
		if( m_factionDataByCreatureType.TryGetValue( a_faction, out factionData ) )
		{
			supportCard = GetCardPrefabs( factionData.SupportCardData, a_supportFaction, a_difficulty );
		}

		return supportCard;
	}

	public List<MonsterCard> GetSupportCards( CreatureType a_faction, CreatureType a_supportFaction, int a_difficulty )
	{
		QueryResult queryResult = GetSupportCardPrefabs( a_faction, a_supportFaction, a_difficulty );
		return CreateCards( queryResult );
	}
}
