/*
 * Edits the player names on the name-selection screen and decides whether the play button is
 * shown. Start fills four input fields from saved names, which Loader seeds on its first run. Each
 * field's change event is meant to call OnValueChange with its own player number. That call saves
 * the name, then checks every field the current player count needs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{

    public InputField Player1;
    public InputField Player2;
    public InputField Player3;
    public InputField Player4;
    // Use this for initialization
    void Start()
    {
        Player1.text = PlayerPrefs.GetString("PLAYER1_NAME");
        Player2.text = PlayerPrefs.GetString("PLAYER2_NAME");
        Player3.text = PlayerPrefs.GetString("PLAYER3_NAME");
        Player4.text = PlayerPrefs.GetString("PLAYER4_NAME");
    }

    /// <summary>
    /// A name is saved only if it has at least three characters. For example, "Al" is not stored,
    /// so the last saved name stays in PlayerPrefs.
    /// </summary>
    public void OnValueChange(int PlayerNo)
    {
        if (Player1.text.Length > 2 && PlayerNo == 1)
        {
            PlayerPrefs.SetString("PLAYER1_NAME", Player1.text);
        }
        if (Player2.text.Length > 2 && PlayerNo == 2)
        {
            PlayerPrefs.SetString("PLAYER2_NAME", Player2.text);
        }
        if (Player3.text.Length > 2 && PlayerNo == 3)
        {
            PlayerPrefs.SetString("PLAYER3_NAME", Player3.text);
        }
        if (Player4.text.Length > 2 && PlayerNo == 4)
        {
            PlayerPrefs.SetString("PLAYER4_NAME", Player4.text);
        }
        // Each mode needs every field it uses to hold three or more characters. In two-player mode
        // the fields checked are 1 and 3. Any other count leaves the button as it was.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            if (Player1.text.Length > 2 && Player2.text.Length > 2 && Player3.text.Length > 2 && Player4.text.Length > 2)
            {
                SelectNameAndColorScript.Instance.Btn_Play.SetActive(true);
            }
            else
            {
                SelectNameAndColorScript.Instance.Btn_Play.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            if (Player1.text.Length > 2 && Player2.text.Length > 2 && Player3.text.Length > 2)
            {
                SelectNameAndColorScript.Instance.Btn_Play.SetActive(true);
            }
            else
            {
                SelectNameAndColorScript.Instance.Btn_Play.SetActive(false);
            }
        }
        else if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            if (Player1.text.Length > 2 && Player3.text.Length > 2)
            {
                SelectNameAndColorScript.Instance.Btn_Play.SetActive(true);
            }
            else
            {
                SelectNameAndColorScript.Instance.Btn_Play.SetActive(false);
            }
        }
    }
}
