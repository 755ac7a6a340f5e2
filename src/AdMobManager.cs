/*
 * Single instance that owns one top banner and one interstitial from the Google Mobile Ads plugin
 * and survives scene loads. Awake creates both and loads the interstitial right away. The
 * interstitial reloads every time it is closed, so ShowFullScreenAD usually has one ready. The
 * banner loads only when LoadBannerAD is called.
 */
using UnityEngine;

public class AdMobManager : MonoBehaviour {

    public static AdMobManager instance = null;
    GoogleMobileAds.Api.BannerView banner;
    GoogleMobileAds.Api.AdRequest request;
    GoogleMobileAds.Api.InterstitialAd fullAD;
	// Use this for initialization
	void Awake () {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second copy, for example one from a reloaded scene, destroys its own object so
            // that only one manager stays across scenes.
            Destroy(this.gameObject);
            return;
        }
        string _adUnitBanner = string.Empty;
        string _adUnitFull = string.Empty;

        _adUnitBanner = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        _adUnitFull = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        banner = new GoogleMobileAds.Api.BannerView(_adUnitBanner, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);
        fullAD = new GoogleMobileAds.Api.InterstitialAd(_adUnitFull);
        request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        fullAD.LoadAd(request);
        // A shown interstitial cannot be shown again, so a new request is loaded as soon as the ad
        // closes.
        fullAD.AdClosed += (sender, e) =>
        {
            GoogleMobileAds.Api.AdRequest _request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
            fullAD.LoadAd(_request);
        };
        DontDestroyOnLoad(this.gameObject);
    }
	
    void Start()
    {

    }

    /// <summary>
    /// Builds a fresh request on every call; call it before ShowBannerAD so the banner has content
    /// to show.
    /// </summary>
    public void LoadBannerAD()
    {
        GoogleMobileAds.Api.AdRequest _request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        banner.LoadAd(_request);
    }
    public void ShowBannerAD()
    {
        banner.Show();
    }
    public void HideBannerAD()
    {
        banner.Hide();
    }
    public void ShowFullScreenAD()
    {
        // If no interstitial has finished loading, nothing is shown and no error is raised.
        if (fullAD.IsLoaded())
        {
            fullAD.Show();
        }
    }

    public void HideFullScreenAD()
    {

    }
}
