using System;
using System.Collections.Generic;

/// <summary>
/// Cards dealt together; done, and the batch's callback run, once every card has arrived.
/// </summary>
public class CardBatchDeal
{
    public class Data
    {
        public List<Card> Cards = new List<Card>();
        public Action<Data> Callback;
    }

    private readonly Data m_data;
    private int m_arrived;

    public CardBatchDeal(Data a_data)
    {
        m_data = a_data;
    }

    public bool Done { get; private set; }

    /// <summary>
    /// Counts a card in; with a_count 0 it only checks, so an empty batch is done at once.
    /// </summary>
    internal void Arrived(int a_count = 1)
    {
        m_arrived += a_count;
        if (!Done && m_arrived >= m_data.Cards.Count)
        {
            Done = true;
            if (m_data.Callback != null)
            {
                m_data.Callback(m_data);
            }
        }
    }
}
