/*
 * Holds the shop's four modes as ShopState objects and forwards pricing, labels, checks and
 * transactions to the active one, along with this shop's ShopData. The constructor builds Buy,
 * Sell and two ShopState_GainForPoints instances told apart only by SetType, then starts in Buy.
 * Shop is itself an IStatModSource, and StatModSource returns this instance.
 */
using Fentera.Data;
using NodeCanvas.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shop : IStatModSource
{
    public class ShopData
    {
        /// <summary>
        /// Either multiplier may be null, in which case the states use the item's unmodified value.
        /// </summary>
        public BBParameter<float> BuyMultiplier;
        public BBParameter<float> SellMultiplier;
    }

    private Shop.ShopData m_data;

    private ShopState m_activeState;
    private List<ShopState> m_states = new List<ShopState>();

    public Shop(Shop.ShopData a_shopData)
    {
        m_data = a_shopData;

        m_states.Add(new ShopState_Buy());
        m_states.Add(new ShopState_Sell());

        ShopState_GainForPoints state_SacrificeForPoints = new ShopState_GainForPoints();
        // Without SetType the state's Type would be the enum default, Buy.
        state_SacrificeForPoints.SetType(ShopState.StateType.SacrificeForPoints);
        ShopState_GainForPoints state_GainForPoints = new ShopState_GainForPoints();
        state_GainForPoints.SetType(ShopState.StateType.GainForPoints);

        m_states.Add(state_SacrificeForPoints);
        m_states.Add(state_GainForPoints);

        SetActivateState(ShopState.StateType.Buy);
    }

    public ShopState ActiveState
	{
		get
		{
			return m_activeState;
		}
	}

	/// <summary>
	/// Selects the first state whose Type matches. A type with no match leaves the active state
	/// unchanged.
	/// </summary>
	public void SetActivateState(ShopState.StateType a_state)
	{
        for (int i = 0; i < m_states.Count; ++i)
        {
            ShopState state = m_states[i];
            if (state.Type == a_state)
            {
                m_activeState = state;
                return;
            }
        }
    }

	public int GetActiveValue(IPurchasable a_purchasable)
	{
		return m_activeState.GetValue(a_purchasable, m_data);
    }

	public IStringLibraryReader GetNavbarText()
	{
		return m_activeState.GetNavbarText();
	}

	public IStringLibraryReader GetButtonText()
	{
		return m_activeState.GetButtonText();
	}

	public bool CanTransact(IPurchasable a_purchasable)
	{
		return m_activeState.CanTransact(a_purchasable, m_data);
	}

	public void ApplyTransaction(IPurchasable a_purchasable, Action a_callback)
	{
		m_activeState.ApplyTransaction(a_purchasable, m_data, a_callback);
	}

	public IStatModSource StatModSource
	{
		get
		{
			return this;
		}
	}
}
