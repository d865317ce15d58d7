/*
 * Keeps the trial cards a player has equipped and which of them, if any, is the adventure card;
 * the static methods edit a Data instance passed in.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Manages trial cards
/// </summary>
public class Trials
{
    /// <summary>
    /// Data structure for equipped trial cards
    /// </summary>
    [Serializable]
    public class Data
    {
        public AdventureCard AdventureCard;

        /// <summary>
        /// List of trial cards
        /// </summary>
        public List<TrialCard> TrialCards = new List<TrialCard>();

        public IEnumerable<TrialCard> OptionalTrialCards
        {
            get
            {
                for (int i = 0; i < TrialCards.Count; i++)
                {
                    TrialCard card = TrialCards[i];
                    // Exact type check: any card whose runtime type is a subclass of TrialCard is
                    // skipped, so only plain trial cards count as optional.
                    if (card.GetType() == typeof(TrialCard))
                    {
                        yield return card;
                    }
                }
            }
        }
    }

    public static void Equip(Data a_data, TrialCard a_card)
    {
        Debug.Log("Equipping " + a_card.name, a_card);

        // Equipping a second adventure card replaces this reference, but the earlier card stays in
        // TrialCards.
        AdventureCard adventureCard = a_card as AdventureCard;
        if (adventureCard != null)
        {
            a_data.AdventureCard = adventureCard;
        }

        // No duplicate check: equipping the same card twice adds it twice, and Unequip removes
        // only the first copy.
        a_data.TrialCards.Add(a_card);

        Analytics.CacheTrialOutcomes(a_card);
    }

    public static void Unequip(Data a_data, TrialCard a_card)
    {
        Debug.Log("Unequipping " + a_card.name, a_card);

        if (a_data.AdventureCard == a_card)
        {
            a_data.AdventureCard = null;
        }
        a_data.TrialCards.Remove(a_card);
    }

    public static bool Contains(Data a_data, TrialCard a_card)
    {
        return (a_data.TrialCards.Contains(a_card));
    }
}
