// Stand-in for the mobile ads plug-in (banner and full-screen ads): nothing is fetched or drawn; each call is logged,
// an ad is loaded at once, and a shown full-screen ad is closed at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height)
        {
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            Debug.Log("[Ads] banner " + adUnitId + " created at the " + position);
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[Ads] banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            Debug.Log("[Ads] banner " + adUnitId + " shown");
        }

        public void Hide()
        {
            Debug.Log("[Ads] banner " + adUnitId + " hidden");
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("[Ads] full-screen ad " + adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Shows the ad (only logged); it is closed at once and must be loaded again.
        public void Show()
        {
            Debug.Log("[Ads] full-screen ad " + adUnitId + " shown and closed");
            loaded = false;
            if (AdClosed != null)
            {
                AdClosed(this, EventArgs.Empty);
            }
        }
    }
}
