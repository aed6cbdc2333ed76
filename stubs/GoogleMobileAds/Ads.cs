// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): each ad is a blank
// placeholder. A load completes on a later frame with OnAdLoaded; Show and Hide print a line; an
// interstitial's Show prints one and raises OnAdClosed on a later frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");

        readonly string name;

        AdSize(string name) { this.name = name; }

        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        readonly AdSize size;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { size = adSize; }

        public void LoadAd(AdRequest request) => Engine.Later(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));

        public void Show() => Console.WriteLine("[ads] " + size + " ad shown (blank placeholder)");

        public void Hide() => Console.WriteLine("[ads] " + size + " ad hidden");
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Engine.Later(() => loaded = true);

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("[ads] interstitial shown (blank placeholder)");
            Engine.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy() { }
    }
}
