/*
 * Shows the saved player name in a text label once, when the scene starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Name_Script : MonoBehaviour
{
    public Text UserName;

    void Start()
    {
        UserName.text = PlayerPrefs.GetString("User_Name_String");
    }

}
