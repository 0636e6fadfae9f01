/*
 * Compile-time interface strings in English and Chinese, paired by suffix. Nothing here chooses
 * between them. The Chinese suffix is spelled CN on some constants and Cn on others, so names must
 * match exactly.
 */
using UnityEngine;

public class Locolization
{
    public const string text_levelInfo_goal_collect_EN = "Collect all stars";
    public const string text_levelInfo_goal_collect_CN = "收集所有的星星";

    public const string text_levelInfo_goal_rush_EN = "Reach the destination";
    public const string text_levelInfo_goal_rush_CN = "到达目标通关";

    public const string text_tutorial_slowDown_EN = "Use the frozen strawberrie to slow down";
    public const string text_tutorial_slowDown_CN = "使用冰冻草莓让你下个关的速度减慢";

    public const string text_giftIsReady_EN = "Free Gift";
    public const string text_giftIsReady_Cn = "获得免费礼品";

    public const string text_UnityAd_EN = "Earn Coins";
    public const string text_UnityAd_Cn = "看视频得金币";
    
}
