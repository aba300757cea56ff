/*
 * Shows Unity Ads videos and pays rewards in crystals, revive or fuel when a video finishes.
 * Update keeps calling Advertisement.Initialize each frame while ads are supported and not yet
 * initialized. A RestartGame event shows the skippable placement only if an ad is ready and at
 * least 300 seconds have passed since LastAdViowed. The public revive, shop and fuel methods show
 * the rewarded placement without that check. Every show method sets timeScale to 0, stamps
 * LastAdViowed and sends an analytics event, and its callback sets timeScale back to 1 before
 * acting on the result.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GlobalVars;

/// <summary>
/// Shows Unity rewarded videos, and a skippable one on restart. Rewards are given only on
/// Finished; Skipped and Failed give nothing.
/// </summary>
public class AdsManager:MonoBehaviour
{
    MissionManager MM;
    /// <summary>
    /// Time.time of the last ad of any kind, so a rewarded ad also delays the next restart ad. It
    /// starts at 0, so the first restart ad needs Time.time of at least 300.
    /// </summary>
    float LastAdViowed;

    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// Placement ids passed to Advertisement.Show; the rewarded one is shared by the revive, shop
    /// and fuel ads.
    /// </summary>
    readonly string Rewared = "rewardedVideo";
    readonly string Skippable = "skippable";
    void Awake()
    {
        MM = FindObjectOfType<MissionManager>();
    }
    void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled manager no longer gets restart events
        // from the static hub.
        EventsClass.RestartGame += ShowSkippableAd;
    }
    void OnDisable()
    {
        EventsClass.RestartGame -= ShowSkippableAd;
    }
    void ShowSkippableAd()
    {
        if (ShouldShowSkippableAd())
        {
            ShowSkipVideo();
        }
    }
    bool ShouldShowSkippableAd()
    {
        // Example: last ad at 100 s and restart at 350 s gives 250, so no ad is shown; a restart
        // at 400 s gives 300, which passes.
        float timeSinceLastSkippableAd = Time.time - LastAdViowed;
        if (timeSinceLastSkippableAd < 300f) 
        {
            return false;
        }
        if(!IsAdsReady())
        {
            return false;
        }
        return true;
    }
    void Update () 
    {
        if (!Advertisement.isInitialized && Advertisement.isSupported)
        {
            // The second argument is Unity Ads test mode, here off.
            Advertisement.Initialize(gameId, false);
        }
	}
    public bool IsAdsReady()
    {
        return Advertisement.IsReady();
    }
    void ShowSkipVideo()
    {
        Time.timeScale = 0;
        LastAdViowed = Time.time;
        AnalysisManager.AdType("Ad_5Min");
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleSkippableVideoResult;
        Advertisement.Show(Skippable, options);
    }
    void HandleSkippableVideoResult(ShowResult result)
    { 
        // Set back to 1 first, whatever the result, so the game resumes even when nothing is
        // granted.
        Time.timeScale = 1;
        if (result == ShowResult.Skipped)
        {
           //Do Nothing
        }
        else if (result == ShowResult.Finished)
        {
            // No Money To Give
        }
        else if (result == ShowResult.Failed)
        {
        }
    }
    public void ShowReviveVideo()
    {
        Time.timeScale = 0;
        LastAdViowed = Time.time;
        AnalysisManager.AdType("Ad_Revive");
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(Rewared, options);
    }
    void HandleShowResult(ShowResult result)
    {
        Time.timeScale = 1;
        if (result == ShowResult.Finished)
        {   
            // Raises the revive event before adding 100 crystals and showing the +100 message.
            EventsClass.CallPlayerRevived();
            EconomyManager.AddCrystals(100);
            MessagePanel.ShowCashMessage("+100", Color.green);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
    public void ShowShopAd()
    {
        Time.timeScale = 0;
        LastAdViowed = Time.time;
        AnalysisManager.AdType("Ad_Shop");
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult500;
        Advertisement.Show(Rewared, options);
    }
    void HandleShowResult500(ShowResult result)
    {
        Time.timeScale = 1;
        if (result == ShowResult.Finished)
        {
            // A finished shop video adds 300 crystals and shows a matching +300 message.
            EconomyManager.AddCrystals(300);
            MessagePanel.ShowCashMessage("+300", Color.green);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    public void ShowAddFuel()
    {
        Time.timeScale = 0;
        LastAdViowed = Time.time;
        AnalysisManager.AdType("Ad_Fuel");
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResultFuel;
        Advertisement.Show(Rewared, options);
    }
    void HandleShowResultFuel(ShowResult result)
    {
        Time.timeScale = 1;
        if (result == ShowResult.Finished)
        {
            // Only a finished video calls FullPanel.AddToFuel with 3 and true.
            FullPanel.AddToFuel(3,true);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
