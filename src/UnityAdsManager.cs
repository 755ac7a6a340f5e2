/*
 * Wraps Unity Ads behind a singleton with two show paths: the default placement for gameplay and
 * "lobbyAds" for the lobby. Each path returns early with no network or when its ad is not ready,
 * then shows the ad with its own result callback. Only a Finished result is acted on: gameplay
 * calls UIManager_GamePlay.FinishAds, and the lobby calls UIManager_ItemShop.FinishAd. Skipped and
 * failed results are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance to wake.
    /// </summary>
    public static UnityAdsManager instace;

    void Awake()
    {
        if (instace == null)
        {
            instace = this;
        }
    }

    public bool IsReadyAds()
    {
        return Advertisement.IsReady();
    }

    public bool IsReadyAds(string vID)
    {
        return Advertisement.IsReady(vID);
    }

    public void ShowAd()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult_GamePlay;
            // A null placement ID shows the default placement, which matches the parameterless
            // IsReady check above.
            Advertisement.Show(null, options);
        }
    }

    private void HandleShowResult_GamePlay(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                UIManager_GamePlay.instance.FinishAds();                
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void ShowAd_Lobby()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        if (Advertisement.IsReady("lobbyAds"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult_Lobby;
            Advertisement.Show("lobbyAds", options);
        }
    }

    private void HandleShowResult_Lobby(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                UIManager_ItemShop.instance.FinishAd();
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
