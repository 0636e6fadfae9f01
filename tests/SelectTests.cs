/*
 * Checks the level select. It opens on the page of the furthest reached level and shows the lock,
 * cup and time on each button. It also checks paging within bounds, the floor texture swapped per
 * page, and that advanced mode stays locked until 12 easy levels are done.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectTests
{
    [Fact]
    public void TheLevelSelectOpensOnTheFurthestMapAndPages()
    {
        Play.NewPrefs();
        Saver.SetEasyProgress(14);
        Saver.SetLevelCupToEasy(13);
        Saver.SetLevelCompleteTimeToEasy(13, 12.5f);
        Play.Start(PlayerPrefs.FilePath);
        UIStart start = Play.View<UIStart>();
        start.OnClickEasy();
        Engine.Step(0.5f);
        Assert.False(start.gameObject.activeSelf);

        UISelectLevel select = Play.View<UISelectLevel>();
        Map map = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>().map;
        // Easy progress of 14 lies on page 2, which holds levels 13 to 24 at 12 levels per page.
        Assert.Equal(2, select.LevelPage);
        Assert.Same(map.tex_floor_world[1], map.mat_floor.mainTexture);
        Button[] buttons = System.Array.ConvertAll(select.levelBtns, b => b.GetComponent<Button>());
        // Buttons 0 to 2 are levels 13 to 15 and are open; level 16 is beyond progress and locked.
        Assert.Equal(new[] { true, true, true, false }, new[] { buttons[0].interactable, buttons[1].interactable, buttons[2].interactable, buttons[3].interactable });
        Assert.Equal("13", Play.Find(buttons[0], "text_level").GetComponent<Text>().text);
        Assert.Same(select.img_cup_full, Play.Find(buttons[0], "img_cup").GetComponent<Image>().sprite);
        Assert.Same(select.img_cup_empty, Play.Find(buttons[1], "img_cup").GetComponent<Image>().sprite);
        // The saved 12.5 s shows as 12:50.
        Assert.Equal("12:50", Play.Find(buttons[0], "text_timer").GetComponent<Text>().text);

        // Page 1 has no previous-page button, and four steps forward reach page 5, the last page.
        select.ChangeLevelPage(false);
        Assert.False(select.btn_prePage.activeSelf);
        for (int i = 0; i < 4; i++)
        {
            select.ChangeLevelPage(true);
        }
        Assert.Equal(5, select.LevelPage);
        Assert.False(select.btn_nextPage.activeSelf);
        Assert.True(select.btn_prePage.activeSelf);
        Assert.Same(map.tex_floor_world[4], map.mat_floor.mainTexture);
        Assert.False(buttons[0].interactable);

        select.OnClickBack();
        Engine.Step(0.5f);
        Assert.False(select.gameObject.activeSelf);
        Assert.True(start.gameObject.activeSelf);
        // Leaving the select restores the first floor texture.
        Assert.Same(map.tex_floor_world[0], map.mat_floor.mainTexture);

        start.OnClickDifficulty();
        Engine.Step(0.5f);
        Assert.Equal(DifficultyMode.Difficulty, Play.Model.gameDifficulty);
        Assert.True(select.gameObject.activeSelf);
        // Advanced progress is still 0, so only its first level is open.
        Assert.Equal(1, select.LevelPage);
        Assert.True(buttons[0].interactable);
        Assert.False(buttons[1].interactable);
    }

    [Fact]
    public void AdvancedModeStaysLockedBeforeTwelveEasyLevels()
    {
        Play.Start();
        Play.View<UIStart>().OnClickDifficulty();
        Engine.Step(0.1f);
        Assert.False(Play.View<UISelectLevel>().gameObject.activeSelf);
        Assert.Equal(DifficultyMode.Easy, Play.Model.gameDifficulty);
        // With no progress, the click shows the unlock tip and the mode stays Easy.
        Assert.Equal("通关普通模式12关后解锁", Play.TipText());
    }
}
