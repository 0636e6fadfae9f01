/*
 * Loads three CSV TextAssets from Resources into static nested dictionaries and reads typed values
 * out of them. Init fills each table once. LoadData turns the header row into column keys and each
 * later row into a column-to-cell dictionary keyed by that row's first cell. The Get methods turn
 * an int into that key, look up one column and parse it. The tables are shared static state, so
 * Init must run before any getter, and ReleaseData clears them so the next Init reloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataTools
{
    // csv数据表格的根路径
    private const string path = "Assets/Game/Resources/Data/";

    // 加载储存所有表格的字典
    public static Dictionary<string,Dictionary<string, string>> dataPlayerInfo;
    public static Dictionary<string,Dictionary<string, string>> dataCarInfo;
    public static Dictionary<string,Dictionary<string, string>> dataTaskInfo;


    // 加载数据表
    public static void Init()
    {
        // Each table loads only while it is null, so repeated Init calls reuse what is already
        // loaded; after ReleaseData they load again.
        if ( dataPlayerInfo == null )
        {
            dataPlayerInfo = LoadData( path , "PlayerInfo" );
        }
        if (dataCarInfo == null)
        {
            dataCarInfo = LoadData( path , "CarInfo" );
        }
        if (dataTaskInfo == null)
        {
            dataTaskInfo = LoadData( path , "TaskInfo" );
        }
    }

    // 释放数据表所占内存
    public static void ReleaseData()
    {
        // A getter called after this and before the next Init throws NullReferenceException on the
        // null table.
        dataPlayerInfo = null;
        dataCarInfo = null;
        dataTaskInfo = null;
    }

    // 读取 CSV文件，并将其转成字典 
    public static Dictionary<string, Dictionary<string,string>> LoadData(string  sPath, string sName )
    {
        // Example: header ID,Name,Price and row 1,A,100 give dataInfo["1"] = {ID:"1", Name:"A",
        // Price:"100"}.
        Dictionary<string,Dictionary<string,string>> dataInfo = new  Dictionary<string,Dictionary<string,string>>();

        // 读取文件 
        string[] strBlock = ( Resources.Load( "Data/" + sName ,typeof(TextAsset))).ToString().Split(new char[] {'\r', '\n'});

        // 文件各行内容存放数组
        string[] strLists = null;

        // 单行内容存放字典
        Dictionary<string,string> dataTemp = null;

        // Lines are split on '\r' and '\n', so Windows line ends leave no '\r' in a cell, and cells
        // on every ','; a cell cannot hold a comma or a line break.
        for (int index = 0; index < strBlock.Length; index++)
        {
            string strLine=strBlock[index];

            // 过滤长度异常的行，如换行等
            if( strLine == null || strLine == "" ||strLine.Length < 3 ) continue;

            // Only the line at position 0 is read as the header, and lines under 3 characters are
            // skipped before this test. Blank lines between rows are therefore harmless, but the
            // header must be the very first line.
            if( index == 0 ) // 第一行为表头
            {
                // 计算列数
                int count = ( strLine.Split(new char[] {','}) ).Length ;
                // strLists maps each column position to its column name for every data row that
                // follows.
                strLists = new string[count];
                // 按列名填入数组
                for (int i = 0; i < count; i++)
                {
                    strLists[i] = ( strLine.Split(new char[] {','}) )[i];
                }
            }
            else if(index >= 1 ) 
            {
                // 第二行为数值，根据表头标题和数值创建，并添加到列表中返回，列表 = {字典1， 字典2， 字典3 ...}
                
                // 计算数值的个数
                int count = ( strLine.Split( new char[] {','}) ).Length ;
                // Each row gets a fresh inner dictionary. A row with more cells than the header
                // runs past strLists and throws IndexOutOfRangeException. A row with fewer cells
                // just lacks those keys, and later getters then throw KeyNotFoundException.
                dataTemp = new Dictionary<string, string>();
                // 按数值的顺序创建字典 
                for (int i = 0; i < count; i++)
                {
                    // Add throws ArgumentException if two header columns share a name, and the
                    // outer Add after this loop does the same if two rows share a first cell.
                    dataTemp.Add( strLists[i], (strLine.Split(new char[] {','})[i]));   
                }
                // 将字典储存到数据表中
                dataInfo.Add( ( strLine.Split(new char[] {','}) )[0], dataTemp);
            } 
        }
        return dataInfo;
    }

    // 以下方法为读取各数据表
    public static int GetPlayerListLength()
    {
        // Count is the number of data rows, because the header row is never stored.
        return DataTools.dataPlayerInfo.Count;
    }

    /// <summary>
    /// index becomes the row key, so it names a first-cell value rather than a position; 2 reads
    /// the row whose first cell is "2", and a missing key throws KeyNotFoundException.
    /// </summary>
    public static int GetPlayerID(int index)
    {
        // int.Parse throws FormatException on an empty or non-numeric cell.
        return int.Parse(DataTools.dataPlayerInfo[index.ToString()]["ID"].ToString());
    }

    public static string GetPlayerName(int index)
    {
        return DataTools.dataPlayerInfo[index.ToString()]["Name"].ToString();
    }

    public static int GetPlayerPrice(int index)
    {
        return int.Parse(DataTools.dataPlayerInfo[index.ToString()]["Price"].ToString());
    }

    public static int GetCarListLength()
    {
        return DataTools.dataCarInfo.Count;
    }

    public static int GetCarID(int index)
    {
        return int.Parse(DataTools.dataCarInfo[index.ToString()]["ID"].ToString());
    }

    public static string GetCarName(int index)
    {
        return DataTools.dataCarInfo[index.ToString()]["Name"].ToString();
    }

    public static int GetCarPrice(int index)
    {
        return int.Parse(DataTools.dataCarInfo[index.ToString()]["Price"].ToString());
    }

    /// <summary>
    /// Level is returned as raw text, not parsed.
    /// </summary>
    public static string GetCarLevel(int index)
    {
        return DataTools.dataCarInfo[index.ToString()]["Level"].ToString();
    }

    public static int GetCarBlood(int index)
    {
        return int.Parse(DataTools.dataCarInfo[index.ToString()]["Blood"].ToString());
    }

    public static int GetCarFuel(int index)
    {
        return int.Parse(DataTools.dataCarInfo[index.ToString()]["Fuel"].ToString());
    }

    // 车辆加速度
    public static float GetCarAddSpeed(int index)
    {
        // float.Parse reads with the current culture's number format, so the decimal separator in
        // the sheet must match it.
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["AddSpeed"].ToString());
    }

    public static float GetCarSubSpeed(int index)
    {
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["SubSpeed"].ToString());
    }

    public static float GetCarMaxSpeed(int index)
    {
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["MaxSpeed"].ToString());
    }

    public static float GetCarMinSpeed(int index)
    {
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["MinSpeed"].ToString());
    }

    public static float GetCarFriction(int index)
    {
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["Friction"].ToString());
    }

    // 车辆旋转角度
    public static float GetCarTurnSpeed(int index)
    {
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["TurnSpeed"].ToString());
    }

    // 车辆最大旋转角度
    public static float GetCarMaxTurnSpeed(int index)
    {
        return float.Parse(DataTools.dataCarInfo[index.ToString()]["MaxTurnSpeed"].ToString());
    }

    public static int GetTaskListLength()
    {
        return DataTools.dataTaskInfo.Count;
    }

    public static int GetTaskID(int index)
    {
        return int.Parse(DataTools.dataTaskInfo[index.ToString()]["ID"].ToString());
    }

    public static string GetTaskName(int index)
    {
        // The task table's headers are matched by their exact text, so renaming a header in the
        // sheet breaks these lookups.
        return DataTools.dataTaskInfo[index.ToString()]["名字"].ToString();
    }

    public static string GetTaskInfo(int index)
    {
        return DataTools.dataTaskInfo[index.ToString()]["任务描述"].ToString();
    }

    public static int GetTaskProgress(int index)
    {
        return int.Parse(DataTools.dataTaskInfo[index.ToString()]["任务进度目标"].ToString());
    }

    public static int GetTaskAwardType(int index)
    {
        return int.Parse(DataTools.dataTaskInfo[index.ToString()]["奖励类型"].ToString());
    }

    public static string GetAwardIcon(int index)
    {
        return DataTools.dataTaskInfo[index.ToString()]["奖励物品图标"].ToString();
    }

    public static string GetTaskAwardNum(int index)
    {
        // Returned unparsed as a string, unlike the other numeric-looking task values.
        return DataTools.dataTaskInfo[index.ToString()]["奖励物品"].ToString();
    }

    public static int GetTaskHonor(int index)
    {
        return int.Parse(DataTools.dataTaskInfo[index.ToString()]["奖励荣誉"].ToString());
    }

}
