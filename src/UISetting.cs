/*
 * Runs a settings panel that turns background and effect sound on or off, switches between three
 * sub-panels (settings, about, redeem code), and reacts to events from the rest of the game. The
 * "E_Setting" event opens or closes the whole view. Each switch between sub-panels shrinks the
 * current one to zero, and when that tween completes it deactivates that panel, activates the next
 * and grows it from zero. The sound toggles store their state through Saver and set the matching
 * volume. The button sprites show that saved state both in Start and after each click.
 */
using UnityEngine;
using DG.Tweening;

public class UISetting : View
{
	public GameObject setting;
	public GameObject aboutUs;
	public GameObject RedeemCode;
	public GameObject btn_aboutUs;
	public GameObject btn_share;
	public GameObject shareTips;
	public GameObject but_EffectSound;
	public GameObject but_BgSound;

	public UnityEngine.UI.Text txt_versionName;

	/// <summary>
	/// Opening uses the shared tween time from Consts, while closing always takes a fixed 0.28
	/// seconds.
	/// </summary>
	private float openTime = Consts.DOTweenTime;
	private float closeTime = 0.28f;
	/// <summary>
	/// Cached so ES_ChannelName can rebuild the label; if the channel arrives first, the label
	/// shows an empty version.
	/// </summary>
	private string version = "";
	/// <summary>
	/// Indexed by redeem result minus one, so result 3 gives gemsNum[2] = 380; results 1 and 5 both
	/// give 60.
	/// </summary>
	private int[] gemsNum = new int[]{ 60, 198, 380, 888, 60 };

	public override string Name
	{
		get
		{
			return "V_UISetting";
		}
	}

	void Start()
	{
		// On Android the about button starts hidden, and the ES_OpenAboutUs event can later show
		// it again.
		if(Application.platform==RuntimePlatform.Android)
		{
			btn_aboutUs.SetActive(false);
			Saver.SwitchAboutUs();
		}
		// The background button uses the plain sprites and the effect button uses the "1"-suffixed
		// ones, matching the click handlers below.
		if (Saver.GetSwitchOfBgSound ()) {
			but_BgSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_on", typeof(Sprite)) as Sprite;
		} else {
			but_BgSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_off", typeof(Sprite)) as Sprite;
		}

		if (Saver.GetSwitchOfEffectSound ()) {
			but_EffectSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_on1", typeof(Sprite)) as Sprite;
		} else {
			but_EffectSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_off1", typeof(Sprite)) as Sprite;
		}
	}

	public void Show()
	{
		gameObject.SetActive (true);
		setting.SetActive(true);
		aboutUs.SetActive (false);
		RedeemCode.SetActive (false);

		// Hide and the panel swaps leave the scale at zero, so it is reset to one first; From()
		// then animates from zero up to this scale.
		setting.transform.localScale = Vector3.one;

		setting.transform.DOScale (Vector3.zero, openTime).From ().SetEase (Ease.OutBack);
	}

	public void Hide()
	{
		// Any panel that is active is shrunk, and each calls CloseView when done, so closing works
		// from whichever sub-panel is showing.
		if(setting.activeSelf)
		{
			setting.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(CloseView);
		}

		if (aboutUs.activeSelf) {
			aboutUs.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(CloseView);
		}

		if (RedeemCode.activeSelf) {
			RedeemCode.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(CloseView);
		}
	}

	void CloseView()
	{
		gameObject.SetActive(false);
	}

	public void OnClickBack()
	{
		Game.Instance.Sound.PlayEffect("sfx_click");
		// Sends E_Setting, the same event HandleEvent uses to toggle this view.
		SendEvent("E_Setting", null);
	}

	public void OnClickEffectSound()
	{
		Sound.Instance.PlayEffect ("sfx_click");
		// Flips the stored switch, writing 0 or 1, sets the effect volume to 0 or 1 to match, and
		// swaps the sprite.
		if (Saver.GetSwitchOfEffectSound ()) {
			Saver.SetSwitchOfEffectSound (0);
			Game.Instance.Sound.EffectVolume = 0.0f;

			but_EffectSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_off1", typeof(Sprite)) as Sprite;

		} else {
			Saver.SetSwitchOfEffectSound (1);
			Game.Instance.Sound.EffectVolume = 1.0f;

			but_EffectSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_on1", typeof(Sprite)) as Sprite;
		}
	}

	public void OnClickBgSound()
	{
		Sound.Instance.PlayEffect ("sfx_click");
		// Same flip as the effect toggle, applied to background volume.
		if (Saver.GetSwitchOfBgSound ()) {
			Saver.SetSwitchOfBgSound (0);
			Game.Instance.Sound.BgVolume = 0.0f;

			but_BgSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_off", typeof(Sprite)) as Sprite;

		} else {
			Saver.SetSwitchOfBgSound (1);
			Game.Instance.Sound.BgVolume = 1.0f;

			but_BgSound.GetComponent <UnityEngine.UI.Image> ().overrideSprite = Resources.Load ("UI/btn_sound_on", typeof(Sprite)) as Sprite;
		}
	}

