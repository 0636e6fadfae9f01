/*
 * Checks the data loaders. DataTools splits CSV text into rows keyed by their first cell, and
 * StaticData turns those rows into typed records. LevelAsset reads a level grid, and every shipped
 * level must be playable by a flood fill from its player cell. Assets are registered on a reset
 * engine under their Data paths before loading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void DataToolsKeysRowsByTheirFirstCellAndStaticDataTypesThem()
    {
        Engine.Reset();
        Engine.RegisterPrefab("Data/Probe", new TextAsset("ID,Name,Price\n1,A,100\n\n2,B,-5\nx\n"));
        var table = DataTools.LoadData("", "Probe");
        // The blank line, the one-cell row and the trailing newline give no rows. Values stay
        // strings, as the "-5" shows.
        Assert.Equal(new[] { "1", "2" }, table.Keys);
        Assert.Equal("-5", table["2"]["Price"]);
        Engine.RegisterPrefab("Data/ProbeCrlf", new TextAsset("ID,Name\r\n1,A\r\n"));
        // With CRLF endings, neither the header's last name nor the row's last value keeps a
        // carriage return.
        Assert.Equal("A", DataTools.LoadData("", "ProbeCrlf")["1"]["Name"]);

        Play.Start();
        CarInfo car = Game.Instance.StaticData.CarInfo[2];
        Assert.Equal(2, car.id);
        Assert.Equal("B", car.level);
        Assert.Equal(0.986f, car.friction);
        TaskInfo medal = Game.Instance.StaticData.TaskInfo[3];
        Assert.Equal(2, medal.awardType);
        Assert.Equal(1, medal.awardHonor);
    }

    [Fact]
    public void LevelAssetReadsRowsBottomUpKeepsFirstCharsAndIsEmptyForAMissingFile()
    {
        Engine.Reset();
        Engine.RegisterPrefab("Data/Levels/level999", new TextAsset("2,3,1,8,2\r\nab,c\r\nd,e\r\nfg,h\r\n"));
        // The first line holds the sizes and mode: width 2, length 3, mode 2. Grid lines are read
        // from the bottom, so "fg,h" becomes row 0 and "ab,c" row 2. Each cell keeps only its
        // first character.
        Level level = LevelAsset.LoadFromAsset(999);
        Assert.Equal(2, level.width);
        Assert.Equal(3, level.length);
        Assert.Equal(2, level.levelMode);
        Assert.Equal('f', level.data[0, 0]);
        Assert.Equal('h', level.data[0, 1]);
        Assert.Equal('a', level.data[2, 0]);

        // A missing level gives an empty Level with width 0 and null data rather than throwing.
        Level missing = LevelAsset.LoadFromAsset(998);
        Assert.Equal(0, missing.width);
        Assert.Null(missing.data);
    }

    [Fact]
    public void EveryShippedLevelHasAPlayerAndAReachableGoal()
    {
        Engine.Reset();
        // Levels 0 to 60 plus challenge levels 101 to 105, 66 in all.
        foreach (int id in Enumerable.Range(0, 61).Concat(Enumerable.Range(101, 5)))
        {
            Level level = LevelAsset.LoadFromAsset(id);
            Assert.True(level.width > 0, "level" + id);
            var cells = new List<(int, int)>();
            for (int r = 0; r < level.length; r++)
            {
                for (int c = 0; c < level.width; c++)
                {
                    if (level.data[r, c] == 'p')
                    {
                        cells.Add((r, c));
                    }
                }
            }
            Assert.Single(cells);
            var seen = new HashSet<(int, int)>(cells);
            // Breadth-first fill: cells doubles as the queue and grows while it is walked. It
            // moves through the four neighbours and stops at '*' or the grid edge, and seen keeps
            // each cell from being queued twice.
            for (int i = 0; i < cells.Count; i++)
            {
                var (r, c) = cells[i];
                foreach (var (nr, nc) in new[] { (r + 1, c), (r - 1, c), (r, c + 1), (r, c - 1) })
                {
                    if (nr >= 0 && nc >= 0 && nr < level.length && nc < level.width && level.data[nr, nc] != '*' && seen.Add((nr, nc)))
                    {
                        cells.Add((nr, nc));
                    }
                }
            }
            int stars = cells.Count(p => level.data[p.Item1, p.Item2] == 'c');
            bool end = cells.Any(p => level.data[p.Item1, p.Item2] == 'E');
            // Mode 1 levels need at least cupNum reachable stars; every other mode needs a
            // reachable 'E'.
            Assert.True(level.levelMode == 1 ? stars >= level.cupNum : end, "level" + id);
            // Levels above 100 must be mode 3, and every mode must be positive; for level 5, any
            // positive mode passes.
            Assert.True(level.levelMode == (id > 100 ? 3 : level.levelMode) && level.levelMode > 0, "level" + id);
        }
    }
}
