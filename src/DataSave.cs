using UnityEngine;

/// <summary>
/// Stores the highest unlocked level index in PlayerPrefs under the key "SavedLevel".
/// </summary>
public class DataSave : MonoBehaviour {

    public static DataSave Instance;

    public int GetLastLevel()
    {
        // With no saved key, level 0 is reported, so on a first install only the first level is
        // open.
        int lvlNum = -1;
        if (PlayerPrefs.HasKey("SavedLevel"))
        {
            lvlNum = PlayerPrefs.GetInt("SavedLevel");
        }
        else
        {
            Debug.Log("PlayerPrefs.HasKey SavedLevel == FALSE  lastlevel=0");
            lvlNum = 0;
        }
        return lvlNum;
    }

    /// <summary>
    /// Keeps the higher of the stored and the new value, so a lower index never lowers progress.
    /// </summary>
    public void SaveLastLevel(int lastUnlockedLevel)
    {
        if (lastUnlockedLevel > GetLastLevel())
        {
            PlayerPrefs.SetInt("SavedLevel", lastUnlockedLevel);
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
