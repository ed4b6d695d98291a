// Stand-in for the AdMob plug-in's manager: there is no ad network here, so each interstitial
// that the game asks for is only logged.
using UnityEngine;

public class AdMob_Manager : MonoBehaviour
{
    public static AdMob_Manager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitial()
    {
        Debug.Log("AdMob_Manager: interstitial shown");
    }
}
