/*
 * Describes one flight of gold or diamonds: its count, its start point, and a destination given as
 * a position or an object.
 */
using UnityEngine;


public class GoldFlyArgs
{
	public bool IsGold;		//判断是否为金币，false时为钻石
	public int num;			//发送道具数量
	public Vector3 startPos;//起点
	public Vector3 targetPos;//目标坐标,若为空则使用target的坐标
	public GameObject target;//目标对象(有时是target为空，但实际坐标为离屏状态)
}
