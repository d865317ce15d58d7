/*
 * Manages one cell of the map grid as a card container holding encounter cards and spices.
 * Selection follows CanMoveTo, which needs the slot shown, stocked and orthogonally next to the
 * last selected slot with no impassable wall between. Hiding is counted: SetHide and SetShow
 * change a counter, and UpdateVisibility must then be called to fly cards to or from the map
 * deck's layout, while the position overrides report the deck's place for a hidden slot. Spices
 * are applied one at a time through a queue of callbacks, and SaveMapSlotData and LoadMapSlotData
 * carry the categories, counter and hidden lists.
 */
using Fentera.Components;
using Fentera.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapLayoutSlot : CardContainer
{
	/// <summary>
	/// Stored as an int in MapSlotData; a slot whose flags are all clear has its Selectable
	/// disabled by UpdateSlot.
	/// </summary>
	[Flags]
	public enum Category
	{
		Default = 1, // Redundant. Non-flag value is 0, which disallows everything
		Transition = 1 << 1,
		Unmarked = 1 << 2
	}

	/// <summary>
	/// Receives true when the first SetHide makes the slot hidden and false when SetShow leaves it
	/// shown.
	/// </summary>
	public delegate void OnSlotVisibilityChangeHandler(bool a_hidden);

	public OnSlotVisibilityChangeHandler OnSlotVisibilityChangeEvent;

	[SerializeField] CardTemplate m_cardTemplatePrefab;

	/// <summary>
	/// Set through GridPosition so the path node's copy stays in step.
	/// </summary>
	[SerializeField][HideInInspector] Vector2 m_gridPosition;

	[SerializeField] SimplePathNode m_simplePathNode;

	/// <summary>
	/// Extra height added above the top card when GetSpiceWorldPosition places spices.
	/// </summary>
	[SerializeField] float m_spiceYOffset = 0;

	readonly List<Spice> m_spices = new List<Spice>();

	/// <summary>
	/// Spices waiting to be applied; ApplyNextSpice takes one and only starts the next from that
	/// spice's Apply callback, so they run strictly in order.
	/// </summary>
	readonly Queue<Spice> m_applySpicesQueue = new Queue<Spice>();

	/// <summary>
	/// Route used by ShowSlotCards and HideSlotCards when cards move between the slot and the
	/// hidden layout.
	/// </summary>
	[SerializeField] FlightPath m_hiddenFlightPath;
	/// <summary>
	/// Cards already sent to the hidden layout, saved by instance id; UpdateVisibility compares
	/// Cards against it so only cards not yet moved are moved.
	/// </summary>
	readonly List<Card> m_hiddenCards = new List<Card>();
	readonly List<Spice> m_hiddenSpices = new List<Spice>();

	[NonSerialized] public int scratchDistance;

	/// <summary>
	/// Only LoadMapSlotData sets this; before that it is 0, which UpdateSlot treats as disallowing
	/// everything.
	/// </summary>
	private Category m_allowedCategories;
	public Category AllowedCategories { get { return m_allowedCategories; } }

	public SimplePathNode SimplePathNode { get { return m_simplePathNode; } }

	public List<Spice> Spices { get { return m_spices; } }

	private MapSlotData m_prefillData = null;
	public MapSlotData PrefillData
	{
		get { return m_prefillData; }
		set { m_prefillData = value; }
	}

	/// <summary>
	/// Counts nested hide requests. Example: SetHide twice, then SetShow once leaves it at 1, so
	/// the slot stays hidden.
	/// </summary>
	private int m_hideCounter = 0;
	public bool Hidden { get { return m_hideCounter > 0; } }

	/// <summary>
	/// Hidden slots borrow the map deck's layout so their cards appear stacked at the deck.
	/// </summary>
	public CardContainerLayout HiddenLayout { get { return DeckManager.Instance.MapDeck.Layout; } }

	public Vector2 GridPosition { 
		get
		{
			return m_gridPosition;
		}
		set
		{
			m_gridPosition = value;

			if (m_simplePathNode != null)
			{
				m_simplePathNode.GridPosition = value;
			}
		}
	}

	public Vector2 Size 
	{ 
		get
		{
			// Width and depth come from the prefab's box collider x and z, the card's footprint on
			// the ground plane.
			BoxCollider cardCollider = m_cardTemplatePrefab.GetComponent<Collider>() as BoxCollider;
			return new Vector2(cardCollider.size.x, cardCollider.size.z);
		}
	}

	public bool IsComplete
	{
		get
		{
			// An empty slot is never complete; otherwise the top card is read as an EncounterCard.
			if (TopCard == null) return false;
			return (TopCard as EncounterCard).Complete;
		}
	}

	public bool CanMoveTo
	{
		get
		{
			if (Hidden) return false;
			if (Cards.Count == 0) return false;

			// With the free-roam cheat any shown, stocked slot qualifies. Otherwise, e.g. last
			// selected at (2,3) and this slot at (2,4) are one step apart, so it is reachable
			// unless an impassable wall lies between them.
			return DebugMenu_Cheats.FreeRoam ? true : IsNextTo(Map.Instance.LastSelectedSlot) && !WallBetween(Map.Instance.LastSelectedSlot);
		}
	}

	public bool SpiceBlocked
	{
		get
		{
			// One blocking spice is enough to block the slot; with no spices the result is false.
			for (int i = 0; i < Spices.Count; ++i)
			{
				if (Spices[i].BlocksPlayer) return true;
			}

			return false;
		}
	}

	protected override void Awake() 
	{
		base.Awake();

		Selectable.OnHoverEvent += OnSelectableHovered;

		UpdateSlot();
	}
	
	public override Vector3 GetCardPosition(Card a_card, List<Card> a_cards, int a_index)
	{
		if (Hidden)
		{
			// The card stays in this container, but its position comes from the hidden layout:
			// converted to world space through that layout's transform, then into this slot's
			// Layout space, so the normal arranging code moves it to the deck.
			Vector3 hiddenLayoutPos = HiddenLayout.transform.TransformPoint(HiddenLayout.GetPosition(a_card, a_cards, a_index));
			return Layout.transform.InverseTransformPoint(hiddenLayoutPos);
		}

		return base.GetCardPosition(a_card, a_cards, a_index);
	}

	public override Quaternion GetCardRotation(Card a_card, List<Card> a_cards, int a_index)
	{
		if (Hidden)
		{
			// Same conversion for rotation: the hidden layout's local rotation becomes a world
			// rotation, then is made relative to this slot's Layout.
			Quaternion hiddenLayoutRot = HiddenLayout.transform.rotation * HiddenLayout.GetRotation(a_card, a_cards, a_index);
			return Quaternion.Inverse(Layout.transform.rotation) * hiddenLayoutRot;
		}

		return base.GetCardRotation(a_card, a_cards, a_index);
	}

	public override Vector3 GetCardScale(Card a_card, List<Card> a_cards)
	{
		// Scale is used as the hidden layout gives it, with no transform conversion.
		if (Hidden) return HiddenLayout.GetScale(a_card, a_cards);

		return base.GetCardScale(a_card, a_cards);
	}

	public MapSlotData SaveMapSlotData()
	{
		// Cards and spices are saved as data; hidden cards and spices only as instance ids, which
		// LoadMapSlotData resolves against live instances.
		MapSlotData slotData = new MapSlotData();

		slotData.AllowedCategories = (int)AllowedCategories;
		slotData.HideCounter = m_hideCounter;

		for (int i = 0; i < Cards.Count; ++i)
		{
			slotData.CardData.Add(Cards[i].Save() as EncounterCardData);
		}

		for (int i = 0; i < Spices.Count; ++i)
		{
			slotData.SpiceData.Add(Spices[i].Save());
		}

		slotData.HiddenCards.Clear();
		for (int i = 0; i < m_hiddenCards.Count; ++i)
		{
			Card card = m_hiddenCards[i];
			slotData.HiddenCards.Add(card.CardData.InstanceId);
		}

		slotData.HiddenSpices.Clear();
		for (int i = 0; i < m_hiddenSpices.Count; ++i)
		{
			Spice spice = m_hiddenSpices[i];
			slotData.HiddenSpices.Add(spice.InstanceId);
		}

		return slotData;
	}

	public void LoadMapSlotData(MapSlotData a_slotData)
	{
		// Restores only the categories, hide counter and hidden lists; CardData and SpiceData
		// entries are not read here. Ids with no live instance are skipped, so the hidden lists
		// can come back shorter than saved.
		m_allowedCategories = (Category)a_slotData.AllowedCategories;
		m_hideCounter = a_slotData.HideCounter;

		m_hiddenCards.Clear();
		for (int i = 0; i < a_slotData.HiddenCards.Count; ++i)
		{
			string cardId = a_slotData.HiddenCards[i];
			Card card = Card.GetCardInstanceByInstanceId(cardId);
			if (card != null) m_hiddenCards.Add(card);
		}

		m_hiddenSpices.Clear();
		for (int i = 0; i < a_slotData.HiddenSpices.Count; ++i)
		{
			string spiceId = a_slotData.HiddenSpices[i];
			Spice spice = Spice.GetSpiceInstanceByInstanceId(spiceId);
			if (spice != null) m_hiddenSpices.Add(spice);
		}
	}

	public void UpdateSlot()
	{
		// With no allowed categories the slot cannot be selected at all and its spices are not
		// repositioned.
		if (AllowedCategories == 0)
		{
			Selectable.enabled = false;
			return;
		}

		Selectable.IsSelectable = CanMoveTo;

		// Spices are re-placed because the card stack height they sit on may have changed.
		RepositionSpices();
	}

	void ResizeCollider()
	{
		BoxCollider collider = GetComponent<BoxCollider>();
		if (collider != null)
		{
			Vector3 newSize = collider.size;
			// The collider grows with the stack: e.g. spacing.y of 0.5 and 4 cards gives 10 + 2 =
			// 12 high, centred at 6 so it rises from the slot's base.
			newSize.y = 10f + Layout.CardSpacing.y * Cards.Count;
			collider.size = newSize;

			Vector3 newCenter = collider.center;
			newCenter.y = newSize.y / 2f;
			collider.center = newCenter;
		}
	}
	
	protected override void OnAcquireCard(Card a_card, int a_index)
	{
		base.OnAcquireCard(a_card, a_index);

		// A card arriving while hidden is already placed on the hidden layout by GetCardPosition,
		// so it is recorded as hidden and UpdateVisibility won't move it again.
		if (Hidden) m_hiddenCards.Add(a_card);
	}

	protected override void OnCardArrived(MotionTarget a_motionTarget, CardContainer.ArrangeData a_arrangeData)
	{
		base.OnCardArrived(a_motionTarget, a_arrangeData);

		// Selectability and collider height depend on the card count, so both are refreshed after
		// each arrival and removal.
		UpdateSlot();
		ResizeCollider();
	}

	protected override void OnCardReleased(Card a_card)
	{
		base.OnCardReleased(a_card);

		if (m_hiddenCards.ContainsRef(a_card)) m_hiddenCards.Remove(a_card);
	}

	protected override void OnCardRemoved(Card a_card)
	{
		base.OnCardRemoved(a_card);

		// The removed card's selectable leaves this slot's group and its highlight is popped so it
		// carries neither away.
		Selectable.Group.Remove(a_card.Selectable);

		a_card.PopHighlight(false);

		UpdateSlot();
		ResizeCollider();
	}

	private void OnSelectableHovered(UISelectable a_selectable, bool a_hover)
	{
		if (TopCard != null)
		{
			TopCard.Selectable.Hover(a_hover);
		}
	}

	public bool IsNextTo(MapLayoutSlot a_slot)
	{
		//Assumes grid space, hence Vector2
		int myX = Mathf.RoundToInt(GridPosition.x);
		int myY = Mathf.RoundToInt(GridPosition.y);

		int otherX = Mathf.RoundToInt(a_slot.GridPosition.x);
		int otherY = Mathf.RoundToInt(a_slot.GridPosition.y);

		// Manhattan distance on rounded cells, so only orthogonal neighbours count: (2,3) to (3,3)
		// is 1, while a diagonal (3,4) gives 2 and the same cell 0, both false.
		int distance = (Mathf.Abs(myX - otherX) + Mathf.Abs(myY - otherY));

		return distance == 1;
	}
	
	public bool WallBetween(MapLayoutSlot a_slot)
	{
		MapLayoutMapWall wall = Map.Instance.MapLayout.GetWallBetween(this, a_slot);

		// Only an impassable wall blocks; no wall or a passable one does not.
		if (wall != null && wall.Impassable) return true;

		return false;
	}

	public bool IsAt(Vector2 a_pos)
	{
		return Mathf.RoundToInt(GridPosition.x) == Mathf.RoundToInt(a_pos.x) && Mathf.RoundToInt(GridPosition.y) == Mathf.RoundToInt(a_pos.y);
	}

	public bool InRow(float a_row)
	{
		return Mathf.RoundToInt(GridPosition.y) == Mathf.RoundToInt(a_row);
	}

	public bool InColumn(float a_column)
	{
		return Mathf.RoundToInt(GridPosition.x) == Mathf.RoundToInt(a_column);
	}

	public bool IsInArea(Vector2 a_first, Vector2 a_second)
	{
		float minX = Mathf.Min(a_first.x, a_second.x);
		float maxX = Mathf.Max(a_first.x, a_second.x);
		float minY = Mathf.Min(a_first.y, a_second.y);
		float maxY = Mathf.Max(a_first.y, a_second.y);

		// Inclusive rectangle with 0.2 slack, corners in any order. Example: corners (3,1) and
		// (1,2); a slot at (0.9,2.1) is inside since 0.9 + 0.2 ≥ 1 and 2.1 − 0.2 ≤ 2.
		if (GridPosition.x + 0.2f < minX) return false;
		if (GridPosition.x - 0.2f > maxX) return false;
		if (GridPosition.y + 0.2f < minY) return false;
		if (GridPosition.y - 0.2f > maxY) return false;

		return true;
	}

	public List<Spice> GetSpices(List<Spice> a_appliedSpices = null)
	{
		// Returns a new list of the slot's spices minus any already applied; a null list excludes
		// none.
		List<Spice> list = new List<Spice>();

		for (int i = 0; i < Spices.Count; ++i)
		{
			Spice spice = Spices[i];
			if (a_appliedSpices == null || !a_appliedSpices.Contains(spice)) list.Add(spice);
		}

		return list;
	}

	public void ApplySpices(List<Spice> a_spices, Action<bool> a_onContinue, Action a_onFail, List<Spice> a_appliedSpices = null)
	{
		for (int i = 0; i < a_spices.Count; ++i)
		{
			Spice spice = a_spices[i];

			// Spices already in a_appliedSpices are skipped and new ones are added to it, so
			// repeated calls with the same list apply each spice once.
			if (a_appliedSpices == null || !a_appliedSpices.Contains(spice))
			{
				m_applySpicesQueue.Enqueue(spice);

				if (a_appliedSpices != null) a_appliedSpices.Add(spice);
			}
		}

		// If nothing was queued, neither callback is called.
		if (m_applySpicesQueue.Count > 0)
		{
			ApplyNextSpice(true, a_onContinue, a_onFail);
		}
	}

	private void ApplyNextSpice(bool a_allowMove, Action<bool> a_onContinue, Action a_onFail)
	{
		if (m_applySpicesQueue.Count > 0)
		{
			Spice nextSpice = m_applySpicesQueue.Dequeue();

			if (nextSpice != null)
			{
				nextSpice.Apply(()=>{OnNextSpiceApplied(nextSpice, a_allowMove, a_onContinue, a_onFail);});
			}
		}
		else 
		{
			// The queue is drained, so the caller continues with the movement permission
			// accumulated over all spices.
			a_onContinue(a_allowMove);
		}
	}

	private void OnNextSpiceApplied(Spice a_spice, bool a_allowMove, Action<bool> a_onContinue, Action a_onFail)
	{
		// After each spice the run may end from wounds; then a_onFail is called through OnEndRun
		// and the rest of the queue is not processed.
		bool endRun = Player.Instance.TryEndRun(PlayerDeathType.Wounds, ()=>{OnEndRun(a_onFail);});

		if (!endRun)
		{
			// Movement stays allowed only while every spice applied so far either doesn't block
			// the player or is complete. Example: of three spices, an incomplete blocking second
			// one makes a_onContinue receive false.
			bool allowMove = a_allowMove && (!a_spice.BlocksPlayer || a_spice.Complete);

			ApplyNextSpice(allowMove, a_onContinue, a_onFail);
		}
	}

	private void OnEndRun(Action a_onFail)
	{
		a_onFail();
	}

	public void AttachSpice(Spice a_spice)
	{
		a_spice.transform.parent = GetAttachNode(a_spice);
	}

	Transform GetAttachNode(Spice a_spice)
	{
		Transform attachNode = null;
		// The spice's index in m_spices picks the model node of that name, e.g. index 2 uses node
		// "2"; a spice not in the list, or a missing node, falls back to "0".
		int spiceIndex = m_spices.IndexOf(a_spice);
		if (spiceIndex >= 0) attachNode = m_model.FindAttachNode(spiceIndex.ToString());

		if (attachNode == null) attachNode = m_model.FindAttachNode("0");

		return attachNode;
	}

	public Vector3 GetSpiceWorldPosition(Spice a_spice)
	{
		float yOffset = m_spiceYOffset;
		// Spices sit above the top card: its layout height plus m_spiceYOffset, measured along the
		// attach node's up axis.
		if (m_cards.Count > 0)
		{
			int index = Cards.Count - 1;
			yOffset += Layout.GetPosition(Cards[index], Cards, index).y;
		}

		Transform attachNode = GetAttachNode(a_spice);
		
		return attachNode.TransformPoint(Vector3.up * yOffset);
	}

	public void AddSpice(Spice a_spice)
	{
		m_spices.Add(a_spice);

		// if spice is in it's final destination, call spice arrived
		if (a_spice.MoveTarget == null) OnSpiceArrived(a_spice);
	}

	public void RemoveSpice(Spice a_spice)
	{
		m_spices.Remove(a_spice);
		// A removed spice that was hidden is shown again, so it does not stay invisible after
		// leaving the slot.
		if (m_hiddenSpices.Contains(a_spice)) ShowSpice(a_spice);
	}

	private void RepositionSpices()
	{
		foreach (Spice spice in m_spices)
		{
			spice.transform.position = GetSpiceWorldPosition(spice);
		}
	}

	public void DestroySpices(Spice a_spicePrefab)
	{
		// Walks backwards so the loop stays valid if destroying a spice takes it out of m_spices.
		// Matches on Id, so every instance of the given prefab goes.
		for (int i = m_spices.Count - 1; i >= 0; --i)
		{
			if (m_spices[i].Id == a_spicePrefab.Id)
			{
				Spice spice = m_spices[i];
				spice.Destroy("spice_destroyed");
			}
		}
	}
	
	protected override bool CheckDarken(Card a_card)
	{
		if (base.CheckDarken(a_card)) return true;
		
		EncounterCard encounterCard = a_card as EncounterCard;
		return encounterCard != null && encounterCard.Complete;
	}

	public void Empty(Action<CardBatchDeal.Data> a_callback)
	{
		int i;

		for (i = m_spices.Count - 1; i >= 0; --i)
		{
			m_spices[i].Destroy("spice_destroyed");
		}

		CardBatchDeal.Data discardData = new CardBatchDeal.Data();

		// A copy of Cards is handed over, so it is unaffected if the discard changes this slot's
		// Cards.
		discardData.Cards = new List<Card>(Cards);
		discardData.Callback = a_callback;

		Card.Discard(discardData);
	}

	public bool IsActionable(MapLayout a_mapLayout)
	{
		// if you're the starting or ending slot, you can light up, but you can't be acted upon
		if (a_mapLayout.Entry == this) return false;
		if (a_mapLayout.ExitSlot == this) return false;

		// if you have no card, you're a blank canvas that is not acted upon
		if (Cards.Count == 0) return false;

		// if you have any spice that block the player, you can't be acted upon until that spice is resolved
		if (SpiceBlocked) return false;

		return true;
	}
	
	public void SetShow()
	{
		// The counter never goes below zero here; the event fires whenever the slot ends up shown,
		// including when it was already shown.
		if (Hidden) m_hideCounter -= 1;

		if (!Hidden && OnSlotVisibilityChangeEvent != null)
		{
			OnSlotVisibilityChangeEvent(false);
		}
	}

	public void SetHide()
	{
		m_hideCounter += 1;

		// Only the first hide raises the event; further nested hides just count.
		if (m_hideCounter == 1 && OnSlotVisibilityChangeEvent != null)
		{
			OnSlotVisibilityChangeEvent(true);
		}
	}

	public bool UpdateVisibility(bool a_quick)
	{
		// Must follow SetHide or SetShow for cards to move; returns true only when it started
		// moving cards.
		bool hideShowCards = false;

		if (Hidden)
		{
			List<Card> hidingCards = new List<Card>();
			for (int i = 0; i < Cards.Count; ++i)
			{
				Card card = Cards[i];

				// Only cards not yet on the hidden layout are moved; spices are likewise hidden
				// one by one.
				if (!m_hiddenCards.Contains(card)) hidingCards.Add(card);
			}

			if (hidingCards.Count > 0)
			{
				RepositionCards();
				HideSlotCards(hidingCards, a_quick);
				hideShowCards = true;
			}

			for (int i = 0; i < Spices.Count; ++i)
			{
				Spice spice = Spices[i];

				if (!m_hiddenSpices.Contains(spice)) HideSpice(spice);
			}
		}
		else
		{
			if (m_hiddenCards.Count > 0)
			{
				// m_hiddenCards is passed directly; ShowSlotCards copies it before removing
				// entries.
				ShowSlotCards(m_hiddenCards, a_quick);
				hideShowCards = true;
			}

			for (int i = 0; i < Spices.Count; ++i)
			{
				Spice spice = Spices[i];

				if (m_hiddenSpices.Contains(spice)) ShowSpice(spice);
			}
		}

		return hideShowCards;
	}

	private void ShowSlotCards(System.Collections.Generic.IEnumerable<Card> a_cards, bool a_quick)
	{
		// Copied first because a_cards can be m_hiddenCards itself, which the loop below shrinks.
		List<Card> cardList = new List<Card>(a_cards);
		int i;
		for (i = 0; i < cardList.Count; ++i)
		{
			// remove cards from my hidden list
			m_hiddenCards.Remove(cardList[i]);
		}

		// Quick moves take 0 seconds, otherwise 0.5, along the hidden flight path.
		RepositionCards(cardList, a_quick ? 0f : 0.5f, 0f, m_hiddenFlightPath);
	}

	private void HideSlotCards(System.Collections.Generic.IEnumerable<Card> a_cards, bool a_quick)
	{
		List<Card> cardList = new List<Card>(a_cards);
		int i;
		for (i = 0; i < cardList.Count; ++i)
		{
			// add cards to my hidden list
			m_hiddenCards.Add(cardList[i]);
		}

		RepositionCards(cardList, a_quick ? 0f : 0.5f, 0f, m_hiddenFlightPath);
	}

	public void OnSpiceArrived(Spice a_spice)
	{
		AttachSpice(a_spice);

		// A spice landing on a hidden slot is hidden at once unless already in the hidden list.
		if (Hidden && !m_hiddenSpices.Contains(a_spice)) HideSpice(a_spice);
	}

	public void ShowSpice(Spice a_spice)
	{
		a_spice.Show();
		m_hiddenSpices.Remove(a_spice);
	}

	public void HideSpice(Spice a_spice)
	{
		// Adds without checking for duplicates, so callers test m_hiddenSpices first.
		a_spice.Hide();
		m_hiddenSpices.Add(a_spice);
	}
}
