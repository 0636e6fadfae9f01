/*
 * Adds the event's GemsChanged to GameModel.Gem, so a negative delta lowers it.
 */
using UnityEngine;


public class UpdateGemCommnad : Controller
{
    public override void Execute(object data)
    {
        GameModel gModel = GetModel<GameModel>();
        CoinsArgs args = (CoinsArgs)data;
        gModel.Gem = gModel.Gem+ args.GemsChanged;
    }
}
