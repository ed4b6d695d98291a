/*
 * Drives the running Unity game end to end with Game.Play scripts of clicks, key presses and
 * waits. It then checks the singletons the game exposes: the bike controller's transform and
 * rigidbody, the camera follower, LevelCtrl, UIRootCtrl windows, SoundCtrl music and DataSave
 * progress. Each test calls Game.Start, sometimes with a saved level, and reaches gameplay by
 * clicking Start and then a level number, so later steps depend on that order. Play returns the
 * log text, which tests search for messages or count ad lines in.
 */
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Resolved on every access rather than cached, so after a reset or restart it yields the newly
    /// spawned bike's transform.
    /// </summary>
    static Transform Bike => Motorcycle_Controller.Instance.transform;
    /// <summary>
    /// Only the size of the rigidbody velocity counts, so direction is ignored.
    /// </summary>
    static float Speed => Motorcycle_Controller.Instance.GetComponent<Rigidbody>().velocity.magnitude;

    /// <summary>
    /// Six seconds of held gas carries the bike to the finish; tests use it before clicking the win
    /// window's buttons.
    /// </summary>
    static void Ride() => Game.Play("press Gas", "wait 6", "release Gas");
    /// <summary>
    /// Holding Left tips the bike over; the crash test shows the fail window about 3.1 seconds
    /// after Left is pressed, so 3.2 seconds leaves that window up.
    /// </summary>
    static void Crash() => Game.Play("press Left", "wait 3.2", "release Left");

    [Fact]
    public void HudControlsDriveTheBikeAndTheCameraFollowsIt()
    {
        Game.Start();
        // Start opens the level list, where "click 1" picks level 1.
        Game.Play("click Start", "click 1");
        // Yaw is taken before driving so the test can check that following the bike turns the
        // camera.
        float yaw = CameraFollow2D.Instance.transform.eulerAngles.y;

        Game.Play("press Gas", "wait 2", "release Gas");
        // Two seconds of gas should reach about 10 units per second and about 10 units of
        // distance.
        Assert.InRange(Speed, 9.9f, 10.1f);
        Assert.InRange(Bike.position.x, 9f, 11f);
        Assert.Same(Bike, CameraFollow2D.Instance.target);
        Assert.NotEqual(yaw, CameraFollow2D.Instance.transform.eulerAngles.y);
        Vector3 cam = CameraFollow2D.Instance.transform.position;
        Assert.True(cam.x < 20 && cam.y < 10, "the camera follows the bike");
        Assert.Equal(-30f, cam.z);
        // While driving, the bike's camera target child turns about 30 degrees around y.
        Assert.InRange(Motorcycle_Controller.Instance.GetComponent<CameraTargetRotator>().cameraTarget.localEulerAngles.y, 29.5f, 30.5f);

        Game.Play("wait 1");
        Assert.InRange(Speed, 9.9f, 10.1f);
        Game.Play("press Brake", "wait 1.5", "release Brake");
        // Braking for 1.5 seconds must bring the speed to exactly zero, not just near it.
        Assert.Equal(0f, Speed);

        Game.Play("press Left", "wait 0.5", "release Left", "wait 0.5");
        // Half a second of Left plus half a second of settling leans the bike about 45 degrees on
        // z, and Right with the same timing undoes it.
        Assert.InRange(Bike.eulerAngles.z, 44f, 46f);
        Game.Play("press Right", "wait 0.5", "release Right", "wait 0.5");
        Assert.InRange(Bike.eulerAngles.z, -1f, 1f);

        Game.Play("press Jump", "wait 0.2", "release Jump");
        // After 0.2 seconds of Jump the bike is above 0.5, and one second later it is back at
        // height 0.
        Assert.True(Bike.position.y > 0.5f);
        Game.Play("wait 1");
        Assert.Equal(0f, Bike.position.y);
        Assert.True(LevelCtrl.Instance.IsNowPlaying());
    }

    [Fact]
    public void FinishUnlocksTheNextLevelAndShowsTheWinOrOnTheLastLevelTheGameWinWindow()
    {
        Game.Start();
        // Four seconds of gas leaves the level still playing; the next 0.2 seconds carries the
        // bike into the finish zone near x = 40.
        Game.Play("click Start", "click 1", "press Gas", "wait 4");
        Assert.True(LevelCtrl.Instance.IsNowPlaying());

        string log = Game.Play("wait 0.2");
        Assert.Contains("Player in finishZone!", log);
        Assert.InRange(Bike.position.x, 39f, 41f);
        Assert.False(LevelCtrl.Instance.IsNowPlaying());
        Assert.Equal(1, DataSave.Instance.GetLastLevel());
        // Right after the finish the gameplay window stays up; the win window follows one second
        // later.
        Assert.Same(UIRootCtrl.Instance.GamePlayWnd, Game.Shown());

        Game.Play("wait 1");
        Assert.Same(UIRootCtrl.Instance.LevelWinWnd, Game.Shown());
        Assert.True(SoundCtrl.Instance.MenuMusic.isPlaying);
        Assert.False(SoundCtrl.Instance.GameMusic.isPlaying);
        // The bike only has to be below its 10 units per second driving speed.
        Assert.True(Speed < 10);

        // With level 2 saved, level 3 can be picked; finishing it shows the game-win window, which
        // stays up after NextLevelClicked.
        Game.Start(savedLevel: 2);
        Game.Play("click Start", "click 3");
        Ride();
        Assert.Same(UIRootCtrl.Instance.GameWinWnd, Game.Shown());
        Game.Log(() => UIRootCtrl.Instance.GameWinWnd.SendMessage("NextLevelClicked"));
        Assert.Same(UIRootCtrl.Instance.GameWinWnd, Game.Shown());
    }

    [Fact]
    public void CrashHidesResetThenShowsTheFailWindow()
    {
        Game.Start();
        Game.Play("click Start", "click 1", "press Left", "wait 1.1");

        Assert.False(LevelCtrl.Instance.IsNowPlaying());
        Assert.False(LevelCtrl.Instance.ResetLevelButton.activeSelf);
        Assert.Same(UIRootCtrl.Instance.GamePlayWnd, Game.Shown());

        Game.Play("wait 2");
        Assert.Same(UIRootCtrl.Instance.LevelFailWnd, Game.Shown());
        Assert.True(LevelCtrl.Instance.ResetLevelButton.activeSelf);
        Assert.True(SoundCtrl.Instance.MenuMusic.isPlaying);
    }

    [Fact]
    public void ResetSpawnsANewBikeAndEveryFifthRestartOfALevelShowsAnAd()
    {
        Game.Start(savedLevel: 1);
        Game.Play("click Start", "click 1", "press Gas", "wait 1");
        // Kept so the test can check that Reset destroyed it; the bool cast uses Unity's object
        // check, which is false for destroyed objects.
        Transform old = Bike;

        string log = Game.Play("click Reset");
        Assert.NotSame(old, Bike);
        Assert.False((bool)old.gameObject);
        Assert.Equal((0f, 0f), (Bike.position.x, Speed));
        Assert.True(LevelCtrl.Instance.IsNowPlaying());
        // Together with the first reset these make four without an ad; the fifth logs exactly one
        // interstitial line.
        log += Game.Play("click Reset", "click Reset", "click Reset");
        Assert.Equal(0, Game.Count(log, "interstitial"));
        Assert.Equal(1, Game.Count(Game.Play("click Reset"), "interstitial"));

        // After two more resets, a crash and a switch to level 2, level 2's resets are counted
        // apart from level 1's: four without an ad, then one on the fifth.
        Game.Play("click Reset", "click Reset");
        Crash();
        Game.Play("click Levels", "click 2");
        log = Game.Play("click Reset", "click Reset", "click Reset", "click Reset");
        Assert.Equal(0, Game.Count(log, "interstitial"));
        Assert.Equal(1, Game.Count(Game.Play("click Reset"), "interstitial"));
    }

    [Fact]
    public void WinWindowLeadsToTheNextLevelTheListAndTheMenu()
    {
        Game.Start();
        Game.Play("click Start", "click 1");
        Ride();

        // Next shows an interstitial and starts level 2, whose bike spawns at z = 20.
        string log = Game.Play("click Next");
        Assert.Contains("interstitial shown", log);
        Assert.Same(UIRootCtrl.Instance.GamePlayWnd, Game.Shown());
        Assert.Equal("2", LevelCtrl.Instance.CurrentLevelTextGUI.text);
        Assert.Equal((0f, 20f), (Bike.position.x, Bike.position.z));

        Ride();
        Game.Play("click Levels");
        Assert.Same(UIRootCtrl.Instance.LevelSelectWnd, Game.Shown());

        Game.Play("click 1");
        Ride();
        Game.Play("click Menu");
        Assert.Same(UIRootCtrl.Instance.MainMenuWnd, Game.Shown());
    }

    [Fact]
    public void FailWindowRestartsTheLevelOrLeadsToTheListAndTheMenu()
    {
        Game.Start();
        Game.Play("click Start", "click 1");
        Crash();

        Game.Play("click Restart");
        Assert.Same(UIRootCtrl.Instance.GamePlayWnd, Game.Shown());
        Assert.True(LevelCtrl.Instance.IsNowPlaying());
        // Restart puts the bike back at x = 0 with no lean.
        Assert.Equal((0f, 0f), (Bike.position.x, Bike.eulerAngles.z));

        Crash();
        Game.Play("click Levels");
        Assert.Same(UIRootCtrl.Instance.LevelSelectWnd, Game.Shown());

        Game.Play("click 1");
        Crash();
        Game.Play("click Menu");
        Assert.Same(UIRootCtrl.Instance.MainMenuWnd, Game.Shown());
    }

    [Fact]
    public void ProgressOutlivesTheProgramAndAnEarlierLevelNeverLocksALaterOne()
    {
        Game.Start();
        Game.Play("click Start", "click 1");
        Ride();

        // Scene.Load reloads the scene, so picking level 2 afterwards shows that finishing level 1
        // was kept.
        Scene.Load();
        Game.Play("click Start", "click 2");
        Assert.Equal("2", LevelCtrl.Instance.CurrentLevelTextGUI.text);
        Ride();
        Assert.Equal(2, DataSave.Instance.GetLastLevel());

        Game.Play("click Levels", "click 1");
        Ride();
        // Replaying level 1 leaves the saved last level at 2, and after another reload level 3 can
        // still be picked.
        Assert.Equal(2, DataSave.Instance.GetLastLevel());
        Scene.Load();
        Game.Play("click Start", "click 3");
        Assert.Equal("3", LevelCtrl.Instance.CurrentLevelTextGUI.text);
    }

    [Fact]
    public void UncalledPublicCallsStillWork()
    {
        Game.Start();
        Game.Play("click Start", "click 1");

        // OnCloseGameplay destroys the bike and the private finish zone, which is read here
        // through reflection.
        LevelCtrl.Instance.OnCloseGameplay();
        Assert.False((bool)Bike.gameObject);
        var zone = (GameObject)typeof(LevelCtrl).GetField("currentFinishZone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(LevelCtrl.Instance);
        Assert.False((bool)zone);

        // ShowPauseWnd writes its own name to the log and shows the pause window.
        Assert.Contains("ShowPauseWnd", Game.Log(UIRootCtrl.Instance.ShowPauseWnd));
        Assert.Same(UIRootCtrl.Instance.PauseWnd, Game.Shown());
    }
}
