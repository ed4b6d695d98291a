/*
 * Connects the gameplay window's buttons to the rest of the game. Each control button has a
 * pressed and a released handler that logs and passes true or false to the matching motorcycle
 * controller method, so the bike acts only while the button is held. Reset restarts the current
 * level through LevelCtrl, and enabling the window swaps menu music for gameplay music.
 */
using UnityEngine;

public class WndGameplay : MonoBehaviour {

    public static WndGameplay Instance;

    void OnEnable()
    {
        // Runs each time the window is activated, for example when ShowGamePlayWnd is called after
        // a level is chosen.
        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.MenuStop();
            SoundCtrl.Instance.GamePlay();
        }
    }

    public void ResetPressed()
    {
        Debug.Log("ResetPressed");
        
        if (LevelCtrl.Instance)
        {
            // Counts toward the ad step in LevelCtrl, because this restarts the level rather than
            // loading a new one.
            LevelCtrl.Instance.RestartCurrentLevel();
        }

        if (SoundCtrl.Instance)
        {
            SoundCtrl.Instance.ClickPlay();
        }
    }

    public void TorqLeftPressed()
    {
        Debug.Log("TorqLeftPressed");

        // Every control handler does nothing when no motorcycle controller instance exists.
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqLeft(true);
        }
    }

    public void TorqLeftReleased()
    {
        Debug.Log("TorqLeftReleased");

        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqLeft(false);
        }
    }

    public void TorqRightPressed()
    {
        Debug.Log("TorqRightPressed");

        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqRight(true);
        }
    }

    public void TorqRightReleased()
    {
        Debug.Log("TorqRightReleased");

        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.TorqRight(false);
        }
    }

    public void AcceleratePressed()
    {
        Debug.Log("AcceleratePressed");
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Accelerate(true);
        }
    }

    public void AcelerateReleased()
    {
        Debug.Log("AcelerateReleased");
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Accelerate(false);
        }
    }

    public void BrakePressed()
    {
        Debug.Log("BrakePressed");
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Brake(true);
        }
    }

    public void BrakeReleased()
    {
        Debug.Log("BrakeReleased");
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Brake(false);
        }
    }

    public void JumpPressed()
    {
        Debug.Log("JumpPressed");
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Ollie(true);
        }
    }

    /// <summary>
    /// Each release sends false to undo the true sent on press.
    /// </summary>
    public void JumpReleased()
    {
        Debug.Log("JumpReleased");
        if (Motorcycle_Controller.Instance)
        {
            Motorcycle_Controller.Instance.Ollie(false);
        }
    }


	void Awake ()
    {
        // Set in Awake so other scripts can reach this window.
        Instance = this;
	}
	
}
