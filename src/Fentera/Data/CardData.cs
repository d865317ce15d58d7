namespace Fentera.Data
{
    /// <summary>
    /// A card as saved: the id its copies share and the id of this copy.
    /// </summary>
    public class CardData
    {
        public string Id;
        public string InstanceId;
    }
}
