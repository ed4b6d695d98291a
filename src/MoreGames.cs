/*
 * When clicked, opens the link set in the inspector, or logs an error if it is empty. Awake
 * publishes the instance for window buttons.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {

    public static MoreGames Instance;
    public string UrlToMoreGames = string.Empty;

	public void Clicked()
    {
        if (UrlToMoreGames != string.Empty)
        {
            Application.OpenURL(UrlToMoreGames);
        }
        else
        {
            Debug.LogError("MOre games not seted in editor");
        }
    }

    
    void Awake()
    {
        Instance = this;
    }

	
}
