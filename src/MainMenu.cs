/*
 * Drives the main menu. Panels appear and vanish by tweening their scale between zero and one with
 * DOTween; the info panel is the exception and is switched on and off instead. Mode buttons set
 * flags on GameManager and open a board panel. The board choice then opens the name panel in local
 * mode or loads a computer match. The player name and choices are kept in PlayerPrefs so later
 * scenes can read them, and the static Instance lets other panel scripts reach this menu's fields.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject Root;
    public GameObject P_BoardSelection, P_CompBoardSelection, P_NameColorSelection, Btn_Sound;


    /// <summary>
    /// Set in Awake so that SelectNameAndColorScript can reach the board and name panels.
    /// </summary>
    public static MainMenu Instance;


    public GameObject Enter_Name_Panel;
    public InputField Enter_Name_Field;
    public static string User_Name_String;
    public Text UserName;


    public GameObject Quit_Game_Panel;
    public GameObject Info_Panel;

    private void Awake()
    {
            Instance = this;
    }

    void Start()
    {
        // Counts main-menu visits across runs in PlayerPrefs. GetInt returns 0 for a missing key,
        // so the first visit ever yields 1, and only then does the name panel pop up on its own.
        PlayerPrefs.SetInt("MAIN_MENU_COUNT", PlayerPrefs.GetInt("MAIN_MENU_COUNT") + 1);
        if (PlayerPrefs.GetInt("MAIN_MENU_COUNT") == 1)
            Enter_Name_Panel.transform.DOScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBack);

        AnalyticsManager.Instance.LogScreen("Game Started");
        
        // A fresh install has no stored name, so Guest is written first and both the label and the
        // input field show it.
        if (!PlayerPrefs.HasKey("User_Name_String"))
        {
            PlayerPrefs.SetString("User_Name_String", "Guest");
        }
        UserName.text = PlayerPrefs.GetString("User_Name_String");

        Enter_Name_Field.text = PlayerPrefs.GetString("User_Name_String");
    }
                              

    

	void Update ()
    {
        // Escape first closes the info panel if it is open. Otherwise it opens the quit panel when
        // it is fully hidden and closes it when it is fully shown. While the quit panel is
        // mid-tween its scale is neither zero nor one, so Escape does nothing then.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Info_Panel.activeSelf)
            {
                Info_Back_Button_Preessed();
            }
            else if (Quit_Game_Panel.transform.localScale == Vector3.zero)
            {
                // While the quit panel is open, the bottom banner is swapped for the rectangular
                // one, and Quit_No swaps them back.
                Quit_Game_Panel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
                AdmobManager.Instance.HideBanner();
                AdmobManager.Instance.ShowRectBanner();
            }
            else if (Quit_Game_Panel.transform.localScale == Vector3.one)
            {
                Quit_No();
            }
        }
        
    }


    public void Quit_Yes()
    {
        Application.Quit();
    }

    public void Quit_No()
    {
        Quit_Game_Panel.transform.DOScale(new Vector2(0, 0), 0.3f).SetEase(Ease.InBack);
        AdmobManager.Instance.HideRectBanner();
        AdmobManager.Instance.ShowBanner();
    }


    public void Info_Button_Preessed()
    {
        Info_Panel.SetActive(true);
    }

    public void Info_Back_Button_Preessed()
    {
        Info_Panel.SetActive(false);
    }



    public void Enter_Name_Function()
    {
       if(PlayerPrefs.GetInt("SOUND") == 0)
        {
            SoundHandler.Instance.Button_Sound.Play();
        }


        // A non-empty entry is stored and shown, and an empty one resets the stored name to Guest.
        // In both cases the panel then shrinks away.
        if (Enter_Name_Field.text.Length > 0)
        {
            User_Name_String = Enter_Name_Field.text;
            PlayerPrefs.SetString("User_Name_String", User_Name_String);
            UserName.text = User_Name_String;
        }
        else
        {
            PlayerPrefs.SetString("User_Name_String", "Guest");
            UserName.text = "Guest";
        }
        Enter_Name_Panel.transform.DOScale(new Vector2(0, 0), 0.3f).SetEase(Ease.InBack);
        AnalyticsManager.Instance.LogScreen("Name Edited");
    }

    public void  Name_Edit_Pressed ()
    {
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            SoundHandler.Instance.Button_Sound.Play();
        }

        Enter_Name_Panel.transform.DOScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBack);
        // Refills the field from the stored name, so text that was typed but never confirmed is
        // dropped when the panel reopens.
        Enter_Name_Field.text = PlayerPrefs.GetString("User_Name_String");
    }

    public void OnClickLocalMode()
    {
        PlayButtonSound();
        // Both mode handlers set the two flags as a pair, so they stay opposite. OnClickBoard and
        // OnClickBoardBack branch on VsLocalMode.
        GameManager.Instance.VsLocalMode = true;
        GameManager.Instance.VsComputer = false;
        P_BoardSelection.transform.DOScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBack);
    }

    public void OnClickVsComputer()
    {
        PlayButtonSound();
        GameManager.Instance.VsComputer = true;
        GameManager.Instance.VsLocalMode = false;
        P_CompBoardSelection.transform.DOScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBack);
    }

    public void OnClickPlayers(int players)
    {
        PlayButtonSound();
        // Stores the chosen player count for later scenes to read, and nothing in this menu reads
        // it back.
        PlayerPrefs.SetInt("PLAYERS_SELECTED", players);
    }

    /// <summary>
    /// In local mode the names panel follows; against the computer the match opens at once.
    /// </summary>
    public void OnClickBoard(int board)
    {
        PlayButtonSound();
        PlayerPrefs.SetInt("BOARD_SELECTED", board);
        // Example: in local mode, board 7 swaps to the name panel. Against the computer, board 5
        // loads VsComputer5 and any other value loads VsComputer7.
        if (GameManager.Instance.VsLocalMode)
        {
            P_BoardSelection.transform.DOScale(new Vector2(0, 0), 0.3f).SetEase(Ease.InBack);
            P_NameColorSelection.transform.DOScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBack);
        }
        else if (board == 5)
        {
            SceneManager.LoadScene("VsComputer5");
        }
        else
        {
            SceneManager.LoadScene("VsComputer7");
        }
    }

    public void OnClickBoardBack()
    {
        PlayButtonSound();
        // Closes whichever board panel the current mode opened.
        if (GameManager.Instance.VsLocalMode)
        {
            P_BoardSelection.transform.DOScale(new Vector2(0, 0), 0.3f).SetEase(Ease.InBack);
        }
        else
        {
            P_CompBoardSelection.transform.DOScale(new Vector2(0, 0), 0.3f).SetEase(Ease.InBack);
        }
    }

    void PlayButtonSound()
    {
        // A SOUND value of 0 means sound is on, and SoundHandler.MuteAll stores 1.
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            SoundHandler.Instance.Button_Sound.Play();
        }
    }
}
