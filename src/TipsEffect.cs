/*
 * Shows a floating tip. Init activates it and sets the message; when a resource count is given, it
 * appends the count and shows a coin or gem icon chosen by IsGold. Update then moves it upward
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 向上飘出界面
/// </summary>
public class TipsEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject resItem;
    [SerializeField]
    private Text txt_tipsInfo;

    public void Init(TipsEffectArgs e)
    {
        gameObject.SetActive(true);
        if (e.tipsInfo != null)
            txt_tipsInfo.text = e.tipsInfo;
        else txt_tipsInfo.text = "";

        if (e.resCount != null)
        {
            resItem.gameObject.SetActive(true);
            txt_tipsInfo.text += e.resCount;
        }
        else
        {
            resItem.gameObject.SetActive(false);
        }

        if (e.IsGold)
        {
            resItem.GetComponent<Image>().overrideSprite = Resources.Load("UI/img_coin", typeof(Sprite)) as Sprite;
        }
        else
        {
            resItem.GetComponent<Image>().overrideSprite = Resources.Load("UI/img_gem", typeof(Sprite)) as Sprite;
        }

    }


    void Update()
    {
        // Translate works in local space and moves the tip 15 × 4 = 60 units per second,
        // independent of frame rate.
        transform.Translate(new Vector2(0, 15) * Time.deltaTime * 4);
    }
}
