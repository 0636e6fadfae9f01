/*
 * Adds the event's CoinsChanged to GameModel.Coin, so a negative delta lowers it.
 */
using UnityEngine;

public class UpdateCoinCommnad : Controller
{
    public override void Execute(object data)
    {
        GameModel gModel = GetModel<GameModel>();
        CoinsArgs args = (CoinsArgs)data;
        gModel.Coin = gModel.Coin + args.CoinsChanged;
    }
}
