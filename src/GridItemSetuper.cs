/*
 * Sets up one level-select grid item. It shows the locked or the unlocked sprite, writes the label
 * text, enables the load button only when the level is unlocked, and stores the zero-based level
 * index that the click handler loads.
 */
using UnityEngine;

public class GridItemSetuper : MonoBehaviour {

    public GameObject BlockedSprite;
    public GameObject UnBlockedSprite;
    public UILabel LevelNumLabel;
    public UIButton ButtonToLoadLevel;

    /// <summary>
    /// Zero-based, while the label text is one-based: index 0 is shown as "1".
    /// </summary>
    int numLevelOnItem = 0; //num level for button click

    public int GetNumLevelOnItem()
    {
        return numLevelOnItem;
    }

    public void Setup( string numLevel, bool isBlocked, int levelNum)
    {
        if (BlockedSprite)
        {
            BlockedSprite.SetActive(isBlocked);
        }

        if (UnBlockedSprite)
        {
            UnBlockedSprite.SetActive(!isBlocked);
        }

        if (LevelNumLabel)
        {
            LevelNumLabel.text =  numLevel;
        }

        // The sprites and label are optional, but this button is used without a check, so it must
        // be assigned.
        ButtonToLoadLevel.enabled = !isBlocked;

        numLevelOnItem = levelNum;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
