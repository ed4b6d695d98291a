/*
 * Handles the level-win window. Opening it switches to menu music, and its buttons go to the next
 * level, level select, the main menu or more games, each ending with a click sound.
 */
using UnityEngine;

public class WndLevelWin : MonoBehaviour {

    void OnEnable()
    {
        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.MenuPlay();
            SoundCtrl.Instance.GameStop();
        }
    }

    public void NextLevelClicked()
    {
        Debug.Log("NextLevelClicked");

        // An interstitial is requested on every next-level click, separately from the
        // restart-based ad step in LevelCtrl.
        if (AdMob_Manager.Instance) AdMob_Manager.Instance.ShowInterstitial();

        if (UIRootCtrl.Instance)
        {
            // The gameplay window is shown before loading. If there is no next level,
            // LoadNextLevel then replaces it with the game-complete window, because that Show call
            // hides all windows.
            UIRootCtrl.Instance.ShowGamePlayWnd();
        }
        else
        {
            Debug.LogError("WndLevelWin: UIRootCtrl.Instance == null");
        }

        if (LevelCtrl.Instance)
        {
            // After the last level, LoadNextLevel shows the game-complete window instead.
            LevelCtrl.Instance.LoadNextLevel();
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }

    public void SelectLevelClicked()
    {
        Debug.Log("SelectLevelClicked");

        Debug.Log("MainMenuClicked");
        if (UIRootCtrl.Instance)
        {
            // Level select shows the lock state that was already saved and refreshed when the
            // level was finished.
            UIRootCtrl.Instance.ShowLevelSelectWnd();
        }
        else
        {
            Debug.LogError("WndLevelWin: UIRootCtrl.Instance == null");
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }

    public void MainMenuClicked()
    {
        Debug.Log("MainMenuClicked");

        if (UIRootCtrl.Instance)
        {
            UIRootCtrl.Instance.ShowMainMenuWnd();
        }
        else
        {
            Debug.LogError("WndLevelWin: UIRootCtrl.Instance == null");
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }

    public void MoreGamesClicked()
    {
        Debug.Log("MoreGamesClicked");
        if (MoreGames.Instance)
        {
            MoreGames.Instance.Clicked();
        }
        else
        {
            Debug.LogError("WndLevelWin: MoreGames.Instance == null");
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }
}
