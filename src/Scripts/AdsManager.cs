/*
 * Keeps one persistent ad controller that shows Google AdMob banners, interstitials and rewarded
 * videos, and falls back to Unity Ads when an AdMob ad isn't loaded. Awake initializes both SDKs,
 * shows the banner chosen by the two inspector enums, loads an interstitial and requests a
 * rewarded video. Callers set GameManager.AdRequestFor before showing a rewarded ad. Whichever SDK
 * completes the ad, its reward handler reads that string to decide which UI to update and whether
 * to add a key in PlayerPrefs. UI objects are looked up with FindObjectOfType when the callback
 * arrives, so the screen that asked for the ad must still be loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using System;

using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Smart maps to AdSize.SmartBanner and Simple to AdSize.Banner when Awake builds the banner.
    /// </summary>
    public enum BannerSize
    {
        Smart,
        Simple
    }

    public enum BannerAt
    {
        Top,
        Bottom
    }



    [SerializeField]
    private string BannerAdId;
    [SerializeField]
    private string InterstitialAdId;
    [SerializeField]
    private string RewardedVideoId;
    [SerializeField]
    private string UnityAdId;


    /// <summary>
    /// Read only once, in Awake. Changing these at runtime won't move or resize the current banner;
    /// call one of the Show*Banner methods for that.
    /// </summary>
    public BannerSize Banner_Size = BannerSize.Smart;
    public BannerAt Banner_Position = BannerAt.Top;

    private BannerView AdmobBanner;
    private InterstitialAd AdmobInterstitial;

    private NativeExpressAdView NativeSmallView;
    private NativeExpressAdView NativeLargeView;



    /// <summary>
    /// Set by the first Awake to run. Any later AdsManager destroys its own GameObject, so only one
    /// survives scene loads.
    /// </summary>
    private static AdsManager instance = null;



    private RewardBasedVideoAd rewardBasedVideo;


    /// <summary>
    /// Lazily creates a GameObject carrying this component when none exists. AddComponent on an
    /// active GameObject runs Awake immediately, so the returned instance has already initialized
    /// the SDKs.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            }

            return instance;
        }
    }


    void Awake()
    {
        // A second AdsManager removes itself here, before subscribing to the shared rewarded-video
        // singleton. If it subscribed as well, each reward would run the handler twice and grant
        // two keys.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            instance = this;
            // Keeps the manager and its loaded ads alive across scene changes.
            DontDestroyOnLoad(this.gameObject);

            string appId = "ADMOB_APP_ID_PLACEHOLDER";
            // AdMob is initialized before any BannerView, InterstitialAd or rewarded request below
            // is created.
            MobileAds.Initialize(appId);

            

            // Each of the four size and position combinations maps to one Show method, which both
            // creates and shows the banner.
            if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)
            {
                Debug.Log("Simple top");
                ShowBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("Simple Bottom");
                ShowBannerAtBottom();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log("smart top");
                ShowSmartBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom();
            }

            // Loads an AdMob interstitial and initializes Unity Ads up front, so ShowInterstitial
            // and the fallbacks have an ad source ready.
            InitInterstitial();
            InitUnity();

            // RewardBasedVideoAd.Instance is an SDK-wide singleton. Its events are routed to the
            // handlers below, and the reward outcome is handled in HandleRewardBasedVideoRewarded.
            this.rewardBasedVideo = RewardBasedVideoAd.Instance;

            this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
            this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

            // Starts loading the first rewarded video, so ShowRewardedVideoAd can find one loaded.
            this.RequestRewardBasedVideo();
        }

    }

    /// <summary>
    /// Each Init*Banner method assigns a new BannerView to AdmobBanner and starts loading it.
    /// HideBanner then acts on whichever banner was created last.
    /// </summary>
    public void InitSmartBannerAtTop()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest bannerRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(bannerRequest);
    }

    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest bannerRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(bannerRequest);
    }

    public void InitBannerAtTop()
    {
        // Uses the standard 320x50 banner anchored at the top-right corner, whereas the smart
        // variants span the screen width.
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.TopRight);
        AdRequest bannerRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(bannerRequest);
    }

    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest bannerRequest = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(bannerRequest);
    }

    /// <summary>
    /// Show is called right after LoadAd, without waiting for the banner's loaded event.
    /// </summary>
    public void ShowSmartBannerAtTop()
    {
        InitSmartBannerAtTop();
        AdmobBanner.Show();
    }

    public void ShowSmartBannerAtBottom()
    {
        InitSmartBannerAtBottom();
        AdmobBanner.Show();
    }

    public void ShowBannerAtTop()
    {
        InitBannerAtTop();
        AdmobBanner.Show();
    }

    public void ShowBannerAtBottom()
    {
        InitBannerAtBottom();
        AdmobBanner.Show();
    }

    /// <summary>
    /// Needs AdmobBanner to have been created by an Init or Show method; Awake does this, so after
    /// Awake this hides the most recent banner.
    /// </summary>
    public void HideBanner()
    {
        AdmobBanner.Hide();
    }

    /// <summary>
    /// Builds a new InterstitialAd and starts loading it. IsLoaded stays false until the SDK
    /// finishes loading.
    /// </summary>
    public void InitInterstitial()
    {
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobInterstitial.LoadAd(request);
    }

    /// <summary>
    /// When AdMob isn't ready, starts a new AdMob load for a later call and shows the default Unity
    /// Ads placement if it is ready. If neither source is ready, nothing is shown.
    /// </summary>
    public void ShowInterstitial()
    {
        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
        else
        {
            InitInterstitial();
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
    }

    /// <summary>
    /// Loads into the shared rewarded-video singleton under RewardedVideoId. The result arrives
    /// through the handlers registered in Awake.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, RewardedVideoId);
    }

    public event EventHandler<EventArgs> OnAdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
    public event EventHandler<EventArgs> OnAdOpening;
    public event EventHandler<EventArgs> OnAdStarted;
    public event EventHandler<EventArgs> OnAdClosed;
    public event EventHandler<Reward> OnAdRewarded;
    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {

    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {

    }
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {

    }
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {

    }
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {

    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {

    }
    /// <summary>
    /// Handles the AdMob reward by branching on GameManager.AdRequestFor with case-sensitive
    /// Equals. "KeyMain" and "key" are separate requests, and a value matching no branch grants
    /// nothing. The Finished case in HandleShowResult repeats these branches for Unity Ads, so a
    /// change to a reward has to be made in both places.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "User rewarded with: " + amount.ToString() + " " + type);


        // PlayerPrefs.GetInt returns 0 when TotalKeys is unset, so the first reward stores 1; with
        // 3 stored, this writes 4.
        if (GameManager.AdRequestFor.Equals("Resume"))
        {
            // PlayUi must exist in the loaded scene, otherwise plui is null and the call below
            // throws.
            PlayUi plui = (PlayUi)FindObjectOfType(typeof(PlayUi));
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
            GameManager.RewardedForAd = "Yes";
            plui.AdRewardedOrNotCo("Rewarded");
        }
        else if (GameManager.AdRequestFor.Equals("Coins"))
        {
            MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));
            GameManager.RewardedForAdMain = "Yes";
            // Starts the coroutine by name, so MainUi needs a coroutine with exactly this name
            // that takes the status string.
            mainUi.StartCoroutine("CoinsRewardedByAdOrNot", "Rewarded");
        }
        else if (GameManager.AdRequestFor.Equals("LuckyDraw"))
        {
            // Set before ProcessLuckyDraw starts, so the flag is already true when that coroutine
            // first runs.
            GameManager.IsLuckyDrawAd = true;
            MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));

            mainUi.StartCoroutine("ProcessLuckyDraw");
        }

        else if (GameManager.AdRequestFor.Equals("KeyMain"))
        {

            MainUi main = (MainUi)FindObjectOfType(typeof(MainUi));
            main.watchVideoPanel.SetActive(false);
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
            // Refreshes the main-screen key counter from the value just saved.
            main.mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            main.firstKey.SetActive(true);
            main.closeVideoPanel();
            main.keyRewardedPanel.SetActive(true);
            Debug.Log("finish/ndone");
        }

        else if (GameManager.AdRequestFor.Equals("key"))
        {
            PlayUi plui = (PlayUi)FindObjectOfType(typeof(PlayUi));
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
            plui.close();
            plui.keyrewardedPanel.SetActive(true);
        }

    }

    /// <summary>
    /// Prefers the AdMob rewarded video. If it isn't loaded, requests another for a later call and
    /// immediately tries Unity Ads, whose outcome comes back through HandleShowResult.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
            ShowUnityRewardedAd();
        }
    }




    /// <summary>
    /// The isInitialized guard makes repeated calls harmless after the first.
    /// </summary>
    public void InitUnity()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(UnityAdId);
        }
    }

    /// <summary>
    /// Uses the opposite priority to ShowInterstitial: Unity Ads first, then the AdMob
    /// interstitial. Nothing shows if neither is ready.
    /// </summary>
    public void ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }

    }

    /// <summary>
    /// Shows the "rewardedVideo" Unity Ads placement and routes its outcome to HandleShowResult.
    /// </summary>
    public void ShowUnityRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);

    }

    /// <summary>
    /// Only Finished grants rewards, using the same AdRequestFor branches as the AdMob handler.
    /// Skipped and Failed run the same not-rewarded branches, which close the requesting panel or
    /// start the lucky-draw fallback coroutine.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                if (GameManager.AdRequestFor.Equals("Resume"))
                {
                    PlayUi plui = (PlayUi)FindObjectOfType(typeof(PlayUi));
                    PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
                    GameManager.RewardedForAd = "Yes";
                    plui.AdRewardedOrNotCo("Rewarded");
                }
                else if (GameManager.AdRequestFor.Equals("Coins"))
                {
                    GameManager.RewardedForAdMain = "Yes";
                    MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));
                    mainUi.StartCoroutine("CoinsRewardedByAdOrNot", "Rewarded");
                }
                else if (GameManager.AdRequestFor.Equals("LuckyDraw"))
                {
                    GameManager.IsLuckyDrawAd = true;
                    MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));

                    mainUi.StartCoroutine("ProcessLuckyDraw");
                }

                else if (GameManager.AdRequestFor.Equals("KeyMain"))
                {

                    MainUi main = (MainUi)FindObjectOfType(typeof(MainUi));
                    main.watchVideoPanel.SetActive(false);
                    PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
                    main.mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
                    main.firstKey.SetActive(true);
                    main.closeVideoPanel();
                    main.keyRewardedPanel.SetActive(true);
                    Debug.Log("finish/ndone");
                }
                else if (GameManager.AdRequestFor.Equals("key"))
                {
                    PlayUi plui = (PlayUi)FindObjectOfType(typeof(PlayUi));
                    PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 1);
                    plui.close();
                    plui.watchVideoPanel.SetActive(false);
                    plui.keyrewardedPanel.SetActive(true);

                }

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");

                if (GameManager.AdRequestFor.Equals("Resume"))
                {
                    PlayUi plui = (PlayUi)FindObjectOfType(typeof(PlayUi));
                    // Set before AdRewardedOrNotCo runs, so it is already in place when PlayUi
                    // handles the not-rewarded result.
                    GameManager.NotRewardedFor = "Ad";
                    plui.AdRewardedOrNotCo("NotRewarded");
                }
                else if (GameManager.AdRequestFor.Equals("Coins"))
                {
                    MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));
                    mainUi.StartCoroutine("CoinsRewardedByAdOrNot", "NotRewarded");
                }
                else if (GameManager.AdRequestFor.Equals("LuckyDraw"))
                {
                    // Reset to false before LuckyDrawAdNotAvailable starts, so a flag left true by
                    // an earlier rewarded draw doesn't carry over.
                    GameManager.IsLuckyDrawAd = false;
                    MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));

                    mainUi.StartCoroutine("LuckyDrawAdNotAvailable");
                }
                else if (GameManager.AdRequestFor.Equals("KeyMain"))
                {
                    MainUi main = (MainUi)FindObjectOfType(typeof(MainUi));

                    main.closeVideoPanel();
                    main.watchVideoPanel.SetActive(false);
                    main.NotRewardedForKey();
                    Debug.Log("skip");
                }
                else if (GameManager.AdRequestFor.Equals("key"))
                {
                    PlayUi play = (PlayUi)FindObjectOfType(typeof(PlayUi));
                    play.close();
                    play.watchVideoPanel.SetActive(false);
                }
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                if (GameManager.AdRequestFor.Equals("Resume"))
                {
                    PlayUi plui = (PlayUi)FindObjectOfType(typeof(PlayUi));
                    GameManager.NotRewardedFor = "Ad";
                    plui.AdRewardedOrNotCo("NotRewarded");
                }
                else if (GameManager.AdRequestFor.Equals("Coins"))
                {
                    MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));
                    mainUi.StartCoroutine("CoinsRewardedByAdOrNot", "NotRewarded");
                }
                else if (GameManager.AdRequestFor.Equals("LuckyDraw"))
                {
                    GameManager.IsLuckyDrawAd = false;
                    MainUi mainUi = (MainUi)FindObjectOfType(typeof(MainUi));

                    mainUi.StartCoroutine("LuckyDrawAdNotAvailable");
                }
                else if (GameManager.AdRequestFor.Equals("KeyMain"))
                {
                    MainUi main = (MainUi)FindObjectOfType(typeof(MainUi));

                    main.closeVideoPanel();
                    main.watchVideoPanel.SetActive(false);
                    main.watchVideoPanel.SetActive(false);
                    main.NotRewardedForKey();
                    Debug.Log("failed");
                }
                else if (GameManager.AdRequestFor.Equals("key"))
                {
                    PlayUi play = (PlayUi)FindObjectOfType(typeof(PlayUi));
                    play.close();
                    play.watchVideoPanel.SetActive(false);
                }
                break;
        }
    }




}
