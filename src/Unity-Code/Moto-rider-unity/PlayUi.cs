/*
 * Runs the in-game HUD and the whole game-over flow. Awake picks the road and activates the owned
 * drone and car from saved choices, and Start restores audio and sensitivity settings and sizes
 * the level progress bar. During play, Update counts distance while other objects call
 * UpdatePlayCoins, UpdateKillScore and UpdateHealth. When health reaches zero, OnGameOver offers a
 * resume by ad or by coins, and AdRewardedOrNotCo either resumes through ResumeGame or falls
 * through to Calculations. Calculations animates the scores, saves high score, coins and level
 * progress, and may level the player up. Most lasting state lives in PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;


public class PlayUi : MonoBehaviour
{
    /// <summary>
    /// Set while the tutorial runs and after game over, so Update stops adding distance. It is
    /// cleared again on resume.
    /// </summary>
    [HideInInspector]
    public bool StopCountingDistance;

    public GameObject watchVideoPanel, keyrewardedPanel;

    public AudioSource CoinUpSfx;
    public Animator CoinsUpAnimator;

    public AudioMixer audiomixer;
    public Slider SFXSlider;
    public Slider MusicSlider, PlayerControlSensitivitySlider;

    /// <summary>
    /// Grows by 50 per second of scaled time and is shown with at least two digits.
    /// </summary>
    float DistanceCover = 0;
    int PlayCoins = 0, KillScore = 0, TotalScore = 0;

    public GameObject PlayTutorialPanel;
    public GameObject PlayerObj;
    public GameObject PlayPanel, PausePanel, GameOverPanel;
    public GameObject PlayerMovementSliderObj;

    public GameObject IncomingDanger, PlayCoinImageObj, Damage, GameOverHomeBtn, GameOverRestartBtn;

    public GameObject CountdownSfxObj, HoldYourFingerOnScreen, Great, SwipeLeftRight, GetReady;

    public Text DistanceCoverText;
    public Text PlayCoinsText;
    public Text CurrentLevelText;
    public Text IncomingDangerEnemyLevelText;

    public Text ResultDistanceCoverText;
    public Text ResultKillScoreText;
    public Text ResultCoinsText;
    public Text ResultTotalScoreText;
    public Text ResultHighScoreText;
    public Text ResultLevelCompleteBonusText;

    /// <summary>
    /// Reported by GetHealth and reset to 100 on resume. Damage itself is tracked on HealthSlider.
    /// </summary>
    int Health = 100;
    public Slider HealthSlider;
    public Slider LevelSlider;
    public GameObject GameOverAdpanel, GameOverPanelInner, LevelCompleted, GameOverAdBtn, GameOverCoinBtn, RewardedOrNotPanel, GameOverTimer;
    public Text RewardedOrNotResultText;

    MainUi mui;

    /// <summary>
    /// Coins added per pickup. Start sets it to the saved double-coins upgrade level minus one.
    /// </summary>
    int CoinsToAdAmount = 1;
    
    /// <summary>
    /// When true, Calculations skips its counting delays. It is set by directResultShow and reset
    /// at the end of Calculations.
    /// </summary>
    bool IsDirectResult;

    public MissileShooting missileshooting;

    AdTimer timerscript;

    public GameObject Tank1;
    public GameObject Tank2;
    public GameObject Heli;
    public GameObject Van;
    public GameObject[] Drones;
    public GameObject[] Cars;

    /// <summary>
    /// True while TwoXCo runs, which makes UpdateKillScore double each kill.
    /// </summary>
    [HideInInspector]
    public bool TwoXIsOn;

    void Awake()
    {
        GameManager.BoostIsOn = false;

        // The road cycles with the level. Remainder 0 gives road 1, 2 gives road 2 and 1 gives
        // road 3, so level 1 is road 3, level 2 is road 2 and level 3 is road 1.
        if (PlayerPrefs.GetInt("Level") % 3 == 0)
        {
            GameManager.CurrentRoad = 1;
        }
        else if (PlayerPrefs.GetInt("Level") % 3 == 2)
        {
            GameManager.CurrentRoad = 2;
        }
        else if (PlayerPrefs.GetInt("Level") % 3 == 1)
        {
            GameManager.CurrentRoad = 3;
        }

        // Saved drone and car choices are one-based, with 0 meaning none. A saved 2 activates
        // Drones[1].
        if (PlayerPrefs.GetInt("CurrentDrone") != 0)
        {
            Drones[PlayerPrefs.GetInt("CurrentDrone") - 1].SetActive(true);
        }

        if (PlayerPrefs.GetInt("CurrentCar") != 0)
        {
            Cars[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
        }
    }

    void Start()
    {
        timerscript = (AdTimer)FindObjectOfType(typeof(AdTimer));

        mui = (MainUi)FindObjectOfType(typeof(MainUi));

        // Example: upgrade level 3 gives 2 coins per pickup, and upgrade level 1 would give 0.
        CoinsToAdAmount = PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") - 1;

        // Missing audio keys are created at 0, so the mixer, the slider and the saved value start
        // out matching.
        if (PlayerPrefs.HasKey("Sfx"))
        {
            audiomixer.SetFloat("Sfx", PlayerPrefs.GetFloat("Sfx"));
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }
        else
        {
            audiomixer.SetFloat("Sfx", 0);
            PlayerPrefs.SetFloat("Sfx", 0);
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }

        if (PlayerPrefs.HasKey("Music"))
        {
            audiomixer.SetFloat("Music", PlayerPrefs.GetFloat("Music"));
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }
        else
        {
            audiomixer.SetFloat("Music", 0);
            PlayerPrefs.SetFloat("Music", 0);
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }

        // Time.timeScale is global and persists across scene loads, and pause and game over leave
        // it at 0, so it is reset here.
        Time.timeScale = 1;


        PlayCoinsText.text = PlayCoins.ToString();
        HealthSlider.value = PlayerPrefs.GetInt("PlayerMaxArmor");
        HealthSlider.maxValue = PlayerPrefs.GetInt("PlayerMaxArmor");


        LevelSlider.minValue = 0;
        
        // Target score for the level. Level 1 needs 1000, levels 2 to 4 need level × 2000 (level 3
        // needs 6000), and level 5 and up need level × 2500 (level 5 needs 12500).
        if(PlayerPrefs.GetInt("Level")==1)
            LevelSlider.maxValue = PlayerPrefs.GetInt("Level") * 1000;

        else if (PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 4)
            LevelSlider.maxValue = PlayerPrefs.GetInt("Level") * 2000;

        else
            LevelSlider.maxValue = PlayerPrefs.GetInt("Level") * 2500;

        
        LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore");

        CurrentLevelText.text = PlayerPrefs.GetInt("Level").ToString();


        ResultDistanceCoverText.text = "0 m";
        ResultKillScoreText.text = "0";
        ResultTotalScoreText.text = "0";
        ResultCoinsText.text = "0";
        ResultHighScoreText.text = PlayerPrefs.GetInt("HighScore").ToString();

        PlayerControlSensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");

        
    }

    

    /// <summary>
    /// Takes a first-time player through four prompts lasting 4, 2, 4 and 2 seconds, with distance
    /// counting held off. It then marks the play tutorial done, and only at that point starts enemy
    /// vehicles and missile fire.
    /// </summary>
    public IEnumerator PlayTutorial()
    {
        StopCountingDistance = true;

        PlayTutorialPanel.SetActive(true);

        HoldYourFingerOnScreen.SetActive(true);
        yield return new WaitForSeconds(4);

        HoldYourFingerOnScreen.SetActive(false);

        Great.SetActive(true);
        yield return new WaitForSeconds(2);

        Great.SetActive(false);

        SwipeLeftRight.SetActive(true);
        yield return new WaitForSeconds(4);

        SwipeLeftRight.SetActive(false);

        GetReady.SetActive(true);
        yield return new WaitForSeconds(2);

        GetReady.SetActive(false);
        PlayerPrefs.SetString("IsPlayTutorial", "No");
        EnemyVehiclePooling.instance.StartCoroutine("startinsvehicle");

        missileshooting.StartShootingMissile();

        PlayTutorialPanel.SetActive(false);

        StopCountingDistance = false;
    }

    public void PlayerControlSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat("Sensitivity", sensitivity);
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ridergame");
    }

    public void Sfx(float SfxValue)
    {
        audiomixer.SetFloat("Sfx", SfxValue);
        PlayerPrefs.SetFloat("Sfx", SfxValue);
    }

    public void Music(float MusicValue)
    {
        audiomixer.SetFloat("Music", MusicValue);
        PlayerPrefs.SetFloat("Music", MusicValue);
    }

    public float RunTimeDistanceCover()
    {
        return DistanceCover;
    }

    void Update()
    {
        if (!StopCountingDistance)
        {
            // Uses scaled deltaTime, so counting halts while Time.timeScale is 0 during pause and
            // game over.
            DistanceCover += Time.deltaTime * 50;
            DistanceCoverText.text = DistanceCover.ToString("00");
        }
    }

    public void UpdatePlayCoins()
    {
        // The pickup animation and sound play only while the coin counter is visible, and the
        // sound is not restarted if it is already playing.
        if (CoinsUpAnimator.gameObject.activeInHierarchy)
        {
            CoinsUpAnimator.SetTrigger("Cup");

            if (!CoinUpSfx.isPlaying)
                CoinUpSfx.Play();
        }

        PlayCoins += CoinsToAdAmount;
        PlayCoinsText.text = PlayCoins.ToString();
    }


    /// <summary>
    /// The length comes from the saved 2x upgrade level minus one. Values 1 to 10 wait that value
    /// plus 3 seconds (upgrade 3 gives wait 2, so 5 seconds), and anything else waits 13. The wait
    /// uses scaled time, so the timer stalls while paused.
    /// </summary>
    public IEnumerator TwoXCo()
    {
        TwoXIsOn = true;

        int wait = PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1;

        if (wait == 1)
            yield return new WaitForSeconds(4);
        else if (wait == 2)
            yield return new WaitForSeconds(5);
        else if (wait == 3)
            yield return new WaitForSeconds(6);
        else if (wait == 4)
            yield return new WaitForSeconds(7);
        else if (wait == 5)
            yield return new WaitForSeconds(8);
        else if (wait == 6)
            yield return new WaitForSeconds(9);
        else if (wait == 7)
            yield return new WaitForSeconds(10);
        else if (wait == 8)
            yield return new WaitForSeconds(11);
        else if (wait == 9)
            yield return new WaitForSeconds(12);
        else if (wait == 10)
            yield return new WaitForSeconds(13);
        else
            yield return new WaitForSeconds(13);

        TwoXIsOn = false;
    }

    /// <summary>
    /// Kill points are doubled while TwoXIsOn is set: a 30-point kill adds 60.
    /// </summary>
    public void UpdateKillScore(int score)
    {
        if (!TwoXIsOn)
        {
            KillScore += score;
        }
        else
        {
            score = score + score;
            KillScore += score;
        }
    }

    /// <summary>
    /// Positive values remove health and negative values add it. A heal that would pass the maximum
    /// is clamped: with max 100, value 90 and input -20, 110 exceeds 100, so the bar becomes 100.
    /// </summary>
    public void UpdateHealth(int decreaseorIncreasehealth)
    {
        Damage.SetActive(true);

        if (HealthSlider.maxValue < (HealthSlider.value - decreaseorIncreasehealth))
        {
            HealthSlider.value = HealthSlider.maxValue;
        }
        else
        {
            HealthSlider.value = HealthSlider.value - decreaseorIncreasehealth;
        }


        // At zero, the finger is released and the movement control hidden before the player object
        // runs its game-over handling. timeScale is forced to 1 so that the scaled-time Invoke of
        // OnGameOver fires after one second.
        if (HealthSlider.value <= 0)
        {
            HealthSlider.value = 0;
            PlayerMovementSliderObj.GetComponent<PlayerSliderMovement>().OnUp();
            PlayerMovementSliderObj.SetActive(false);
            Time.timeScale = 1;
            PlayerObj.GetComponent<PlayerManager>().OnGameOverPlayer();
            Invoke("OnGameOver", 1);
        }
    }

    public int GetHealth()
    {
        return Health;
    }

    /// <summary>
    /// Freezing scaled time also stops Update's distance counting and all scaled coroutines and
    /// Invokes until OnResume.
    /// </summary>
    public void OnPause()
    {
        PlayPanel.SetActive(false);
        PausePanel.SetActive(true);

        Time.timeScale = 0;
    }

    public void OnResume()
    {
        PlayPanel.SetActive(true);
        PausePanel.SetActive(false);

        Time.timeScale = 1;
    }

    public void Home()
    {
        GameManager.Instance.StopBgMusic();
        SceneManager.LoadScene("Main");
    }
    public void turnOff()
    {
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(false);
    }

    /// <summary>
    /// Restarting costs one saved key. With no keys, the watch-video panel is offered instead.
    /// </summary>
    public void Restart()
    {

        if (PlayerPrefs.GetInt("TotalKeys") > 0)
        {
            SceneManager.LoadScene("Play");
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") - 1);
        }
        else
        {
            watchVideoPanel.SetActive(true);
        }

    }

    public void close()
    {
        watchVideoPanel.SetActive(false);
    }

    public void watchVideoForKeyinPlayUi()
    {
        // Records in GameManager that this video request is for a key before asking AdsManager to
        // show it.
        GameManager.AdRequestFor = "key";
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    /// <summary>
    /// Each resume option appears only while its GameManager reward flag is still "No". Once both
    /// the ad and the coin resume have been used, the result tally starts right away instead of the
    /// offer panel.
    /// </summary>
    public void OnGameOver()
    {
        StopCountingDistance = true;
        Time.timeScale = 0;
        PlayPanel.SetActive(false);
        GameOverPanel.SetActive(true);

        if (GameManager.RewardedForAd.Equals("No"))
        {
            GameOverAdBtn.SetActive(true);
        }

        if (GameManager.RewardedForCoin.Equals("No"))
        {
            GameOverCoinBtn.SetActive(true);
        }

        if (GameManager.RewardedForAd.Equals("Yes") && GameManager.RewardedForCoin.Equals("Yes"))
            StartCoroutine("Calculations");
        else
            GameOverAdpanel.SetActive(true);

    }

    public void OnAdTimeOver()
    {
        StartCoroutine("Calculations");
    }

    public void OnTimerAdClick()
    {
        GameOverTimer.SetActive(false);

        // Both mixer groups are dropped to -50 while the ad plays. AdRewardedOrNotCo puts them
        // back to the saved Sfx and Music levels.
        GameManager.AdRequestFor = "Resume";
        AdsManager.Instance.ShowUnityRewardedAd();

        audiomixer.SetFloat("Sfx", -50);
        audiomixer.SetFloat("Music", -50);
    }

    /// <summary>
    /// A coin resume costs 100 saved coins. With 150 coins it succeeds and leaves 50, and with 99
    /// it reports not enough cash.
    /// </summary>
    public void OnCoinsClick()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 100)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 100);

            GameManager.RewardedForCoin = "Yes";
            AdRewardedOrNotCo("Rewarded");
        }
        else
        {
            GameManager.NotRewardedFor = "Coins";
            AdRewardedOrNotCo("NotRewarded");
        }
    }

    /// <summary>
    /// Counts distance, kills and coins up in steps of 150, 50 and 10 while adding to the level
    /// bar, then stores the results. All waits use real time because Time.timeScale is 0 after game
    /// over.
    /// </summary>
    IEnumerator Calculations()
    {
        GameOverPanel.SetActive(true);
        GameOverAdpanel.SetActive(false);

        GameOverPanelInner.SetActive(true);

        int ResultDistanceCover = (int)DistanceCover;

        int i = 0;
        // The loop runs while i is at most the target, so the shown number overshoots. For 400 m
        // it shows 150, 300 and 450, and is then corrected to 400 after the loop. A distance of 0
        // still runs once and shows 150 first.
        while (i <= ResultDistanceCover)
        {
            i += 150;
            ResultDistanceCoverText.text = i.ToString() + " m";
            ResultTotalScoreText.text = (TotalScore + i).ToString();
            if (LevelSlider.value < LevelSlider.maxValue)
            {
                // Adds the running count rather than the step, so the bar races ahead, held at
                // maxValue by the Slider. The exact value is set after the loop.
                LevelSlider.value += i;
            }

            if (!IsDirectResult)
                yield return new WaitForSecondsRealtime(0.00000001f);
            else
                yield return new WaitForSecondsRealtime(0);
        }
        // The total is assigned here rather than added to, so distance starts it fresh before
        // kills and coins are added.
        TotalScore = ResultDistanceCover;
        ResultTotalScoreText.text = TotalScore.ToString();
        ResultDistanceCoverText.text = ResultDistanceCover.ToString() + " m";
        if (LevelSlider.value <= LevelSlider.maxValue)
            LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover;

        if (!IsDirectResult)
            yield return new WaitForSecondsRealtime(0.1f);
        else
            yield return new WaitForSecondsRealtime(0);

        i = 0;
        while (i <= KillScore)
        {
            i += 50;
            ResultKillScoreText.text = i.ToString();
            ResultTotalScoreText.text = (TotalScore + i).ToString();
            if (LevelSlider.value < LevelSlider.maxValue)
            {
                LevelSlider.value += i;
            }

            if (!IsDirectResult)
                yield return new WaitForSecondsRealtime(0.00000001f);
            else
                yield return new WaitForSecondsRealtime(0);
        }
        TotalScore += KillScore;
        ResultTotalScoreText.text = TotalScore.ToString();
        ResultKillScoreText.text = KillScore.ToString();
        if (LevelSlider.value < LevelSlider.maxValue)
        {
            LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover + KillScore;
        }

        if (!IsDirectResult)
            yield return new WaitForSecondsRealtime(0.1f);
        else
            yield return new WaitForSecondsRealtime(0);

        i = 0;
        while (i <= PlayCoins)
        {
            i += 10;

            ResultCoinsText.text = i.ToString();
            ResultTotalScoreText.text = (TotalScore + i).ToString();
            if (LevelSlider.value < LevelSlider.maxValue)
            {
                LevelSlider.value += i;
            }

            if (!IsDirectResult)
                yield return new WaitForSecondsRealtime(0.00000001f);
            else
                yield return new WaitForSecondsRealtime(0);
        }

        TotalScore += PlayCoins;
        ResultTotalScoreText.text = TotalScore.ToString();
        ResultCoinsText.text = PlayCoins.ToString();
        if (LevelSlider.value <= LevelSlider.maxValue)
            LevelSlider.value = PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover + KillScore + PlayCoins;


        // The high score is compared against this run's sum of distance, kills and coins.
        if (TotalScore > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", TotalScore);
            ResultHighScoreText.text = TotalScore.ToString();

            ResultHighScoreText.GetComponentInParent<Animator>().enabled = true;
        }

        // Level progress builds up across runs, and the coins collected are banked whether or not
        // the level is completed.
        PlayerPrefs.SetInt("CurrentLevelScore", PlayerPrefs.GetInt("CurrentLevelScore") + ResultDistanceCover + KillScore + PlayCoins);
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + PlayCoins);

        // Level-up example at level 2: a 20-coin bonus is shown and added, the level becomes 3 and
        // progress resets to 0. Diamonds grow by 15 because they are computed after the level
        // increment, and keys are set to 5.
        if (PlayerPrefs.GetInt("CurrentLevelScore") >= LevelSlider.maxValue)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + (PlayerPrefs.GetInt("Level") * 10));
            ResultLevelCompleteBonusText.text = "+" + (PlayerPrefs.GetInt("Level") * 10).ToString();

            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            PlayerPrefs.SetInt("CurrentLevelScore", 0);
            LevelCompleted.SetActive(true);

            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") + PlayerPrefs.GetInt("Level") * 5);

            PlayerPrefs.SetInt("TotalKeys", 5);

            GameManager.ShowUpgradePanel = "True";

        }


        if (PlayerPrefs.GetString("IsBigEnemyDestroyed").Equals("Yes"))
        {
            PlayerPrefs.SetString("IsEnemyActive", "No");
        }


        GameOverHomeBtn.SetActive(true);
        GameOverRestartBtn.SetActive(true);

        AdsManager.Instance.ShowInterstitial();

        // Reset so the next tally animates again unless directResultShow is called first.
        IsDirectResult = false;
    }

    /// <summary>
    /// Handles the outcome of a resume attempt by ad or by coins. "Rewarded" resumes play after two
    /// seconds, and "NotRewarded" shows the reason and then runs the tally. In both cases the
    /// resume buttons are hidden and the mixer is restored from the saved settings, undoing the -50
    /// set by OnTimerAdClick.
    /// </summary>
    public void AdRewardedOrNotCo(string result)
    {
        GameOverTimer.SetActive(false);

        if (result.Equals("Rewarded"))
        {
            GameOverAdpanel.SetActive(false);
            GameOverPanel.SetActive(false);

            RewardedOrNotResultText.text = "resuming . . .";
            RewardedOrNotPanel.SetActive(true);

            StartCoroutine("ResumeGame");
        }
        else if (result.Equals("NotRewarded"))
        {
            GameOverAdpanel.SetActive(false);
            GameOverPanel.SetActive(false);

            if (GameManager.NotRewardedFor.Equals("Ad"))
            {
                RewardedOrNotResultText.text = "video not available";
            }
            else if (GameManager.NotRewardedFor.Equals("Coins"))
            {
                RewardedOrNotResultText.text = "not enough cash";
            }

            RewardedOrNotPanel.SetActive(true);

            StartCoroutine("NotRewarded");
        }
        GameOverAdBtn.SetActive(false);
        GameOverCoinBtn.SetActive(false);

        GameOverTimer.SetActive(true);

        

        audiomixer.SetFloat("Sfx", PlayerPrefs.GetFloat("Sfx"));
        SFXSlider.value = PlayerPrefs.GetFloat("Sfx");

        audiomixer.SetFloat("Music", PlayerPrefs.GetFloat("Music"));
        MusicSlider.value = PlayerPrefs.GetFloat("Music");
    }

    /// <summary>
    /// Waits in real time because the game is still frozen. It then restores full health and
    /// re-enables the car with its collider off and NoCollision shown, before restarting time.
    /// </summary>
    IEnumerator ResumeGame()
    {
        yield return new WaitForSecondsRealtime(2);

        PlayerMovementSliderObj.SetActive(true);
        HealthSlider.value = 100;
        Health = 100;

        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);

        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<BoxCollider2D>().enabled = false;
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<PlayerManager>().NoCollision.SetActive(true);

        RewardedOrNotPanel.SetActive(false);
        PlayerObj.GetComponent<AudioSource>().Play();
        StopCountingDistance = false;
        Time.timeScale = 1;
        PlayPanel.SetActive(true);
        // Invoke counts scaled time, so collision is re-enabled five seconds after play resumes;
        // it is scheduled only once timeScale is back to 1.
        Invoke("OnPlayerCollision", 5);
        Instantiate(CountdownSfxObj);

        GameManager.BoostIsOn = false;


    }

    void OnPlayerCollision()
    {
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<BoxCollider2D>().enabled = true;
        Cars[PlayerPrefs.GetInt("CurrentCar") - 1].GetComponent<PlayerManager>().NoCollision.SetActive(false);
    }

    /// <summary>
    /// Keeps the not-rewarded message up for two real-time seconds before the tally.
    /// </summary>
    IEnumerator NotRewarded()
    {
        yield return new WaitForSecondsRealtime(2);

        RewardedOrNotPanel.SetActive(false);

        StartCoroutine("Calculations");
    }

    /// <summary>
    /// Makes the remaining counting steps in Calculations run with no delay.
    /// </summary>
    public void directResultShow()
    {
        IsDirectResult = true;
    }

    public void keyrewardedpanelClosed()
    {
        keyrewardedPanel.SetActive(false);
    }

}
