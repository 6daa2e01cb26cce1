using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Kept across scene loads. Shows rewarded videos for the buttons that offer them and the
/// interstitial on the way back to the menu.
/// </summary>
public class UnityAds : MonoBehaviour
{
    private const string GameId = "1000000";
    private const string RewardedVideoPlacement = "rewardedVideo";

    public static UnityAds Instance;

    public static event Action<WatchAdReason> OnSuccess;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            Advertisement.Initialize(GameId);
            GameManager.OnShowAd += ShowInterstitial;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The reward is given only when the video was watched to its end.
    /// </summary>
    public void ShowRewardedVideo(WatchAdReason reason)
    {
        var options = new ShowOptions { resultCallback = result => HandleShowResult(result, reason) };
        Advertisement.Show(RewardedVideoPlacement, options);
    }

    private void HandleShowResult(ShowResult result, WatchAdReason reason)
    {
        if (result == ShowResult.Finished && OnSuccess != null)
        {
            OnSuccess(reason);
        }
    }

    private void ShowInterstitial()
    {
        Advertisement.Show();
    }
}
