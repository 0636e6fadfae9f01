/*
 * Builds a Level from a text resource. A comma-separated header gives width, length, cup count,
 * direction and mode. The lines after it give one character per tile, read bottom-up into
 * data[row, column]. If the resource is missing, the Level keeps default fields and null data.
 */
using UnityEngine;

/// <summary>
/// 资源文件类，提供从资源文件加载出Level对象
/// </summary>
public class LevelAsset
{

    public static Level LoadFromAsset(int levelId)
    {

        Level level = new Level();
        // For example, levelId 7 loads Data/Levels/level7. Resources.Load returns null when no
        // such asset exists.
        TextAsset asset = Resources.Load("Data/Levels/level" + levelId, typeof(TextAsset)) as TextAsset;

        if (asset != null)
        {

            string content = asset.text;

            // 按行分隔
            string[] blocks = content.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

            // 文本配置中的行是从上到下则下标是从小到大
            // 逗号分隔的第一行是地图宽高
            string[] values = blocks[0].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            // 记录宽高到Level对象实例
            level.width = int.Parse(values[0]);
            level.length = int.Parse(values[1]);

            // 这两个目前没有使用，如果后期有需求可以去掉，这两个的作用是平移地图
            level.offset_x = -(int.Parse(values[0]) * 2);
            // Both offsets are minus twice the size, so width 5 and length 4 give offset_x -10 and
            // offset_z -8.
            level.offset_z = -(int.Parse(values[1]) * 2);
            //cupNum
            level.cupNum = int.Parse(values[2]);

            // 第4个值是小车朝向（这个版本没有使用这个属性）
            level.origin_direction = int.Parse(values[3]);

            //第5个值是关卡模式
            level.levelMode = int.Parse(values[4]);
            // 声明一个二维数组记录地图数据
            char[,] data = new char[level.length, level.width];

            // 一行一行开始分析
            for (int i = 0; i < level.length; i++)
            {
                // Row i is read from line length - i of the file, whose line 0 is the header.

                // 如果没有这行数据则跳出循环
                if (blocks.Length <= level.length - i)
                {
                    // Rows read from the highest line index downward. A file with too few grid
                    // lines therefore stops at row 0 and leaves every cell '\0'.
                    break;
                }


                // 此行数据
                string[] line = blocks[level.length - i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

                for (int j = 0; j < level.width; j++)
                {
                    if (line.Length <= j)
                    {
                        break;
                    }

                    // Only the first character of each cell is kept. Rows shorter than width leave
                    // their trailing cells '\0'.
                    data[i, j] = line[j][0];
                }

            }
            level.data = data;

        }
        return level;
    }
}
