/*
 * Buying charges gold. The price is the item's gold value times BuyMultiplier, truncated to an
 * int.
 */
using Fentera.Profiles;
using NodeCanvas.Framework;
using System;

public class ShopState_Buy : ShopState {

	public override StateType Type
	{
		get
		{
			return StateType.Buy;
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
		int value = GetValue(a_purchasable, a_shopData);
		int stat = a_purchasable.Stat(Currency).Get();
		// An exact balance is enough to buy.
		return stat >= value;
	}

	public override int GetValue(IPurchasable a_purchasable, Shop.ShopData a_shopData)
	{
		float value = a_purchasable.Value(Currency);
		if (a_shopData.BuyMultiplier != null)
		{
			value *= a_shopData.BuyMultiplier.value;
		}
		// The cast truncates toward zero. For example, value 10 times multiplier 1.25 gives 12.5,
		// charged as 12.
		return (int)value;
	}

	public override IStringLibraryReader GetNavbarText()
	{
		return UIStrings.Instance.BuyPrompt;
	}

	public override IStringLibraryReader GetButtonText()
	{
		return UIStrings.Instance.Buy;
	}

	public override void ApplyTransaction(IPurchasable a_purchasable, Shop.ShopData a_shopData, Action a_callback)
	{
	 	IStatModSource shopModifier = Encounter.Instance.Shop;
		int stat = a_purchasable.Stat(Currency).Get();
		// The price is recomputed here rather than carried over from CanTransact.
		int newStat = stat - GetValue(a_purchasable, a_shopData);
	 	// a_callback is invoked only from inside the callback passed to Set.
	 	a_purchasable.Stat(Currency).Set(newStat, (agent) =>
	 	{
			a_callback();
	 	}, shopModifier);
	}

}
