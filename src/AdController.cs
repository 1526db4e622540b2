// Stand-in for the ad network: no ad SDK is linked. A request marks the ad as loaded, and showing
// an ad prints what would be shown through Debug.Log.
using UnityEngine;

/// <summary>
/// Single persistent instance for the banner, interstitial and rewarded video ads. Ads are
/// requested only while online, and only a requested ad can be shown.
/// </summary>
[DisallowMultipleComponent]
public class AdController : MonoBehaviour
{
    /// <summary>
    /// What a rewarded video pays out.
    /// </summary>
    public enum RewardBasedVideoAdType
    {
        GameContinue
    }

    public static AdController Instance;

    private bool _bannerLoaded;
    private bool _bannerShown;
    private bool _interstitialLoaded;
    private bool _rewardBasedVideoLoaded;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    #endregion // UNITY_FUNCTIONS

    public void CheckInternetConnectionAndRequest()
    {
        if (GameController.Instance.CheckInternetAvailability() == false)
            return;

        RequestBanner();
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    public void DisplayBanner()
    {
        if (_bannerLoaded == false || _bannerShown)
            return;

        _bannerShown = true;
        Debug.Log("Ad: banner shown");
    }

    /// <summary>
    /// The banner stays loaded, so it can be shown again without a new request.
    /// </summary>
    public void HideBanner()
    {
        if (_bannerShown == false)
            return;

        _bannerShown = false;
        Debug.Log("Ad: banner hidden");
    }

    /// <summary>
    /// An interstitial is shown once; the next one needs a new request.
    /// </summary>
    public void DisplayInterstitial()
    {
        if (_interstitialLoaded == false)
            return;

        _interstitialLoaded = false;
        Debug.Log("Ad: interstitial shown");
    }

    /// <summary>
    /// The video is watched to the end at once, so the reward is paid straight away.
    /// </summary>
    public void DisplayRewardBasedVideo(RewardBasedVideoAdType rewardBasedVideoAdType)
    {
        if (_rewardBasedVideoLoaded == false && GameController.Instance.CheckInternetAvailability())
        {
            RequestRewardBasedVideo();
        }

        if (_rewardBasedVideoLoaded == false)
        {
            Debug.Log("Ad: rewarded video not available");
            return;
        }

        _rewardBasedVideoLoaded = false;
        Debug.Log("Ad: rewarded video shown (" + rewardBasedVideoAdType + ")");
        RewardBasedVideoRewarded(rewardBasedVideoAdType);
    }

    private void RequestBanner()
    {
        _bannerLoaded = true;
    }

    private void RequestInterstitial()
    {
        _interstitialLoaded = true;
    }

    private void RequestRewardBasedVideo()
    {
        _rewardBasedVideoLoaded = true;
    }

    private void RewardBasedVideoRewarded(RewardBasedVideoAdType rewardBasedVideoAdType)
    {
        if (rewardBasedVideoAdType == RewardBasedVideoAdType.GameContinue)
        {
            // Spends the one continue of this match, then closes the continue screen; UIGameContinue
            // set its Yes flag before the ad, so closing resumes the match instead of ending it.
            FindObjectOfType<UIGameContinue>().GameContinue();
            FindObjectOfType<UIController>().UIHide();
        }
    }
}
