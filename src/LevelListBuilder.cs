/*
 * Rebuilds the level-select grid each time this object is enabled. Items from earlier builds are
 * destroyed. Then one copy of the template item is made per level and parented under the grid.
 * Each copy gets, through its GridItemSetuper, the level's lock state, a one-based label and a
 * zero-based index. Finally the grid component is enabled so it arranges the new children.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelListBuilder : MonoBehaviour {

    public UIGrid uiGrid;
    public GameObject OneItem;

    /// <summary>
    /// Tracks the spawned items so the next refresh can destroy them.
    /// </summary>
    List<GameObject> ListItemForCleear = new List<GameObject>();

    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        // Earlier items are destroyed before being rebuilt.
        if (ListItemForCleear.Count > 0)
        {
            foreach (GameObject item in ListItemForCleear)
            {
                Destroy(item);
            }

            ListItemForCleear.Clear();
        }

        if (!uiGrid || !OneItem)
        {
            Debug.LogError("LevelListBuilder: !uiGrid || !OneItem is NULL");
            return;
        }

        
        // The template is hidden so it does not appear beside its copies; each copy is activated
        // on its own.
        OneItem.SetActive(false);

        // количество
        int levelsCount = 0;
        if (LevelCtrl.Instance)
        {
            levelsCount = LevelCtrl.Instance.GetLevelCount();
        }
        else
        {
            Debug.LogError("LevelListBuilder: Level ctrl == null");
            return;
        }

        if (levelsCount <= 0)
        {
            Debug.LogError("LevelListBuilder: levelsCount <= 0");
            return;
        }

        // The loop is one-based for the labels: i = 1 gives label "1", index 0, and lock state
        // from LevelsList[0].
        for (int i = 1; i <= levelsCount; i++)
        {
            GameObject newItem = Instantiate(OneItem, Vector3.zero, Quaternion.identity) as GameObject;
            
            newItem.SetActive(true);
            // After parenting, scale and local position are reset so each copy sits at unit scale
            // under the grid.
            newItem.transform.parent = uiGrid.transform;
            newItem.transform.localScale = new Vector3(1, 1, 1);
            newItem.transform.localPosition = Vector3.zero;

            bool blocked = LevelCtrl.Instance.LevelsList[i - 1].IsBlocked;

            string numLevel = i.ToString();
            int levelNum = i - 1;

            SetupOneItem(newItem, numLevel, blocked, levelNum);
            ListItemForCleear.Add(newItem);
        }

        uiGrid.enabled = true;
    }

    /// <summary>
    /// An item without a GridItemSetuper logs an error and keeps the template's default look.
    /// </summary>
    void SetupOneItem(GameObject oneItem, string numLevel, bool isBlocked, int levelNum)
    {
        GridItemSetuper gs = oneItem.GetComponent<GridItemSetuper>();
        if (!gs)
        {
            Debug.LogError("LevelListBuider: GridItemSetuper not found");
            return;
        }
        gs.Setup(numLevel, isBlocked, levelNum);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
