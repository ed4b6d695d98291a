/*
 * Menu-flow tests, each starting from reset progress and typed commands: the first screen and its
 * music, the level list built from the saved level and rebuilt on each opening, locked against
 * open levels, Back, and More games from several windows with and without a URL. Assertions read
 * the windows and singletons directly, not the printed screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsOnlyTheMainMenuWithMenuMusic()
    {
        Game.Start();

        Assert.Same(UIRootCtrl.Instance.MainMenuWnd, Game.Shown());
        Assert.True(SoundCtrl.Instance.MenuMusic.isPlaying);
        Assert.False(SoundCtrl.Instance.GameMusic.isPlaying);
    }

    [Fact]
    public void LevelListOpensLevelsUpToTheSavedOneAndIsRebuiltOnEachOpening()
    {
        Game.Start(savedLevel: 1);
        Game.Play("click Start");

        Assert.Same(UIRootCtrl.Instance.LevelSelectWnd, Game.Shown());
        GridItemSetuper[] items = Items();
        Assert.Equal(new[] { "1", "2", "3" }, items.Select(i => i.LevelNumLabel.text));
        // With SavedLevel 1, the first two entries are enabled and the third is locked, with its
        // blocked sprite active.
        Assert.Equal(new[] { true, true, false }, items.Select(i => i.ButtonToLoadLevel.enabled));
        Assert.Equal(new[] { false, false, true }, items.Select(i => i.BlockedSprite.activeSelf));

        Game.Play("click Back", "click Start");

        Assert.Equal(3, Items().Length);
        // The first entry after reopening is not among the earlier ones, so the list is built from
        // new copies each time.
        Assert.DoesNotContain(Items()[0], items);
    }

    static GridItemSetuper[] Items()
    {
        Transform grid = UIRootCtrl.Instance.LevelSelectWnd.GetComponent<LevelListBuilder>().uiGrid.transform;
        // Only active grid children count, in grid order; the inactive template sits outside the
        // grid.
        return grid.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<GridItemSetuper>()).ToArray();
    }

    [Fact]
    public void OpenLevelStartsWithAnAdWhileALockedOneDoesNothing()
    {
        Game.Start(savedLevel: 1);
        Game.Play("click Start");

        // The locked entry is still found by its label, but its disabled button sends nothing, so
        // no ad shows and the level list stays.
        string locked = Game.Play("click 3");
        Assert.Same(UIRootCtrl.Instance.LevelSelectWnd, Game.Shown());
        Assert.DoesNotContain("interstitial", locked);
        Assert.False(LevelCtrl.Instance.IsNowPlaying());

        string log = Game.Play("click 2");

        Assert.Contains("interstitial shown", log);
        Assert.Same(UIRootCtrl.Instance.GamePlayWnd, Game.Shown());
        Assert.Equal("2", LevelCtrl.Instance.CurrentLevelTextGUI.text);
        Assert.True(LevelCtrl.Instance.ResetLevelButton.activeSelf);
        Assert.True(LevelCtrl.Instance.IsNowPlaying());
        Vector3 start = Motorcycle_Controller.Instance.transform.position;
        // Level 2 uses the second start point, (0, 0, 20), from Build's spacing of 20 times i.
        Assert.Equal((0f, 0f, 20f), (start.x, start.y, start.z));
        Assert.True(SoundCtrl.Instance.GameMusic.isPlaying);
        Assert.False(SoundCtrl.Instance.MenuMusic.isPlaying);
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        Game.Start();
        Game.Play("click Start", "click Back");

        Assert.Same(UIRootCtrl.Instance.MainMenuWnd, Game.Shown());
    }

    [Fact]
    public void MoreGamesOpensTheUrlFromEachWindowAndLogsAnErrorWithoutOne()
    {
        Game.Start();
        string url = MoreGames.Instance.UrlToMoreGames;

        Assert.Contains("OpenURL: " + url, Game.Play("click More games"));
        Assert.Contains("OpenURL: " + url, Game.Play("click Start", "click More games"));
        // The result windows are opened by calling UIRootCtrl directly, without playing a level.
        UIRootCtrl.Instance.ShowLevelWinWnd();
        Assert.Contains("OpenURL: " + url, Game.Play("click More games"));
        UIRootCtrl.Instance.ShowLevelFailWnd();
        Assert.Contains("OpenURL: " + url, Game.Play("click More games"));

        // An empty URL makes MoreGames log an error instead of opening anything.
        MoreGames.Instance.UrlToMoreGames = string.Empty;
        string log = Game.Play("click More games");
        Assert.Contains("ERROR: MOre games not seted in editor", log);
        Assert.DoesNotContain("OpenURL", log);
    }
}
