/*
 * Button handlers for the level-select window: Back returns to the main menu, and More Games opens
 * the configured link through MoreGames.
 */
using UnityEngine;

public class LevelSelectWnd : MonoBehaviour {

    public void BackPressed()
    {
        if (UIRootCtrl.Instance)
        {
            UIRootCtrl.Instance.ShowMainMenuWnd();
        }
        else
        {
            Debug.LogError(" LevelSelectWnd : UIRootCtrl.Instance");
        }
    }

    public void MoreGamesPressed()
    {
        if (MoreGames.Instance)
        {
            MoreGames.Instance.Clicked();
        }
        else
        {
            Debug.LogError(" LevelSelectWnd :  MoreGames.Instance == null");
        }
    }

    
}
