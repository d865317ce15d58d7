namespace Fentera.Data
{
    /// <summary>
    /// A count kept for one kind of stat of one equipment card.
    /// </summary>
    public class EquipmentData
    {
        public EquipmentCard.EquipmentStatType StatType;
        public string CardId;
        public int Count;
    }
}
