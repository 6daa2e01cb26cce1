/// <summary>
/// Why a rewarded video is shown; UnityAds passes it back to OnSuccess handlers once the video
/// finishes.
/// </summary>
public enum WatchAdReason
{
    FreeCoins,
    GetExtraLive
}
