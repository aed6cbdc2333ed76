/*
 * Keeps the game's audio sources in one object that survives scene loads and is reached through
 * the static Instance. MuteAll and UnMuteAll switch every source together and record the choice in
 * the SOUND preference, with 1 for muted and 0 for on. Other scripts read that preference before
 * playing a clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundHandler : MonoBehaviour
{
    public AudioSource BG_Sound,Button_Sound, Tween_Sound, Winning_Sound,Safe_Sound,Dice_Sound,Kill_Sound;

    public static SoundHandler Instance;

    private void Awake()
    {
        // The first instance persists across scene loads. Later copies are destroyed, so their
        // music does not play beside it.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);        
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void MuteAll() {


        PlayerPrefs.SetInt("SOUND", 1);

        // Background music is stopped or restarted only while the main menu scene is active, and
        // in other scenes only its mute flag changes.
        if (SceneManager.GetActiveScene().name == "MainMenuScene")
        {
            BG_Sound.Stop();
        }

        BG_Sound.mute = true;
        Button_Sound.mute = true;
        Tween_Sound.mute = true;
        Winning_Sound.mute = true;
        Safe_Sound.mute = true;
        Dice_Sound.mute = true;
        Kill_Sound.mute = true;
    } 

    public void UnMuteAll() {

        PlayerPrefs.SetInt("SOUND", 0);
        if (SceneManager.GetActiveScene().name == "MainMenuScene")
        {
            BG_Sound.Play();
        }

        BG_Sound.mute = false;
        Button_Sound.mute = false;
        Tween_Sound.mute = false;
        Winning_Sound.mute = false;
        Safe_Sound.mute = false;
        Dice_Sound.mute = false;
        Kill_Sound.mute = false;

    }
}
