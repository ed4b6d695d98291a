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
    /// Overwrites the stored value; it never compares with the previous one, so a lower index would
    /// lower progress.
    /// </summary>
    public void SaveLastLevel(int lastUnlockedLevel)
    {
        PlayerPrefs.SetInt("SavedLevel", lastUnlockedLevel);
    }

    void Awake()
    {
        Instance = this;
    }
}
