/*
 * Awards points for an item. One class serves both SacrificeForPoints and GainForPoints, told
 * apart by the type from SetType, which changes only the UI labels. A transaction adds the item's
 * points value times SellMultiplier to the player's score and posts analytics for cards. Once the
 * score update completes, it counts the transaction per card type, raises OnApplyTransaction and
 * calls back.
 */
using Fentera.Data;
using Fentera.Profiles;
using NodeCanvas.Framework;
using System;
using UnityEngine;

public class ShopState_GainForPoints : ShopState
{
	public delegate void TransactionDelegate(IPurchasable a_purchasable);
	public static TransactionDelegate OnApplyTransaction;

	private StateType m_stateType;

	public override StateType Type
	{
		get
		{
			return m_stateType;
		}
	}

	public override ShopCurrency Currency
	{
		get
		{
			return ShopCurrency.Points;
		}
	}

	public void SetType(StateType a_type)
	{
		m_stateType = a_type;
	}

	public override bool CanTransact(IPurchasable a_purchasable, Shop.ShopData a_shopData)
	{
		// Point transactions are always allowed.
		return true;
	}

	public override int GetValue(IPurchasable a_purchasable, Shop.ShopData a_shopData)
	{
		float value = a_purchasable.Value(Currency);
		if (a_shopData.SellMultiplier != null)
		{
			value *= a_shopData.SellMultiplier.value;
		}
		return (int)value;
	}

	public override IStringLibraryReader GetNavbarText()
	{
		if (Type == StateType.SacrificeForPoints)
		{
			return UIStrings.Instance.SacrificeForPointsPrompt;
		}
		return UIStrings.Instance.GainForPointsPrompt;
	}

	public override IStringLibraryReader GetButtonText()
	{
		if (Type == StateType.SacrificeForPoints)
		{
			return UIStrings.Instance.SacrificeForPoints;
		}
		return UIStrings.Instance.GainForPoints;
	}

	public override void ApplyTransaction(IPurchasable a_purchasable, Shop.ShopData a_shopData, Action a_callback)
	{
		PlayerPointsStat playerStat = a_purchasable.Stat(Currency) as PlayerPointsStat;

		// Non-card items score with an empty id and send no analytics event.
		string id = string.Empty;
		Card card = a_purchasable as Card;
		if (card != null)
		{
			id = card.CardData.Id;
			Fentera.Profiles.Analytics.PostPointShopTransaction(id);
		}

		Player.Instance.AddScore(
			playerStat.Category, 
			id,
			GetValue(a_purchasable, a_shopData), 
			false, 
			Encounter.Instance.Shop,
			() => {
				OnTransactionComplete(a_purchasable, a_callback);
			});
	}

	private void OnTransactionComplete(IPurchasable a_purchasable, Action a_callback)
	{
		// The counts are recorded in both the challenge and profile shop data before
		// OnApplyTransaction listeners run.
		TrackTransaction(a_purchasable, Challenge.Instance.ShopData);
		TrackTransaction(a_purchasable, ProfileManager.Instance.Profile.ShopData);

		if (OnApplyTransaction != null)
		{
			OnApplyTransaction(a_purchasable);
		}

		a_callback();
	}

	private void TrackTransaction(IPurchasable a_purchasable, ShopData a_shopData)
	{
		Card card = a_purchasable as Card;
		if (card != null)
		{
			int count;
			// A card type seen for the first time is added with TryGetValue's default count of 0,
			// then raised to 1 below.
			if (!a_shopData.PointsTransactionCountByCardType.TryGetValue((int)card.CardType, out count))
			{
				a_shopData.PointsTransactionCountByCardType.Add((int)card.CardType, count);
			}

			a_shopData.PointsTransactionCountByCardType[(int)card.CardType] = a_shopData.PointsTransactionCountByCardType[(int)card.CardType] + 1;
		}
	}
}
