/*
 * Redeem-code panel. Update copies the input text into redeemCode whenever the field's focus
 * changes. OnClickOk rejects a code that is empty or equal to the last submitted code, which is
 * kept in PlayerPrefs under TempRedeemCode. Otherwise it stores the code and passes it to
 * Saver.DoRedeemCode.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIRedeemCode : MonoBehaviour
{
    public InputField input;
    bool focus;
    string redeemCode;//用户输入的兑换码
    public void InIt()
    {
        input.text = "";
    }

    private void Update()
    {
        if (focus != input.isFocused)
        {
            if (focus == false)
            {
                redeemCode = input.text;
            }
            else
            {
                redeemCode = input.text;
            }
        }
        // Text typed after the last focus change is not yet in redeemCode; OK uses the value
        // captured when focus last changed.
        focus = input.isFocused;
    }
    public void OnClickOk()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        if (redeemCode == null || redeemCode == "")
        {
            TipsEffectArgs tipsEffectArgs = new TipsEffectArgs();
            tipsEffectArgs.tipsInfo = "输入不能为空";
            MVC.SendEvent("E_TipsEffect", tipsEffectArgs);
            return;
        }
        if (UnityEngine.PlayerPrefs.GetString("TempRedeemCode") == redeemCode)
        {
            TipsEffectArgs tipsEffectArgs = new TipsEffectArgs();
            tipsEffectArgs.tipsInfo = "请不要重复输入";
            MVC.SendEvent("E_TipsEffect", tipsEffectArgs);
            return;
        }
        // The code is stored before the redeem call, so an identical code is refused next time
        // whatever the outcome.
        UnityEngine.PlayerPrefs.SetString("TempRedeemCode", redeemCode);
        Saver.DoRedeemCode(redeemCode);
    }
}
