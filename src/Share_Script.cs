/*
 * Opens the Android share sheet with a fixed subject and message. The click handler fills the two
 * fields and then starts a coroutine. The coroutine builds an ACTION_SEND plain-text intent
 * through Unity's Java bridge and launches it from the current Unity activity. The fields must be
 * set before the coroutine runs, because it reads them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Share_Script : MonoBehaviour
{

    string subject_UP;
    string body_UP;

    public void OnAndroidTextSharingClick_UP_Share()
    {
        subject_UP = "This is awesome Board Game: Ludo Twist ";
        body_UP = "This is awesome Board Game: Ludo Twist\n\nDownload Ludo Twist Game from: https://play.google.com/store/apps/details?id=com.example.LudoTwist";
        StartCoroutine(ShareAndroidText_UP_Share());
        AnalyticsManager.Instance.LogScreen("Share button pressed");
    }

    IEnumerator ShareAndroidText_UP_Share()
    {

        // Waits for the end of the current frame before any Java calls are made.
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject_UP);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body_UP);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // createChooser wraps the intent so that Android lists the apps that accept plain text,
        // under the title Share Via.
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }
}
