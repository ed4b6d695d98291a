/*
 * Switches between the game's windows by activating and deactivating their root objects. Each Show
 * method first hides every window through HideAllWnd, so at most one window is active afterward.
 * Each Hide method logs an error and returns if its window is unassigned. Start hides all windows
 * and shows the main menu, so the menu is the first screen, and other components reach this
 * controller through the static instance set in Awake.
 */
using UnityEngine;

public class UIRootCtrl : MonoBehaviour {

    public static UIRootCtrl Instance;

    public GameObject MainMenuWnd;
    public GameObject LevelSelectWnd;

    public GameObject GamePlayWnd;
    public GameObject LevelFailWnd;
    public GameObject LevelWinWnd;
    public GameObject GameWinWnd;
    public GameObject PauseWnd;

    #region main menu

    public void ShowMainMenuWnd()
    {
        // Hiding everything first leaves a single active window. If this field is unassigned, the
        // error is logged and no window is left showing.
        HideAllWnd();
        if (!MainMenuWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        MainMenuWnd.SetActive(true);
    }

    /// <summary>
    /// Hide methods only deactivate their window; they never show another one.
    /// </summary>
    public void HideMainMenuWnd()
    {
        if (!MainMenuWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        MainMenuWnd.SetActive(false);
    }

    public void ShowLevelSelectWnd()
    {
        HideAllWnd();
        if (!LevelSelectWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelSelectWnd.SetActive(true);
    }

    public void HideLevelSelectWnd()
    {
        if (!LevelSelectWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelSelectWnd.SetActive(false);
    }
    #endregion

    #region gameplay

    public void ShowGamePlayWnd()
    {
        Debug.Log("ShowGamePlayWnd");
        // Activating a window runs OnEnable on its active components.
        HideAllWnd();
        if (!GamePlayWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GamePlayWnd.SetActive(true);
    }

    public void HideGamePlayWnd()
    {
        if (!GamePlayWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GamePlayWnd.SetActive(false);
    }

    public void ShowLevelFailWnd()
    {
        Debug.Log("ShowLevelFailWnd");
        HideAllWnd();
        if (!LevelFailWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelFailWnd.SetActive(true);
    }

    public void HideLevelFailWnd()
    {
        if (!LevelFailWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelFailWnd.SetActive(false);
    }

    public void ShowLevelWinWnd()
    {
        Debug.Log("ShowLevelWinWnd");
        HideAllWnd();
        if (!LevelWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelWinWnd.SetActive(true);
    }

    public void HideLevelWinWnd()
    {
        if (!LevelWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        LevelWinWnd.SetActive(false);
    }

    /// <summary>
    /// Called both after the last level's win delay and by LoadNextLevel when there is no next
    /// level.
    /// </summary>
    public void ShowGameWinWnd()
    {
        Debug.Log("ShowGameWinWnd");
        HideAllWnd();
        if (!GameWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GameWinWnd.SetActive(true);
    }


    public void HideGameWinWnd()
    {
        if (!GameWinWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        GameWinWnd.SetActive(false);
    }

    public void ShowPauseWnd()
    {
        Debug.Log("ShowPauseWnd");
        HideAllWnd();
        if (!PauseWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        PauseWnd.SetActive(true);
    }

    public void HidePausenWnd()
    {
        if (!PauseWnd)
        {
            Debug.LogError("wnd null");
            return;
        }
        PauseWnd.SetActive(false);
    }

    #endregion

    #region support
    /// <summary>
    /// Each unassigned window logs its own error here, so a missing window also logs on every Show
    /// call.
    /// </summary>
    public void HideAllWnd()
    {
        HideMainMenuWnd();
        HideLevelSelectWnd();
        HideGamePlayWnd();
        HideLevelFailWnd();
        HideLevelWinWnd();
        HideGameWinWnd();
        HidePausenWnd();
    }

    #endregion

    public void ShowPreCloseWnd()
    {
        Debug.Log("ShowPreCloseWnd");
    }




    void Awake()
    {
            // Set in Awake so other scripts' Start methods and button handlers can find it.
            Instance = this;
    }

    void Start()
    {
        // ShowMainMenuWnd hides all windows again before activating the menu.
        HideAllWnd();
        ShowMainMenuWnd();
    }

    void Update()
    {
    }
    
}
