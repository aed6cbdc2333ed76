/*
 * Serves three ad slots through the Google Mobile Ads API: a bottom banner, a bottom
 * medium-rectangle banner and an interstitial. Start creates and loads all three and hides both
 * banners at once. Load events from the SDK then set the loaded flags that guard every later show
 * and hide call. A loaded standard banner is shown right away, while the rectangle waits for
 * ShowRectBanner. Each interstitial is destroyed and replaced by a fresh request once closed, and
 * each show is reported through AnalyticsManager.Instance, which must exist by then.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    public string AndroidBannerID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string AndroidRectBannerID = "YOUR_ANDROID_RECT_BANNER_AD_UNIT_ID";
    public string AndroidInterstitialID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// Passed to AddTestDevice in each of the three ad requests.
    /// </summary>
    private string testID = "YOUR_TEST_DEVICE_ID";
    private string appId = "YOUR_ADMOB_APP_ID";

    private InterstitialAd interstitial;
    /// <summary>
    /// Set only by the load handlers and never cleared, so show and hide calls made before the
    /// first load do nothing.
    /// </summary>
    public bool b_BannerLoaded;
    public bool b_RectBannerLoaded;
    private BannerView banner;
    private BannerView rect_banner;

    public static AdmobManager Instance;

    void Awake()
    {
		// The most recent instance to wake becomes the shared Instance, and DontDestroyOnLoad
		// keeps it alive across scene loads.
		Instance = this;
        DontDestroyOnLoad(this);	
	}

    void Start()
    {
        Debug.Log("Start");
        RequestBannerAd();
        RequestRectBannerAd();
        // Loading is asynchronous, so these hides run before any load result arrives; the banner
        // load handler later shows the standard banner anyway.
        banner.Hide();
        rect_banner.Hide();
        RequestInterstitial();
    }
    void RequestInterstitial()
    {
        Debug.Log("RequestInterstitial");
        // A new InterstitialAd object is built for every request, since the closed handler
        // destroys the previous one.
        interstitial = new InterstitialAd(AndroidInterstitialID);
        interstitial.OnAdClosed += this.HandleOnInterstitialClosed;
        interstitial.OnAdFailedToLoad += this.HandleOnInterstitialFailedLoad;
        AdRequest request = new AdRequest.Builder().AddTestDevice(testID).Build();
        interstitial.LoadAd(request);
        Debug.Log("RequestedInterstitialAd");
    }
  
    private void RequestBannerAd()
    {
        Debug.Log("RequestBannerAd");
        banner = new BannerView(AndroidBannerID, AdSize.Banner, AdPosition.Bottom);
        banner.OnAdLoaded += this.HandleOnBannerLoaded;
        banner.OnAdFailedToLoad += this.HandleOnBannerFailedLoad;
        AdRequest request = new AdRequest.Builder().AddTestDevice(testID).Build();
        banner.LoadAd(request);
        Debug.Log("RequestedBannerAd");
    }

    private void RequestRectBannerAd()
    {
        Debug.Log("RequestRectBannerAd");
        rect_banner = new BannerView(AndroidRectBannerID, AdSize.MediumRectangle, AdPosition.Bottom);
        rect_banner.OnAdLoaded += this.HandleOnRectBannerLoaded;
        rect_banner.OnAdFailedToLoad += this.HandleOnRectBannerFailedLoad;
        AdRequest request = new AdRequest.Builder().AddTestDevice(testID).Build();
        rect_banner.LoadAd(request);
        Debug.Log("RequestRectBannerAd");
    }

    public void ShowBanner()
    {
        Debug.Log("ShowBanner");
        if(b_BannerLoaded)
        {
            banner.Show();
            AnalyticsManager.Instance.LogScreen("Banner Showed");
        }        

    }

    public void ShowRectBanner()
    {
        Debug.Log("ShowRectBanner");
        if (b_RectBannerLoaded)
        {
            rect_banner.Show();
            AnalyticsManager.Instance.LogScreen("RectBanner Showed");
        }
            
    }


    public void HideBanner()
    {
        Debug.Log("HideBanner");
        if (b_BannerLoaded)
        {
            banner.Hide();
        }            
    }

    public void HideRectBanner()
    {
        Debug.Log("HideRectBanner");
        if (b_RectBannerLoaded)
        {
            rect_banner.Hide();
        }            
    }   

    public void HandleOnInterstitialClosed(object sender, EventArgs e)
    {
        // Destroying the shown ad and requesting the next lets ShowInterstitial find a loaded ad
        // again later; a failed load is only logged and is not retried here.
        interstitial.Destroy();
        RequestInterstitial();
    }

    public void HandleOnBannerLoaded(object sender, EventArgs e)
    {
        Debug.Log("HandleOnBannerLoaded");
        b_BannerLoaded = true;
        // The standard banner appears as soon as it loads, unlike the rectangle, whose load
        // handler only sets its flag.
        ShowBanner();
    }


    public void HandleOnBannerFailedLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnRectBannerLoaded(object sender, EventArgs e)
    {
        Debug.Log("HandleOnBannerLoaded");
        b_RectBannerLoaded = true;
    }

    public void HandleOnRectBannerFailedLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnInterstitialFailedLoad(object sender, AdFailedToLoadEventArgs e)
    {
        Debug.Log("HandleOnInterstitialFailedLoad  :  " + e.Message);
    }

    public void ShowInterstitial()
    {
        Debug.Log("ShowInterstitial  :  ");
        Debug.Log("IsLoaded  :  " + interstitial.IsLoaded());
        // Nothing is shown while the current ad is still loading or after its load has failed.
        if (interstitial.IsLoaded())
        {
            Debug.Log("Shown Interstitial  111");
            interstitial.Show();
            Debug.Log("Shown Interstitial  222");
            AnalyticsManager.Instance.LogScreen("Interstitial Showed");
        }        
    }
}  
