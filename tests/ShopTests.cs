/*
 * Tests the Shop's Buy, Sell, GainForPoints and SacrificeForPoints modes against the player's
 * gold, the run score and the saved profile. Before each test the constructor builds a fresh host
 * and profile, a Player, a Challenge, an Encounter holding the shop, UIStrings whose button and
 * prompt links carry keys named after each mode, and a Pain card Curse with gold value 10 and
 * score 30 in Curses. Transact selects a mode and then applies one transaction, counting
 * completion callbacks in m_done.
 */
using System.Collections.Generic;
using Fentera.Data;
using NodeCanvas.Framework;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Something for sale that is not a card, paid for in the run's generic points.
    /// </summary>
    private class Relic : IPurchasable
    {
        /// <summary>
        /// Returns a fixed value of 7 whatever the currency, credited through a generic points
        /// stat.
        /// </summary>
        public float Value(ShopState.ShopCurrency a_currency)
        {
            return 7f;
        }

        public IStat<int> Stat(ShopState.ShopCurrency a_currency)
        {
            return new PlayerPointsStat(ScoreCategoryEnum.Generic);
        }
    }

    /// <summary>
    /// The shop is built from this data, and one test changes its multipliers afterwards and
    /// expects the shop's prices to follow.
    /// </summary>
    private readonly Shop.ShopData m_data = new Shop.ShopData();
    private readonly Shop m_shop;
    private readonly Card m_card;
    private int m_done;

    public ShopTests()
    {
        Host.Reset();
        Scene.FreshDataPath();
        Scene.AddProfile();
        new GameObject("Player").AddComponent<Player>();
        new GameObject("Challenge").AddComponent<Challenge>();
        m_shop = new Shop(m_data);
        new GameObject("Encounter").AddComponent<Encounter>().Shop = m_shop;
        Scene.Build("UIStrings", a_object =>
        {
            UIStrings strings = a_object.AddComponent<UIStrings>();
            foreach (string name in new[] { "Buy", "Sell", "GainForPoints", "SacrificeForPoints" })
            {
                // Field names follow the key with its first letter lowered: Buy gives m_buy and
                // m_buyPrompt, and GainForPoints gives m_gainForPoints and m_gainForPointsPrompt.
                Host.Set(strings, "m_" + char.ToLower(name[0]) + name.Substring(1), new StringLink { Key = name });
                Host.Set(strings, "m_" + char.ToLower(name[0]) + name.Substring(1) + "Prompt", new StringLink { Key = name + "Prompt" });
            }
        });
        m_card = Scene.Build("Curse", a_object =>
        {
            Card card = a_object.AddComponent<Card>();
            Host.Set(card, "m_id", "Curse");
            Host.Set(card, "m_cardType", CardType.Pain);
            Host.Set(card, "m_goldValue", 10f);
            Host.Set(card, "m_scoreValue", 30);
            Host.Set(card, "m_pointsCategory", ScoreCategoryEnum.Curses);
        }).GetComponent<Card>();
    }

    private void Transact(ShopState.StateType a_type, IPurchasable a_purchasable)
    {
        m_shop.SetActivateState(a_type);
        m_shop.ApplyTransaction(a_purchasable, () => m_done++);
    }

    [Fact]
    public void ABuyTakesTheCardsPriceFromThePlayersGold()
    {
        Player.Instance.Gold.Set(25, null, null);

        Assert.True(m_shop.CanTransact(m_card));
        Transact(ShopState.StateType.Buy, m_card);

        // 25 gold minus the card's gold value of 10 leaves 15.
        Assert.Equal(15, Player.Instance.Gold.Get());
        Assert.Equal(1, m_done);
    }

    [Fact]
    public void ASaleGivesTheCardsValueToThePlayersGold()
    {
        Player.Instance.Gold.Set(5, null, null);

        Transact(ShopState.StateType.Sell, m_card);

        // 5 gold plus the card's value of 10 gives 15.
        Assert.Equal(15, Player.Instance.Gold.Get());
        Assert.Equal(1, m_done);
    }

    [Fact]
    public void AGainForPointsScoresTheCardAndCountsItsTypeInTheSavedProfile()
    {
        List<IPurchasable> heard = new List<IPurchasable>();
        ShopState_GainForPoints.OnApplyTransaction = a_purchasable => heard.Add(a_purchasable);

        Transact(ShopState.StateType.GainForPoints, m_card);
        Transact(ShopState.StateType.SacrificeForPoints, m_card);
        ProfileManager.Instance.SaveAsync();
        // The static hook is cleared before any assert, so a failing check cannot leave it set for
        // later tests.
        ShopState_GainForPoints.OnApplyTransaction = null;

        Assert.Equal(2, Player.Instance.RunScore.Scores.Count);
        // Both modes score the card's 30 under Curses with its id, and the hook hears both
        // transactions.
        Assert.All(Player.Instance.RunScore.Scores, a_entry => Assert.Equal(((int)ScoreCategoryEnum.Curses, "Curse", 30), (a_entry.Category, a_entry.Id, a_entry.Value)));
        Assert.Equal(2, Challenge.Instance.ShopData.PointsTransactionCountByCardType[(int)CardType.Pain]);
        Assert.Equal(new[] { m_card, m_card }, heard);
        Assert.Equal(2, m_done);
        Object.Destroy(ProfileManager.Instance.gameObject);
        Host.Frame();
        // A new profile manager loads from the same data folder, so the count of 2 must have been
        // saved.
        ProfileData saved = Scene.AddProfile().Profile;
        Assert.Equal(2, saved.ShopData.PointsTransactionCountByCardType[(int)CardType.Pain]);
    }

    [Fact]
    public void AGainForPointsOfSomethingNotACardIsScoredWithoutAnIdAndCountedForNoType()
    {
        Transact(ShopState.StateType.GainForPoints, new Relic());

        ScoreData.Entry entry = Assert.Single(Player.Instance.RunScore.Scores);
        Assert.Equal(((int)ScoreCategoryEnum.Generic, string.Empty, 7), (entry.Category, entry.Id, entry.Value));
        // Without a card there is no type to count, in either the challenge or the profile.
        Assert.Empty(Challenge.Instance.ShopData.PointsTransactionCountByCardType);
        Assert.Empty(ProfileManager.Instance.Profile.ShopData.PointsTransactionCountByCardType);
        Assert.Equal(1, m_done);
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(9, false)]
    public void ABuyIsRefusedOnlyWhenThePriceIsAboveThePlayersGold(int a_gold, bool a_allowed)
    {
        Player.Instance.Gold.Set(a_gold, null, null);

        // At a price of 10, gold equal to the price is enough and one less is not.
        Assert.Equal(a_allowed, m_shop.CanTransact(m_card));
    }

    [Theory]
    [InlineData(ShopState.StateType.Buy, 10, 12)]
    [InlineData(ShopState.StateType.Sell, 10, 5)]
    [InlineData(ShopState.StateType.GainForPoints, 30, 16)]
    public void EachModePricesByItsOwnMultiplierTruncatedAndUnscaledWithoutOne(ShopState.StateType a_type, int a_value, int a_scaled)
    {
        m_shop.SetActivateState(a_type);
        // With no multiplier set, Buy and Sell use the gold value 10 and GainForPoints uses the
        // score value 30.
        Assert.Equal(a_value, m_shop.GetActiveValue(m_card));

        m_data.BuyMultiplier = new BBParameter<float>(1.25f);
        m_data.SellMultiplier = new BBParameter<float>(0.55f);

        // Buy gives 10 × 1.25 = 12.5, truncated to 12, and Sell gives 10 × 0.55 = 5.5, truncated
        // to 5. GainForPoints gives 16, which matches 30 × 0.55 = 16.5 truncated, so it follows
        // the sell multiplier here.
        Assert.Equal(a_scaled, m_shop.GetActiveValue(m_card));
    }

    [Theory]
    [InlineData(ShopState.StateType.Buy, "Buy")]
    [InlineData(ShopState.StateType.Sell, "Sell")]
    [InlineData(ShopState.StateType.GainForPoints, "GainForPoints")]
    [InlineData(ShopState.StateType.SacrificeForPoints, "SacrificeForPoints")]
    public void EachModeShowsItsOwnButtonAndPrompt(ShopState.StateType a_type, string a_key)
    {
        m_shop.SetActivateState(a_type);

        Assert.Equal(a_key, ((StringLink)m_shop.GetButtonText()).Key);
        // Keys come from the UIStrings built in the constructor: the mode's name for the button,
        // and that name plus Prompt for the navbar.
        Assert.Equal(a_key + "Prompt", ((StringLink)m_shop.GetNavbarText()).Key);
    }
}
