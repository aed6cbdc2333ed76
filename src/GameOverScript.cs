/*
 * Lays out the game-over winner list to match the player count saved in PlayerPrefs, then logs the
 * screen to analytics. Both text lists are indexed by row, and each front text shares a row with
 * the text at the same index. Rows that are unused are hidden, and the rows that remain are moved
 * so they sit evenly.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour
{
    public List<Text> WinnerTextList;
    public List<Text> WinnerFrontTextList;
    public static GameOverScript Instance;

    // Use this for initialization
    void Start()
    {
        // Set on every Start, so the newest game-over screen replaces any earlier reference.
        Instance = this;

        // Three players: the fourth row's front text is hidden and row 1 is moved to y 121,
        // keeping each x.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            WinnerFrontTextList[2].gameObject.SetActive(false);

            WinnerTextList[1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(WinnerTextList[1].transform.GetComponent<RectTransform>().anchoredPosition.x, 121f);
            WinnerFrontTextList[1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(WinnerFrontTextList[1].transform.GetComponent<RectTransform>().anchoredPosition.x, 121f);
        }
        // Two players: front texts 1 and 2 are hidden, row 0 moves to y 200 and row 3 to y 50.
        // Both lists need at least four entries here. Any other count, such as 4, leaves the scene
        // layout unchanged.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            WinnerFrontTextList[1].gameObject.SetActive(false);
            WinnerFrontTextList[2].gameObject.SetActive(false);

            WinnerTextList[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(WinnerTextList[0].transform.GetComponent<RectTransform>().anchoredPosition.x, 200f);
            WinnerFrontTextList[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(WinnerFrontTextList[0].transform.GetComponent<RectTransform>().anchoredPosition.x, 200f);

            WinnerTextList[3].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(WinnerTextList[3].transform.GetComponent<RectTransform>().anchoredPosition.x, 50f);
            WinnerFrontTextList[3].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(WinnerFrontTextList[3].transform.GetComponent<RectTransform>().anchoredPosition.x, 50f);
        }
		
		AnalyticsManager.Instance.LogScreen("GameOver");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
