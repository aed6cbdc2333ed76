/*
 * Runs once at startup. It keeps the screen awake, sizes the camera for the device's aspect ratio,
 * and seeds default settings on the first launch. It then loads the main menu two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Each branch compares the ratio as an exact width:height pair. Any result not listed here
        // falls through to the default size of 5.0.
        if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(2f, 3f))
        {
            Camera.main.orthographicSize = 4.0f;
        }
        else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(3f, 4f))
        {
            Camera.main.orthographicSize = 3.7f;
        }
        else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(3f, 5f))
        {
            Camera.main.orthographicSize = 4.6f;
        }
        else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(75f, 128f))
        {
            Camera.main.orthographicSize = 4.8f;
        }
        else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(5f, 8f))
        {
            Camera.main.orthographicSize = 4.5f;
        }
        else
        {
            Camera.main.orthographicSize = 5.0f;
        }
		
		// The method is invoked by its name as a string, so renaming LoadMainMenu breaks this call
		// without a compile error. The rest of Start runs first.
		Invoke("LoadMainMenu", 2f);
		
		// A missing key reads as 0, so the first launch stores 1 and seeds the defaults: board 7,
		// four players and four names. Later launches keep whatever the player has changed.
		PlayerPrefs.SetInt("LOADERCOUNT", PlayerPrefs.GetInt("LOADERCOUNT")+1);
        if (PlayerPrefs.GetInt("LOADERCOUNT") == 1)
        {
            PlayerPrefs.SetInt("BOARD_SELECTED", 7);
            PlayerPrefs.SetInt("PLAYERS_SELECTED", 4);
            PlayerPrefs.SetString("PLAYER1_NAME", "Player1");
            PlayerPrefs.SetString("PLAYER2_NAME", "Player2");
            PlayerPrefs.SetString("PLAYER3_NAME", "Player3");
            PlayerPrefs.SetString("PLAYER4_NAME", "Player4");
        }
    }
	
	private void LoadMainMenu()
	{
        SceneManager.LoadScene("MainMenuScene");
	}

}
