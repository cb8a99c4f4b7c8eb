/*
 * Wraps Unity Ads rewarded video. Start initializes the service and publishes the instance.
 * ShowRewardAds plays a video and stores one caller callback, and HandleShowResult settles it,
 * granting one life on a finished view and tracking the outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance { get; private set; }

    public bool RewardAdsIsReady
    {
        get
        {
            // False until the ads service has initialized.
            if(!Advertisement.isInitialized)
            {
                return false;
            }

            return Advertisement.IsReady(REWARDED_VIDEO_KEY);
        } 
    }

    private const string GAME_ID = "YOUR_UNITY_ADS_GAME_ID";
    private const string REWARDED_VIDEO_KEY = "rewardedVideo";

    [SerializeField] private bool _testMode;

    private System.Action<bool> _rewardCompletedCallBack;
    /// <summary>
    /// True from Show until the result arrives, which blocks overlapping shows.
    /// </summary>
    private bool _rewardStarted = false;

    private void Start()
    {
        Instance = this;

        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize(GAME_ID, _testMode);
    }

    /// <summary>
    /// Reports false at once when no ad is ready. While an ad is already playing, the new call
    /// returns without ever invoking its callback.
    /// </summary>
    public void ShowRewardAds(System.Action<bool> callBack)
    {
        if(!RewardAdsIsReady)
        {
            callBack(false);
            return;
        }

        if(_rewardStarted)
        {
            return;
        }

        _rewardCompletedCallBack = callBack;

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show(REWARDED_VIDEO_KEY, options);
        _rewardStarted = true;
    }

    private void HandleShowResult(ShowResult result)
    {
        _rewardStarted = false;

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            InvokeRewardCompletedCallBack(true);

            if (LivesManager.Instance != null)
            {
                LivesManager.Instance.Lives += 1;
                DevToDev.Analytics.CurrencyAccrual(1, "lives", DevToDev.AccrualType.Earned);
            }

            AnalyticsManager.TrackRewardVideo(true);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            AnalyticsManager.TrackRewardVideo(false);
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            AnalyticsManager.TrackRewardVideo(false);
        }

        // After a Finished result the callback was already invoked and cleared, so this reaches
        // the caller only for Skipped, Failed or other results.
        InvokeRewardCompletedCallBack(false);
    }

    private void InvokeRewardCompletedCallBack(bool result)
    {
        // Clearing after the call makes each stored callback run at most once.
        if(_rewardCompletedCallBack != null)
        {
            _rewardCompletedCallBack.Invoke(result);
            _rewardCompletedCallBack = null;
        }
    }
}
