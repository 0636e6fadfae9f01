/*
 * Command that starts the run timer in GameModel when the countdown ends.
 */
using UnityEngine;

class CountDownCompleteCommand : Controller
{
    public override void Execute(object data)
    {
        //开始计时
        GetModel<GameModel>().StartRun();    
    }
}
