using UnityEngine;

/// <summary>
/// Click handler on a level button; loads the item's level and switches to the gameplay window.
/// </summary>
public class LevelListLevelClick : MonoBehaviour {

    public GridItemSetuper ItemRoot;

    //эта кнопка на лвле в главном меню кнопка описывается в префабе ОнеЛевел Перефаб в художникк/префабы/гуи

    public void LevelSelectedClick()
    {
        if (ItemRoot)
        {
            // An interstitial is requested on every level selection, separately from the restart
            // counter.
            if (AdMob_Manager.Instance) AdMob_Manager.Instance.ShowInterstitial();

            int lvlNum = ItemRoot.GetNumLevelOnItem();
            //тут грузить уровни
            
            if (LevelCtrl.Instance)
            {
                LevelCtrl.Instance.LoadLevel(lvlNum,false);
            }
            else
            {
                Debug.LogError("LevelListLevelClick: LevelCtrl.Instance null");
            }

            if (UIRootCtrl.Instance)
            {
                UIRootCtrl.Instance.ShowGamePlayWnd();
            }
            else
            {
                Debug.LogError("LevelListLevelClick: UIRootCtrl.Instance");
            }
        }
    }
	
}
