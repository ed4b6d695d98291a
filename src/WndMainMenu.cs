/*
 * Main-menu window handlers. Opening the window starts menu music and stops gameplay music. Start
 * opens level select and More Games opens the configured link, each followed by a click sound.
 */
using UnityEngine;

public class WndMainMenu : MonoBehaviour {

    void OnEnable()
    {
        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.MenuPlay();
            SoundCtrl.Instance.GameStop();
        }
    }

    public void MoreGamesClicked()
    {
        if (MoreGames.Instance)
        {
            MoreGames.Instance.Clicked();
        }
        else
        {
            Debug.LogError("WndMainMenu : MoreGames.Instance == null");
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }

    /// <summary>
    /// Goes to level select rather than to a level; a level is loaded only when a grid item is
    /// clicked.
    /// </summary>
    public void StartClicked()
    {
        if (UIRootCtrl.Instance)
        {
            UIRootCtrl.Instance.ShowLevelSelectWnd();
        }
        else
        {
            Debug.LogError("WndMainMenu: UIRootCtrl.Instance == null");
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }
}
