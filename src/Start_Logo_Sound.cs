/*
 * Plays the shared Safe_Sound clip when called, but only while the stored SOUND value is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start_Logo_Sound : MonoBehaviour
{
    public void Game_On_Sound()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            SoundHandler.Instance.Safe_Sound.Play();
        }
    }
}
