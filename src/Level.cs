using UnityEngine;

/// <summary>
/// 地图类
/// </summary>
public class Level 
{
	
	// 地图宽高
	public int width;
	/// <summary>
	/// length is the row count, and the first index into data.
	/// </summary>
	public int length;

	// 不是（目前）
	public int offset_x;
	public int offset_z;
    //奖杯数量
    public int cupNum;
	// 车子朝向（目前固定朝上）
	public int origin_direction;

    //关卡模式
    public int levelMode;

	// 记录地图上每个tile的类型
	public char[,] data;

    //line3 记录每一格高度
    public float[,] height;

    //记录有宝石的地方指定颜色
    public int[,] gemParticleIndex;
}
