/*
 * Handles the back and play buttons of the local-mode name panel, which MainMenu owns and opens
 * after a board is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SelectNameAndColorScript : MonoBehaviour
{
    public GameObject    Btn_Play;
    public GameObject    Blue_Dot, Red_Dot, Green_Dot, Yellow_Dot;
    public GameObject    P1_TextField, P2_TextField, P3_TextField, P4_TextField;
    public static SelectNameAndColorScript Instance;


    void Awake ()
    {
        Instance = this;
    }
    public void OnClickBack()
    {
        SoundHandler.Instance.Button_Sound.Play();
        // Back undoes the step from board selection by shrinking this panel and growing the board
        // panel again.
        MainMenu.Instance.P_NameColorSelection.transform.DOScale(new Vector2(0, 0), 0.3f).SetEase(Ease.InBack);
        MainMenu.Instance.P_BoardSelection.transform.DOScale(new Vector2(1, 1), 0.3f).SetEase(Ease.OutBack);
    }

    public void OnClickPlay()
    {
        SoundHandler.Instance.Button_Sound.Play();
        // Reads the value stored by MainMenu.OnClickBoard. A value of 5 opens GameScene5, and any
        // other value opens GameScene.
        if (PlayerPrefs.GetInt("BOARD_SELECTED") == 5)
        {
            SceneManager.LoadScene("GameScene5");
        }
        else
        {
            SceneManager.LoadScene("GameScene");
        }
    }

}
