/*
 * Selling pays gold. The item's gold value times SellMultiplier, truncated to an int, is added to
 * the item's gold stat, and selling is always allowed.
 */
using Fentera.Profiles;
using NodeCanvas.Framework;
using System;

public class ShopState_Sell : ShopState {

	public override StateType Type
	{
		get
		{
			return StateType.Sell;
		}
	}

	public override ShopCurrency Currency
	{
		get
		{
			return ShopCurrency.Gold;
		}
	}

	public override bool CanTransact(IPurchasable a_purchasable, Shop.ShopData a_shopData)
	{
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
		return UIStrings.Instance.SellPrompt;
	}

	public override IStringLibraryReader GetButtonText()
	{
		return UIStrings.Instance.Sell;
	}

	public override void ApplyTransaction(IPurchasable a_purchasable, Shop.ShopData a_shopData, Action a_callback)
	{
		// The encounter's shop is passed as the source of the stat change.
		IStatModSource shopModifier = Encounter.Instance.Shop;
		int stat = a_purchasable.Stat(Currency).Get();
		// For example, value 10 with SellMultiplier 0.5 adds 5 gold.
		int newStat = stat + GetValue(a_purchasable, a_shopData);
		a_purchasable.Stat(Currency).Set(newStat, (agent) =>
		{
			a_callback();
		}, shopModifier);
	}

}
