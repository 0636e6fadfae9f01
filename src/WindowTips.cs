/*
 * A confirm dialog: Init shows it with a pop-in scale and wires the confirm button to send the
 * given event name and BuyId, while Hide shrinks it and then deactivates it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 通用格式提示窗口
/// </summary>
public class WindowTips : MonoBehaviour
{
    [SerializeField]
    private Text txt_tipsInfo;
    [SerializeField]
    private Button Btn_Sure;
    public GameObject plane;

    public void Init(WindowTipsArgs e)
    {
        gameObject.SetActive(true);
        plane.transform.localScale = Vector3.one;
        // From() makes the tween run from zero up to the scale just set, so the panel pops to full
        // size over 0.36 seconds.
        plane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).From().SetEase(Ease.OutBack);
        txt_tipsInfo.text = e.tipsInfo;
        // Clearing old listeners first keeps a reused window from also sending the events of
        // earlier Init calls.
        Btn_Sure.onClick.RemoveAllListeners();
        Btn_Sure.onClick.AddListener(() => { OnClickSure(e.eventName, e.BuyId); });
    }

    private void OnClickSure(string str, int id)
    {
        Hide();
        Singleton<Sound>.Instance.PlayEffect("sfx_click");
        MVC.SendEvent(str, id);
    }

    public void Hide()
    {
        Singleton<Sound>.Instance.PlayEffect("sfx_click");
        plane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).SetEase(Ease.InQuart).OnComplete(CloseWindowTipsPlane);
    }

    private void CloseWindowTipsPlane()
    {
        gameObject.SetActive(false);
    }
}
