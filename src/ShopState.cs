/*
 * Base for one shop mode. Each subclass fixes the StateType it answers to and the currency it
 * uses, prices an item against Shop.ShopData, supplies UI labels, and applies a transaction that
 * takes a completion callback.
 */
using NodeCanvas.Framework;
using System;

public abstract class ShopState
{
	public enum StateType
	{
		Buy,
		Sell,
		SacrificeForPoints,
        GainForPoints
	}

	public enum ShopCurrency
	{
		Gold,
		Points
	}

	public abstract StateType Type { get; }
	public abstract ShopCurrency Currency { get; }

	public abstract bool CanTransact(IPurchasable a_purchasable, Shop.ShopData a_shopData);
	public abstract int GetValue(IPurchasable a_purchasable, Shop.ShopData a_shopData);
	public abstract IStringLibraryReader GetNavbarText();
	public abstract IStringLibraryReader GetButtonText();
	public abstract void ApplyTransaction(IPurchasable a_purchasable, Shop.ShopData a_shopData, Action a_callback);
}
