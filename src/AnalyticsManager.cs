/*
 * Forwards screen names to the assigned GoogleAnalyticsV4 component through a shared instance that
 * persists across scenes; AdmobManager reports ad displays this way.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using DG.Tweening;

public class AnalyticsManager : MonoBehaviour
{
    public GoogleAnalyticsV4 googleAnalytics;
    public static AnalyticsManager Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
    }

    public void LogScreen(string title)
    {
        googleAnalytics.LogScreen(title);
    }
}
