/*
 * Rating dialog. Init preselects the fifth toggle and a rating of 5, and each toggle reports its
 * value through OnClickToggle. On OK, a rating of 5 calls Saver.GotoMarket; any other value shows
 * a thank-you tip and saves comment state 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGoodComment : MonoBehaviour
{

    public GameObject[] tog_types;

    public void Init()
    {
        // Index 4 is the fifth toggle, which matches selectNum 5.
        tog_types[4].GetComponent<Toggle>().isOn = true;
        selectNum = 5;
    }

    private int selectNum =5;
    public void OnClickOk()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        if (selectNum==5)
        {            
            Saver.GotoMarket();
            this.gameObject.SetActive(false);
        }
        else
        {            
            TipsEffectArgs tipsEffectArgs = new TipsEffectArgs();
            tipsEffectArgs.tipsInfo = "感谢您的反馈，我们会更加努力做得更好";
            MVC.SendEvent("E_TipsEffect", tipsEffectArgs);
            Saver.SetIsComment(3);
            this.gameObject.SetActive(false);
        }
       
    }

    public void OnClickToggle(int num)
    {
        selectNum = num;
    }
}
