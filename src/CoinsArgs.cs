/// <summary>
/// Coin and gem event payload: the update commands read the deltas, and the views read the totals.
/// </summary>
public class CoinsArgs 
{
    public int CoinsChanged;
    public int TotalCoins;
    public int GemsChanged;
    public int TotalGems;
}
