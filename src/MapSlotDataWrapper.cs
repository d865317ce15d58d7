using System.Collections.Generic;
using UnityEngine;

using Fentera;
using Fentera.Data;

/// <summary>
/// Editor view of one MapSlotData; Save writes back into the object given to the last Load.
/// </summary>
public class MapSlotDataWrapper : ScriptableObject
{
	private MapSlotData m_targetData;
	
	[EnumFlag]
	public MapLayoutSlot.Category AllowedCategories;

	public bool Entry;

	public CardData CardData;
	
	public SpiceData SpiceData;

	public void Load (MapSlotData a_data)
	{
		AllowedCategories = (MapLayoutSlot.Category)a_data.AllowedCategories;
		Entry = a_data.Entry;
		
		// Only a single card or spice is editable; other counts leave the fields unchanged.
		if (a_data.CardData.Count == 1) CardData = a_data.CardData[0];
		if (a_data.SpiceData.Count == 1) SpiceData = a_data.SpiceData[0];

		m_targetData = a_data;
	}

	public void Save()
	{
		m_targetData.AllowedCategories = (int)AllowedCategories;
		m_targetData.Entry = Entry;
		// Only the single card or spice that Load made editable is written back; other counts keep
		// the slot's own entries.
		if (m_targetData.CardData.Count == 1) m_targetData.CardData = new List<CardData> { new EncounterCardData(CardData) };
		if (m_targetData.SpiceData.Count == 1) m_targetData.SpiceData = new List<SpiceData> { new SpiceData(SpiceData) };
	}
}
