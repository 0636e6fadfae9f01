/*
 * Plain holder for one task row, which StaticData fills and keys by id.
 */
using UnityEngine;
public class TaskInfo
{
	public int id;
	public string name;
	public string taskInfo;
	public int taskGoalProgress;
	public string awardNum;
	public int awardType;
    public int awardHonor;
    public string awardIcon;
}
