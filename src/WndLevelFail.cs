/*
 * Handles the level-fail window. Opening it starts menu music and stops gameplay music. Its
 * buttons restart the level, go to level select or the main menu, or open more games, and each
 * then plays a click sound.
 */
using UnityEngine;

public class WndLevelFail : MonoBehaviour {

    void OnEnable()
    {
        if (SoundCtrl.Instance)
        {
            // The same music switch as in the win and main-menu windows, and the reverse of the
            // gameplay window's.
            SoundCtrl.Instance.MenuPlay();
            SoundCtrl.Instance.GameStop();
        }
    }

    public void RestartClicked()
    {
        Debug.Log("RestartClicked");
        if (UIRootCtrl.Instance)
        {
            // The gameplay window is shown first, then the restart spawns a new player; this
            // restart also counts toward LevelCtrl's ad step.
            UIRootCtrl.Instance.ShowGamePlayWnd();
        }
        else
        {
            Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
        }

        if (LevelCtrl.Instance)
        {
            LevelCtrl.Instance.RestartCurrentLevel();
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
            UIRootCtrl.Instance.ShowLevelSelectWnd();
        }
        else
        {
            Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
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
            Debug.LogError("WndLevelFail: UIRootCtrl.Instance == null");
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
            Debug.LogError("WndLevelFail: MoreGames.Instance == null");
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }
}
