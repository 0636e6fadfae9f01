/*
 * Carries the ID of the level to start and whether that run is slowed down.
 */
using UnityEngine;

public class StartLevelArgs  {
	public int LevelID;
	public bool SlowDown;	//标记本次是否减速
}
