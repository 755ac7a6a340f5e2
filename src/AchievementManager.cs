/*
 * Reports achievements and leaderboard scores to Google Play Games through Unity's Social API.
 * Awake activates the platform and signs in. A failed sign-in stores the obscured flag IgnoreAch;
 * on later runs Awake skips sign-in, and CheckAch and both upload methods return at once. CheckAch
 * reports progress as a percentage and records completion locally once the target is reached.
 * ShowAch and ShowLeaderboard sign in on demand before opening the platform UIs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class AchievementManager : MonoBehaviour {

    public static AchievementManager instance = null;
	// Use this for initialization
	void Awake () {
        // The first instance becomes the shared one; later copies are not destroyed.
        if (instance == null)
        {
            instance = this;
        }
        // The flag persists across runs, so one failed sign-in turns off all reporting until the
        // preference is cleared.
        if (ObscuredPrefs.GetBool("IgnoreAch", false) == true)
            return;
        {
            PlayGamesPlatform.Activate();
        }
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Log in Success");
            }
            else
            {
                Debug.Log("Log in Fail");
                ObscuredPrefs.SetBool("IgnoreAch", true);
            }
        });
	}

    void CompleteAch(CommonValue.AchIndex index)
    {
        // Achievements are tracked locally under keys made of "Ach" plus a three-digit index; for
        // example, index 7 gives "Ach007". A stored 1 marks the achievement as completed.
        int _state = ObscuredPrefs.GetInt(string.Format("Ach{0:000}", (int)index));
        
        if(_state == 0)
        {
            print("Achievement " + string.Format("{0:000}", (int)index) + " is completed!!");
            ObscuredPrefs.SetInt(string.Format("Ach{0:000}", (int)index), 1);
        }
        
    }
    /// <summary>
    /// Reads the stored completion state with the same key format that CompleteAch writes.
    /// </summary>
    int GetStatusAch(CommonValue.AchIndex index)
    {
        return ObscuredPrefs.GetInt(string.Format("Ach{0:000}", (int)index));
        
    }

    public void CheckAch(CommonValue.AchIndex index, int vValue = 0)
    {
        if (ObscuredPrefs.GetBool("IgnoreAch", false) == true)
            return;
        print("ACH : " + index + "V : " + vValue);
        // Progress is vValue divided by the achievement's needNumber, scaled to a percentage; for
        // example, 3 of 10 reports 30. A vValue of 0 reports 100 outright.
        if (vValue != 0)
        {
            Social.ReportProgress(CommonValue.AchTable.achIDs[(int)index],(float)vValue / (int)CommonValue.AchTable.needNumber[(int)index] * 100f, (bool success) =>
            {
            });
        }
        else
        {
            Social.ReportProgress(CommonValue.AchTable.achIDs[(int)index], 100f, (bool success) =>
            {

            });
        }
        // Completion is recorded locally only when vValue reaches needNumber, so a vValue of 0
        // reports full progress but is not recorded as complete unless needNumber is 0 or less.
        if(vValue >= (int)CommonValue.AchTable.needNumber[(int)index])
        {
            CompleteAch(index);
        }
    }

    public void UploadBestScore(int score,int index)
    {
        if (ObscuredPrefs.GetBool("IgnoreAch", false) == true)
            return;
        string _leaderboardStr = string.Empty;
        // Index 1 or 2 selects one of two leaderboards.
        switch (index)
        {
            case 1:
                _leaderboardStr = "YOUR_LEADERBOARD_ID_SCORE_1";
                break;
            case 2:
                _leaderboardStr = "YOUR_LEADERBOARD_ID_SCORE_2";
                break;
        }
        Social.ReportScore(score, _leaderboardStr, (bool success) =>
        {
        });
    }

    public void UploadBestTime(float time, int index)
    {
        if (ObscuredPrefs.GetBool("IgnoreAch", false) == true)
            return;
        string _leaderboardStr = string.Empty;
        switch (index)
        {
            case 1:
                _leaderboardStr = "YOUR_LEADERBOARD_ID_TIME_1";
                break;
            case 2:
                _leaderboardStr = "YOUR_LEADERBOARD_ID_TIME_2";
                break;
        }
        // The cast drops the fraction, so a time of 12.9 is reported as 12.
        Social.ReportScore((long)time, _leaderboardStr, (bool success) =>
        {
        });
    }

    public void ShowAch()
    {
        // Signs in first when needed and opens the achievements list only if sign-in succeeds; on
        // failure nothing is shown.
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
                else
                {

                }
            });
        }
        else
        {
            Debug.Log("We're already signed in");
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }
    public void ShowLeaderboard()
    {
        // Always calls Authenticate, even when already signed in, and opens the leaderboards only
        // on success.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Log in Success");
                Social.ShowLeaderboardUI();
            }
            else
            {
                Debug.Log("Log in Fail");
            }
        });
    }
    /// <summary>
    /// Opens the game's social page in the external browser.
    /// </summary>
    public void ShowFacebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");
    }
}
