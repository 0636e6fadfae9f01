/*
 * Boots the game from fresh preferences that hold a preset coin balance, then checks the menu it
 * lands in. It covers the static tables, the saved coins, the registered views, the level 0 meshes
 * and player spawn, the menu music and the moving sea.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsToTheMenu()
    {
        Play.NewPrefs();
        PlayerPrefs.SetInt("S_Coins", 123);
        Play.Start(PlayerPrefs.FilePath);

        Assert.Equal(5, Game.Instance.StaticData.CarInfo.Count);
        Assert.Equal(-60, Game.Instance.StaticData.CarInfo[3].price);
        Assert.Equal("DailyMission", Game.Instance.StaticData.TaskInfo[1].name);
        Assert.Equal(123, Play.Model.Coin);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(16, MVC.Views.Count);

        // Level 0: 41 floor cells (floors and the cells under the items and the player), 38 blocks.
        Level level = LevelAsset.LoadFromAsset(0);
        // Every grid character other than '*' counts as floor. The floor mesh holds four vertices
        // per such cell, and the block mesh four per remaining cell of the 70 the test assumes.
        int floors = level.data.Cast<char>().Count(c => c != '*');
        Assert.Equal(floors * 4, GameObject.FindGameObjectWithTag("Floor").GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.Equal((70 - floors) * 4, GameObject.FindGameObjectWithTag("Block").GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Coin"));
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // Expected x is 3*4-14 = -2 and z is 1*4-20 = -16; comparing formatted text ignores float
        // error below display precision.
        Assert.Equal(new Vector3(3 * 4 - 14, 2, 1 * 4 - 20).ToString(), player.position.ToString());
        Assert.Equal(GameState.Default, Game.Instance.gState);

        Assert.True(Play.View<UIStart>().gameObject.activeSelf);
        AudioSource music = Game.Instance.gameObject.GetComponents<AudioSource>()[0];
        Assert.True(music.isPlaying);
        Assert.Equal("bg_music", music.clip.name);
        Assert.True(Saver.GetCarOwn(0));

        Mesh sea = GameObject.FindGameObjectWithTag("Sea").GetComponent<MeshFilter>().mesh;
        float[] before = sea.vertices.Select(v => v.y).ToArray();
        // The sea must change within 0.3 s while every vertex height stays between 0 and 1.
        Engine.Step(0.3f);
        float[] after = sea.vertices.Select(v => v.y).ToArray();
        Assert.NotEqual(before, after);
        Assert.All(after, y => Assert.InRange(y, 0f, 1f));
    }
}
