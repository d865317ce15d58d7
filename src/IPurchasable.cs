/// <summary>
/// What the shop can trade: its value in a currency, and the stat that currency is paid from or
/// into.
/// </summary>
public interface IPurchasable
{
    float Value(ShopState.ShopCurrency a_currency);

    IStat<int> Stat(ShopState.ShopCurrency a_currency);
}
