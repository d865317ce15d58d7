using System.Collections.Generic;

namespace Fentera.Data
{
    /// <summary>
    /// What the shops have traded: the number of points transactions made for each card type,
    /// keyed by the type's number.
    /// </summary>
    public class ShopData
    {
        public Dictionary<int, int> PointsTransactionCountByCardType = new Dictionary<int, int>();
    }
}
