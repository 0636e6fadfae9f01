/*
 * Bundles one task's ID, text, icon, progress value against its maximum, and reward strings.
 */
using UnityEngine;

/// <summary>
/// 任务抽屉传入参数
/// </summary>
public class TaskArgs
{
	public int taskID;
	public string taskInfo;
	public Sprite icon;
	public int value;
	public int maxValue;
	public string awardNum;
	public string honor;

}
