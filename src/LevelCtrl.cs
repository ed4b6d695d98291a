/*
 * Runs the level cycle. Loading a level spawns a fresh player at the level's start point and a
 * finish trigger at its end point. Finish and fail calls then end play and, after a delay, open
 * the win, game-complete or fail window. Lock state for each level is rebuilt from the saved
 * highest level index, and finishing a level saves the next index. A playing flag lets finish and
 * fail act only once per run, and restarts are counted so that every few restarts an interstitial
 * ad is requested.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class OneLevel
{
    /// <summary>
    /// Recomputed from saves by RefreshLevelsBlockFromSaves and read by the level list builder to
    /// lock grid items.
    /// </summary>
    public bool IsBlocked;
    public Transform StartPlayerPoint;
    public Transform FinishPlayerPoint;    
}

public class LevelCtrl : MonoBehaviour {

    public static LevelCtrl Instance;



    
    public GameObject PlayerPrefab;
    public GameObject FinishZonePrefab;
    public UILabel CurrentLevelTextGUI;
    public GameObject ResetLevelButton;

    public List<OneLevel> LevelsList;
    /// <summary>
    /// Restart count that requests an interstitial. With 5, the fifth restart in a row without
    /// loading another level triggers the ad and resets the counter.
    /// </summary>
    public int OnRestartIventStep = 5;
    int restartCounter = 0; //каждые OnRestartIventStep лупается рекламный ивент

    /// <summary>
    /// Stays -1 until a level has been loaded.
    /// </summary>
    int currentLevelNum = -1;

    /// <summary>
    /// Set by LoadLevel and cleared by LevelFinished and LevelFail, so each of those acts once per
    /// run.
    /// </summary>
    bool _isNowPlaying = false;
    /// <summary>
    /// Spawned instances, destroyed before each load and when gameplay closes.
    /// </summary>
    GameObject currentFinishZone;
    Quaternion playerStartRotation;
    GameObject currentPlayer;
     
    
    void ShowResetButton(bool isShow)
    {
        if (ResetLevelButton)
            ResetLevelButton.SetActive(isShow);
    }

    void SetCurrentLevelToGUI(string numLevel)
    {
        if (CurrentLevelTextGUI)
        {
            CurrentLevelTextGUI.text = numLevel;
        }
    }

    /// <summary>
    /// Removes the spawned player and finish zone; the playing flag is left unchanged.
    /// </summary>
    public void OnCloseGameplay()
    {
        KillOldFinishZone();
        KillOldPlayer();
    }



    /// <summary>
    /// With saved index 2 and five levels, levels 0–2 become unlocked and 3–4 stay locked. With no
    /// save or no DataSave, only level 0 is unlocked.
    /// </summary>
    void RefreshLevelsBlockFromSaves() //refresh lockers and unlockers
    {        
        int lastLevelUnlocked = 0;
        if (DataSave.Instance)
        {
            lastLevelUnlocked = DataSave.Instance.GetLastLevel();
        }

        // блокать всё
        for (int i = 0; i < LevelsList.Count; i++)
        {
            // Locking everything first means levels unlocked in memory, for example by
            // UnlockNextLevel, are re-locked if the saved index is lower.
            LevelsList[i].IsBlocked = true;
        }

        // проставить исключения
        for (int i = 0; i < LevelsList.Count; i++)
        {
            //если устаноали первый раз // то показвать только первый уровень
            if (i <= lastLevelUnlocked)
            {
                LevelsList[i].IsBlocked = false;
            }
        }

    }

    /// <summary>
    /// Saving comes first because the refresh reads the stored value back. DataSave stores the
    /// value only if it is higher than the stored one.
    /// </summary>
    void SaveLastUnlockedLevel(int levelNum)
    {
        if (DataSave.Instance)
        {
            DataSave.Instance.SaveLastLevel(levelNum);            
        }
        RefreshLevelsBlockFromSaves();
    }

    //Главная процедура для загрузки настоящего уровня (номер лвла без +1)
    public void LoadLevel(int num, bool isRestarted /*этот перезапуск запустила кнопка по серед игры или этот load из level manager*/)
    {
        // Indices past the last level are rejected here before anything is destroyed.
        if (!CheckSpawnPointExist(num))
        {
            return;            
        }
        
       // глобальный загрузчик лвлов
        KillOldFinishZone();
        KillOldPlayer();
        // Also points the camera follower at the new player.
        MovePlayerToPoint(num);
        MoveFinishZone(num);

        // включить кнопку резета:)

        ShowResetButton(true);
        currentLevelNum = num;

        // Loading a different level resets the restart count. Restarts keep it, so
        // RestartCurrentLevel can count toward the ad step.
        if (!isRestarted) // загружается новый уровень, а не рестарт
        {
            restartCounter = 0;
        }

        _isNowPlaying = true;

        // The label is one-based: index 0 shows "1".
        SetCurrentLevelToGUI((num + 1).ToString());
    }

    public int GetLevelCount()
    {
        return LevelsList.Count;
    }

    public bool IsNowPlaying()
    {
        return _isNowPlaying;
    }

    void KillOldPlayer()
    {
        if (currentPlayer)
        {
            Destroy(currentPlayer);
        }
    }

    public void LevelFinished()
    {
        // Guards against the finish trigger firing again after the level has ended by a win or a
        // fail.
        if (!_isNowPlaying) return;

        Motorcycle_Controller.Instance.Brake(true);

        _isNowPlaying = false;
        ShowResetButton(false);
        // открыть следующий уровень в ListWnd
        SaveLastUnlockedLevel(currentLevelNum + 1);
        // After one second, LevelWinDelay picks the window. For example, finishing index 2 of
        // three levels saves 3 and leads to the game-complete window.
        StartCoroutine(LevelWinDelay(1.0f));
    }

    /// <summary>
    /// Unlocks only in memory, and skips an index past the end.
    /// </summary>
    void UnlockNextLevel()
    {
        if (currentLevelNum + 1 < LevelsList.Count)
        {
            LevelsList[currentLevelNum + 1].IsBlocked = false;
        }
    }

    /// <summary>
    /// After the last level there is no next one to load, so the game-complete window is shown.
    /// </summary>
    public void LoadNextLevel()
    {
        // With 5 levels, index 4 is the last: 4 + 1 >= 5 shows the window.
        if (currentLevelNum + 1 >= LevelsList.Count)
        {
            UIRootCtrl.Instance.ShowGameWinWnd();
            return;
        }
        LoadLevel(currentLevelNum + 1, false);
    }

    public void LevelFail()
    {
        if (!_isNowPlaying) return;

        _isNowPlaying = false;
        ShowResetButton(false);

        // The reset button stays hidden for the two seconds until the fail window appears.
        StartCoroutine(LevelFailDelay(2.0f));
    }

    IEnumerator LevelFailDelay(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (UIRootCtrl.Instance)
        {
            UIRootCtrl.Instance.ShowLevelFailWnd();
        }
        else
        {
            Debug.LogError("LevelCtrl: UIRootCtrl.Instance == null");
        }

        ShowResetButton(true);
    }

    IEnumerator LevelWinDelay(float sec)
    {
        yield return new WaitForSeconds(sec);

        UnlockNextLevel();
        // Same last-level test as in LoadNextLevel, written the other way round.
        if (LevelsList.Count <= currentLevelNum + 1)
        {
            UIRootCtrl.Instance.ShowGameWinWnd();
        }
        else
        {
            UIRootCtrl.Instance.ShowLevelWinWnd();
        }

        ShowResetButton(true);
    }

    public void RestartCurrentLevel()
    {
        // The counter grows before the load. With a step of 5, the fifth restart shows the ad and
        // the counter goes back to 0, and LoadLevel with isRestarted true keeps the count.
        restartCounter++;
        if (restartCounter >= OnRestartIventStep)
        {
            RestartCounterEnd();
            restartCounter = 0;
        }
        LoadLevel(currentLevelNum, true);
    }

    #region check event

    /// <summary>
    /// Returns false and logs an error when num is past the last index, for example 5 with five
    /// levels.
    /// </summary>
    bool CheckSpawnPointExist(int num)
    {
        if (num > LevelsList.Count - 1)
        {
            Debug.LogError("LevelController: ERROR num to load > levels list count on load=" + num);
           
            return false;            
        }
        return true;
    }
    #endregion

    #region move finishZone
    /// <summary>
    /// Spawns the finish trigger without rotation at the level's finish point. A missing point or
    /// prefab logs an error and no finish zone is spawned.
    /// </summary>
    void MoveFinishZone(int lvlNum)
    {
        if (LevelsList[lvlNum].FinishPlayerPoint)
        {
            if (FinishZonePrefab)
            {
                currentFinishZone =
                    Instantiate(FinishZonePrefab, LevelsList[lvlNum].FinishPlayerPoint.position, Quaternion.identity) as GameObject;
            }
            else
            {
                Debug.LogError("FinishZonePrefab == null (not seted in editor)");
            }
        }
        else
        {
            Debug.LogError("No transform FinishPlayerPoint in level:" + lvlNum.ToString());
            return;
        }
    }
    

    void KillOldFinishZone()
    {
        if (currentFinishZone)
        {
            Destroy(currentFinishZone);
        }
    }

    #endregion
    #region move player

    /// <summary>
    /// Spawns the player at the start point, turns it 90 degrees about Y, and gives its transform
    /// to the camera follower so the camera tracks the new player.
    /// </summary>
    void MovePlayerToPoint(int num)
    {
        if (LevelsList[num].StartPlayerPoint)
        {
            if (PlayerPrefab)
            {
                currentPlayer =
                    Instantiate(PlayerPrefab, LevelsList[num].StartPlayerPoint.position, Quaternion.identity) as GameObject;
                currentPlayer.transform.eulerAngles = new Vector3(0, 90, 0);
                if (CameraFollow2D.Instance)
                {
                    CameraFollow2D.Instance.target = currentPlayer.transform;
                }
            }
            else
            {
                Debug.LogError("Player == null (not seted in editor)");
            }
        }
        else
        {
            Debug.LogError("No transform StartPlayerPoint in level:" + num.ToString());
            return;
        }
    }

    void PlayerFreese()
    {
    }

    void PlayerUnFreese()
    {
    }
    #endregion
    

    // Подготовка к работе //

  
    void Awake ()
    {
        // Set in Awake so other components can reach it from their Start or later.
        Instance = this;
	}
	
	void Start ()
    {
        // Lock state is built in Start, after DataSave's Awake has set its instance.
        RefreshLevelsBlockFromSaves();
        
    }

    void PositionPlayer(int numLevel)
    {

        Debug.Log("Position Player with level=" + numLevel);
    }

    /// <summary>
    /// Called when the restart count reaches the step; does nothing if there is no ad manager.
    /// </summary>
    void RestartCounterEnd()
    {
        if (AdMob_Manager.Instance)
        {
            AdMob_Manager.Instance.ShowInterstitial();
        }
    }
}
