/*
 * Holds a medal name with the start and end points of its flight.
 */
using UnityEngine;


public class MedalFlyArgs
{
	public string name;		//奖章名称
	public Vector3 startPos;//起点
	public Vector3 targetPos;//目标坐标
}
