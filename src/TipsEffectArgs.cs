/*
 * Holds a tip's resource icon, count text and message, with IsGold defaulting to true.
 */
using UnityEngine;


public class TipsEffectArgs
{
	public bool IsGold=true;   //判断是否为金币，false时为钻石
	public Sprite img_resIcon;
	public string resCount;
	public string tipsInfo;
}
