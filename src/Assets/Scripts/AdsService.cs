/*
 * Ties the ad manager to the end screen. Start registers OnAdsResult as the callback and requests
 * video, interstitial and banner ads. A completed video restarts the wait before the next one and
 * rewards coins through the current Gameplay's rebriefing. An interstitial result releases the
 * replay button, with a delay only if the ad completed. Any completed ad type is requested again.
 */
using UnityEngine;

public class AdsService : MonoBehaviour
{
    public float timeBetweenVideos = 60f;
    public float delayOfReplayButton = 0.5f;

    /// <summary>
    /// Starts at 0, so the first video check passes at once. A video completed at 100 s moves it to
    /// 160 s with the default 60.
    /// </summary>
    private float timeOfNextVideo;

    //-----------------------------------------
    // Monobehaviour's Methods
    //-----------------------------------------
    void Awake()
    {
        Collector.adsServiceComponent = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        MyAdsManager.Instance.SetCallback(OnAdsResult);
        MyAdsManager.Instance.RequestAds(eMyAdsTypes.VIDEO);
        MyAdsManager.Instance.RequestAds(eMyAdsTypes.INTERSTIAL);
        MyAdsManager.Instance.RequestAds(eMyAdsTypes.BANNER);
    }

    //-------------------------------
    // Public methods
    //-------------------------------
    public bool Check_Timer_For_Video()
    {
        return Time.time >= timeOfNextVideo;
    }

    public bool Is_Rewarded_Video_Ready()
    {
        return MyAdsManager.Instance.IsAdsAvailable(eMyAdsTypes.VIDEO);
    }

    //-------------------------------
    // Internal
    //-------------------------------
    private void OnAdsResult(eMyAdsTypes adsType, bool isCompleted)
    {
        Rebriefing rebriefing = Collector.GameplayComponent.rebriefing;
        if (adsType == eMyAdsTypes.VIDEO && isCompleted)
        {
            timeOfNextVideo = Time.time + timeBetweenVideos;
            StartCoroutine(rebriefing.RewardCoins_Coroutine(Collector.GameComponent.amountOfCoinsForVideo));
        }
        else if (adsType == eMyAdsTypes.INTERSTIAL)
        {
            StartCoroutine(isCompleted ? rebriefing.Activate_Replay_Button_Coroutine(delayOfReplayButton)
                : rebriefing.Force_Activate_Replay_Button_Coroutine());
        }

        if (isCompleted)
        {
            MyAdsManager.Instance.RequestAds(adsType);
        }
    }
}
