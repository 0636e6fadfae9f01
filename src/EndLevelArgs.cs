/*
 * Carries a level's result: its ID, cup and success flags, and stars earned.
 */
using UnityEngine;

public class EndLevelArgs
{
	public int LevelID;
	public bool IsGotCup;
	public bool IsSuccess;
	public int GetStarNum;	//获得星星个数
}
