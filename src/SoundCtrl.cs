using UnityEngine;

/// <summary>
/// Menu music, gameplay music and the button click, each on its own AudioSource set in the editor.
/// </summary>
public class SoundCtrl : MonoBehaviour {

    public static SoundCtrl Instance;

    public AudioSource MenuMusic;
    public AudioSource GameMusic;
    public AudioSource ClickSound;

    public void MenuPlay()
    {
        PlayMusic(MenuMusic);
    }

    public void MenuStop()
    {
        StopMusic(MenuMusic);
    }

    public void GamePlay()
    {
        PlayMusic(GameMusic);
    }

    public void GameStop()
    {
        StopMusic(GameMusic);
    }

    public void ClickPlay()
    {
        if (ClickSound)
        {
            ClickSound.Play();
        }
        else
        {
            Debug.LogError("SoundCtrl: ClickSound not seted in editor");
        }
    }

    /// <summary>
    /// Music already playing goes on instead of starting over.
    /// </summary>
    void PlayMusic(AudioSource music)
    {
        if (!music)
        {
            Debug.LogError("SoundCtrl: music not seted in editor");
            return;
        }
        if (!music.isPlaying)
        {
            music.Play();
        }
    }

    void StopMusic(AudioSource music)
    {
        if (music)
        {
            music.Stop();
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
