/*
 * Holds two game-mode flags on the first instance to wake, kept across scene loads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public bool VsComputer;
    public bool VsLocalMode;
    public static GameManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }
}