	public void OnClickAboutUs()
	{
		Sound.Instance.PlayEffect ("sfx_click");

		// Return values are unused here; the label is filled from the ES_VersionName and
		// ES_ChannelName events handled below.
		Saver.GetVersionName ();
		Saver.GetChannelName ();

		setting.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(OpenAboutUs);
	}

	private void OpenAboutUs()
	{
		setting.SetActive (false);
		aboutUs.SetActive (true);
		aboutUs.transform.localScale = Vector3.one;
		aboutUs.transform.DOScale (Vector3.zero, openTime).From ().SetEase (Ease.OutBack);
	}

	public void OnClickAboutUsBack()
	{
		Sound.Instance.PlayEffect ("sfx_click");
		aboutUs.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(CloseAboutUsPlane);
	}

	private void CloseAboutUsPlane()
	{
		aboutUs.SetActive (false);
		setting.SetActive (true);
		setting.transform.localScale = Vector3.one;
		setting.transform.DOScale (Vector3.zero, openTime).From ().SetEase (Ease.OutBack);
	}

	public void SkipQQChat()
	{
		Sound.Instance.PlayEffect ("sfx_click");
		Saver.SkipQQChat ();
	}

	public void OnClickRedeemCode()
	{
		Sound.Instance.PlayEffect ("sfx_click");
		setting.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(OpenRedeemCode);
	}

	private void OpenRedeemCode()
	{
		setting.SetActive (false);
		RedeemCode.SetActive (true);
		// InIt runs after activation and before the grow tween starts.
		RedeemCode.GetComponent<UIRedeemCode> ().InIt ();

		RedeemCode.transform.localScale = Vector3.one;
		RedeemCode.transform.DOScale (Vector3.zero, openTime).From ().SetEase (Ease.OutBack);
	}

	public void OnClickCodePlaneBack()
	{
		Sound.Instance.PlayEffect ("sfx_click");
		RedeemCode.transform.DOScale (Vector3.zero, closeTime).SetEase (Ease.InQuart).OnComplete(CloseRedeemPlane);
	}

	private void CloseRedeemPlane()
	{
		RedeemCode.SetActive (false);
		setting.SetActive (true);
		setting.transform.localScale = Vector3.one;
		setting.transform.DOScale (Vector3.zero, openTime).From ().SetEase (Ease.OutBack);
	}

	public override void UnRegisterEvents ()
	{
		// Must name the same events that RegisterEvents adds.
		AttentionEvents.Remove("E_Setting");
		AttentionEvents.Remove("ES_VersionName");
		AttentionEvents.Remove("ES_ChannelName");
		AttentionEvents.Remove("ES_RedeemCode");
		AttentionEvents.Remove("ES_RedeemCodeErr");
		AttentionEvents.Remove("ES_OpenAboutUs");
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add("E_Setting");
		AttentionEvents.Add("ES_VersionName");
		AttentionEvents.Add("ES_ChannelName");
		AttentionEvents.Add("ES_RedeemCode");
		AttentionEvents.Add("ES_RedeemCodeErr");
		AttentionEvents.Add("ES_OpenAboutUs");
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case "E_Setting":
			// The view stays active while the close tween runs, so a second E_Setting during
			// closing calls Hide again instead of Show.
			if (gameObject.activeSelf) {
				Hide ();
			} else {
				Show ();
			}
			break;
		case "ES_VersionName":
			// Calls data.ToString(), so a null payload throws here.
			version = data.ToString ();
			txt_versionName.text = "版本号："+version;
			break;
		case "ES_ChannelName":
			string updateChannel = data.ToString ();
			txt_versionName.text = "版本号：" + version + "(" + updateChannel + ")";
			break;
		case "ES_RedeemCode":
			// Unboxes the payload, so it must be a boxed int. Only 1 to 5 pass the check, and any
			// other value is ignored.
			int num = (int)data;
			if (num > 0 && num < 6) {
				int gems = gemsNum[num-1];
				TipsEffectArgs tipsEff = new TipsEffectArgs ();
				tipsEff.tipsInfo = "兑换成功，获得";
				tipsEff.resCount = gems.ToString ();
				tipsEff.IsGold = false;
				// The tip is sent before the gems are added. With IsGold false, the count is
				// marked as not gold.
				SendEvent ("E_TipsEffect", tipsEff);
				Game.Instance.UpdateGems (gems);
			}
			break;
		case "ES_RedeemCodeErr":
			string tips = data.ToString ();
			// Unlike a successful redeem, the error tip carries only the message and no count.
			TipsEffectArgs err = new TipsEffectArgs ();
			err.tipsInfo = tips;
			SendEvent ("E_TipsEffect", err);
			break;
		case "ES_OpenAboutUs":
			btn_aboutUs.SetActive (true);
			break;
		default:
			break;
		}

	}
}
