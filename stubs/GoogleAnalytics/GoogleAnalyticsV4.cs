// Stand-in for the Google Analytics plug-in (an analytics service, not rebuilt): it prints each
// screen name that it is given.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title) => Debug.Log("[analytics] " + title);
}
