/*
 * Holds tip text, a purchase ID and an event name string.
 */
using UnityEngine;

/// <summary>
/// 购买TIps窗口中传递的参数对象
/// </summary>
public class WindowTipsArgs
{   
	public string tipsInfo;
	public int BuyId;
    public string eventName;
}
