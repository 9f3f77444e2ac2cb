/*
 * Drives the game's main menu. On Start it restores saved progress from PlayerPrefs into the UI,
 * and its public methods spend and grant the stored currencies (coins, diamonds and keys) on
 * upgrades, paints, cars, drones, packs and a lucky draw. Nearly all state lives in PlayerPrefs
 * under string keys, and most handlers write a value and then read it back to refresh texts and
 * fill images. Static fields on GameManager carry flags and ad requests between scenes. Most
 * upgrade tracks keep an integer stage that indexes an array at stage minus one and is parked at
 * 11 once maxed, which is how Start and the click handlers know to stop offering it. Rewarded ads
 * go through AdsManager after a request tag is stored on GameManager, and the coroutines
 * CoinsRewardedByAdOrNot and LuckyDrawAdNotAvailable show the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// The references below are used without null checks wherever they appear, so every one that Start
/// touches must be assigned in the scene for the menu to load.
/// </summary>
public class MainUi : MonoBehaviour
{
    //Upgrade GameObjects for Car
    //Only for Start Up
    public GameObject upgradeMainWeapon;
    //Only for Start Up


    //Internet and Video
    public GameObject buyKeysPanel;
    public GameObject buyCoinsPanel;
    /// <summary>
    /// Shown by OnPlayPressed when the stored key count is zero or less. keysNotBuy swaps it for
    /// watchVideoPanel.
    /// </summary>
    public GameObject keyBuysWhenPlayUnable;
    public GameObject watchVideoPanel;
    public GameObject notRewardedForKeyPanel;
    public GameObject keyRewardedPanel;

    //Main UI Variables for Upgrade Popup
    public GameObject upgradeCarOnImage;
    /// <summary>
    /// Each tab has an on image and an off image. OnUpgradeCarClick, OnUpgradePickupClick and
    /// OnUpgradeCodexClick turn exactly one of each pair on.
    /// </summary>
    public GameObject upgradeCarOffImage;
    public GameObject droneOnImage;
    public GameObject droneOffImage;
    public GameObject pickupOnImage;
    public GameObject pickupOffImage;

    //For Lucky Draw UI
    public GameObject[] LuckyDrawItems;
    /// <summary>
    /// Parallel to LuckyDrawItems. The entry at PickedNumber minus one is switched on after a draw
    /// to mark that prize as won.
    /// </summary>
    public GameObject[] LuckyDrawIsAwarded;
    /// <summary>
    /// Highlight overlays, one per prize tile in the same order. The flash animation picks random
    /// indices across the whole array.
    /// </summary>
    public Image[] LuckyDrawHighLightedImages;
    public GameObject LuckyDrawPanel;
    public GameObject LuckyDrawTapToContinueBtn;
    public GameObject DiceBtn;
    public GameObject LuckDrawHighLightedImagesHolder;
    public GameObject LuckyDrawByCoinsBtn;
    public GameObject LuckyDrawByAdBtn;

    //Luck Draw Audio
    public AudioSource BuyOrNOtAudioSource;
    public AudioSource LuckyDrawAudioSource;
    public AudioClip BuyClip;
    public AudioClip NotBuyClip;

    //MainWeaponUpgrades
    public GameObject[] MainWeaponUpgrade;

    //Upgrade Car Menu and Upgrade Pickup Menu and Codex
    public Button UpgradeCarBtn;
    public Button UpgradePickupsBtn;
    public Button CodexBtn;
    public GameObject UpgradeCarContainer;
    public GameObject UpgradePickupsContainer;
    public GameObject CodexContainer;


    //MainUI Upgrade Panel Ui Texts and Panels
    public GameObject UpgradePopUpPanel;
    //For MarketPlace Nothing
    public GameObject rubiesPanel;
    //For Earning Coins For Upgradation
    public GameObject MainEarnCoins;
    /// <summary>
    /// MainEarnCoins is shown on Start while GameManager.RewardedForAdMain is "No".
    /// CoinsRewardedByAdOrNot hides it, together with EarnCoinsPanel, after a successful reward.
    /// </summary>
    public GameObject EarnCoinsPanel;


    /// <summary>
    /// The mixer must expose parameters named "Sfx" and "Music". Sfx and Music write to them, and
    /// Start restores them from PlayerPrefs.
    /// </summary>
    public AudioMixer audiomixer;
    public Slider SFXSlider;
    public Slider MusicSlider;
    public Slider PlayerControlSensitivitySlider;
    public GameObject InstructionsPanel;
    //Main
    public GameObject MainPanel;
    public GameObject SettingsPanel;
    public GameObject UpgradeCarPanel;
    public Text MainTotalCoins;
    public Text mainTotalKeys;
    public Text InstructionsDesText;
    public Text InstructionsBtnText;
    public Text LuckyDrawTotalCoins;
    //Upgrade Car Panels
    public GameObject Upgrades;
    public GameObject SubMenuMainWeaponUpgrade;
    public GameObject SubSideWeaponUpgrade;
    public GameObject SubTopGunUpgrade;
    public GameObject SubMenuArmorUpgrade;
    public GameObject SubMenuPaint;
    public GameObject NotEnoughCoinsPanel;
    /// <summary>
    /// Both arrays are indexed by the stored CurrentCar minus one, so each car slot has its own
    /// pistol and machine gun object.
    /// </summary>
    public GameObject[] SidePistolsObj;
    public GameObject[] TopMachineGunObj;
    public Text UpgradeTotalCoins;
    public Text MainWeaponUpgradeBtnText;
    public Text ArmorUpgradeBtnText;
    /// <summary>
    /// Each level fill image has a Sub twin on the matching sub menu, and the two are always
    /// assigned the same value.
    /// </summary>
    public Image MainWeaponLevelFillImage;
    public Image SideWeaponLevelFillImage;
    public Image ArmorLevelFillImage;
    public Image TopGunLevelFillImage;
    public Image SubMainWeaponLevelFillImage;
    public Image SubSideWeaponLevelFillImage;
    public Image SubArmorLevelFillImage;
    public Image SubTopGunLevelFillImage;


    //Change Car Panel UI Components
    public GameObject BoostDecriptionPanel;
    public GameObject MagnetDecriptionPanel;
    public GameObject DoubleBulletsDecriptionPanel;
    public GameObject TwoXDecriptionPanel;
    public GameObject DoubleCoinsDecriptionPanel;
    public Text BoostPickupUpgradeBtnText;
    public Text MagnetPickupUpgradeBtnText;
    public Text DoubleBulletsPickupUpgradeBtnText;
    public Text TwoXPickupUpgradeBtnText;
    public Text BoostPickupUpgradeLevelText;
    public Text MagnetPickupUpgradeLevelText;
    public Text DoubleBulletsPickupUpgradeLevelText;
    public Text TwoXPickupUpgradeLevelText;
    public Text DoubleCoinsPickupUpgradeLevelText;
    public Image BoostPickupLevelFillImage;
    public Image MagnetPickupLevelFillImage;
    public Image DoubleBulletsPickupLevelFillImage;
    public Image TwoXPickupLevelFillImage;
    /// <summary>
    /// The double coins track has only two purchasable levels. This second fill segment is switched
    /// on once the stage passes 2.
    /// </summary>
    public GameObject DoubleCoinsFillSecondImage;
    public GameObject BoostPickupUpgradeBtn;
    public GameObject MagnetPickupUpgradeBtn;
    public GameObject DoubleBulletsPickupUpgradeBtn;
    public GameObject TwoXPickupUpgradeBtn;
    public GameObject DoubleCoinsPickupUpgradeBtn;


    //Select Drone UI
    public Button DroneUpgradeOrSelectBtn;
    public Button CarSelectButton;
    public GameObject UpDroneBtn;
    public GameObject DownDroneBtn;
    public GameObject UpCarButton;
    public GameObject DownCarButton;
    /// <summary>
    /// Car models for slots 1 to 8, indexed by CurrentCarShowing minus one. CarUpDown keeps exactly
    /// one of them active.
    /// </summary>
    public GameObject[] Cars;
    /// <summary>
    /// Drone models for slots 1 to 10, indexed by CurrentDroneShowing minus one and managed by
    /// DroneUpDown in the same way as Cars.
    /// </summary>
    public GameObject[] DroneUpgrades;
    public GameObject DroneUpgradeBtnCoinImagObje;
    public GameObject DroneUpgradeBtnCoinTextObj;
    public GameObject DroneUpgradeBtnSelectTextObj;
    public GameObject CarCoinImage;
    public GameObject CarCoinTextObj;
    public GameObject CarSelectTextObj;

    //Paint Ui
    public GameObject PaintText2;
    public GameObject PaintText3;
    public GameObject PaintText4;
    public GameObject Paint1;
    public GameObject Paint2;
    public GameObject Paint3;
    public GameObject Paint4;
    public Sprite Paint1Sprite;
    public Sprite Paint2Sprite;
    public Sprite Paint3Sprite;
    public Sprite Paint4Sprite;
    public Image CarImage;
    #region Variables


    //Ad For Coins UI
    public GameObject RewardedAdVideoBtn;
    public Text NotEnoughCoinsDesText;
    public GameObject RewardedByAdOrNotPanel;
    public Text RewardedByAdOrNotText;

    //Keys
    public GameObject firstKey;
    public GameObject secondKey;
    public GameObject thirdKey;
    public GameObject fourthKey;
    public GameObject fifthKey;
    //Diamonds
    public Text diamondtext;
    /// <summary>
    /// d1 to d10 mirror the PlayerPrefs floats "Drone1fill" to "Drone10fill". Each upgradeDroneN
    /// call raises the matching one by 0.1.
    /// </summary>
    public Image d1;
    public Image d2;
    public Image d3;
    public Image d4;
    public Image d5;
    public Image d6;
    public Image d7;
    public Image d8;
    public Image d9;
    public Image d10;
    //Drone Upgradebuttons
    public Button b1;
    public Button b2;
    public Button b3;
    public Button b4;
    public Button b5;
    public Button b6;
    public Button b7;
    public Button b8;
    public Button b9;
    public Button b10;

    //Crucial Variables
    private int CurrentWeaponDisplaying = 1;
    /// <summary>
    /// 1-based drone slot currently on screen. Start replaces it with the saved "CurrentDrone" when
    /// that key is non-zero.
    /// </summary>
    private int CurrentDroneShowing = 1;
    /// <summary>
    /// 1-based car slot currently on screen. It can differ from the saved "CurrentCar" while the
    /// player browses; OnPlayPressed reconciles the two.
    /// </summary>
    public int CurrentCarShowing = 1;
    #endregion Variables

    #region GameStartUpMethods
    /// <summary>
    /// Runs once when the menu scene loads. It rebuilds every panel from PlayerPrefs and
    /// GameManager statics, selects the car tab, then shows the saved drone and car. The upgrade
    /// stage keys must already hold values of at least 1, because several arrays are indexed at
    /// stage minus one.
    /// </summary>
    void Start()
    {
        // Resets the time scale in case the previous scene left the game paused. ProcessLuckyDraw
        // waits with scaled WaitForSeconds, which would never finish at a time scale of 0.
        Time.timeScale = 1f;
        // GetFloat returns 0 for missing keys, so a drone that has never been upgraded starts with
        // an empty bar.
        d1.fillAmount = PlayerPrefs.GetFloat("Drone1fill");
        d2.fillAmount = PlayerPrefs.GetFloat("Drone2fill");
        d3.fillAmount = PlayerPrefs.GetFloat("Drone3fill");
        d4.fillAmount = PlayerPrefs.GetFloat("Drone4fill");
        d5.fillAmount = PlayerPrefs.GetFloat("Drone5fill");
        d6.fillAmount = PlayerPrefs.GetFloat("Drone6fill");
        d7.fillAmount = PlayerPrefs.GetFloat("Drone7fill");
        d8.fillAmount = PlayerPrefs.GetFloat("Drone8fill");
        d9.fillAmount = PlayerPrefs.GetFloat("Drone9fill");
        d10.fillAmount = PlayerPrefs.GetFloat("Drone10fill");
        // The first-run tutorial text takes priority over the welcome-back greeting. Both branches
        // clear GameManager.WelcomeBack, so the greeting does not repeat on the next menu load in
        // this session.
        if (PlayerPrefs.GetString("IsMainTutorial").Equals("Yes"))
        {
            InstructionsDesText.text = "Hey Rider welcome to\nmoto rider .\n\nlet's get you ridding\na bike and let's see\nwhat you got";
            InstructionsPanel.SetActive(true);
            GameManager.WelcomeBack = "No";
        }

        else if (GameManager.WelcomeBack.Equals("Yes"))
        {
            InstructionsDesText.text = "Hey Rider\n\nwelcome to\nmoto rider";
            InstructionsPanel.SetActive(true);
            GameManager.WelcomeBack = "No";
        }
        #region StartingActions

        // Done early so the coin labels on the main, upgrade and lucky draw panels all agree
        // before any handler runs.
        SetAllTotalCoinTextsOfPanels();
        // On first run the default is written back to PlayerPrefs, so later loads take the HasKey
        // branch. The slider is then set from the stored value, keeping it and the mixer in step.
        if (PlayerPrefs.HasKey("Sfx"))
        {
            audiomixer.SetFloat("Sfx", PlayerPrefs.GetFloat("Sfx"));
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }
        else
        {
            audiomixer.SetFloat("Sfx", 0f);
            PlayerPrefs.SetFloat("Sfx", 0f);
            SFXSlider.value = PlayerPrefs.GetFloat("Sfx");
        }
        // Music uses the same first-run pattern as Sfx, but defaults to -25 instead of 0.
        if (PlayerPrefs.HasKey("Music"))
        {
            audiomixer.SetFloat("Music", PlayerPrefs.GetFloat("Music"));
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }
        else
        {
            audiomixer.SetFloat("Music", -25f);
            PlayerPrefs.SetFloat("Music", -25f);
            MusicSlider.value = PlayerPrefs.GetFloat("Music");
        }

        // Sensitivity has no first-run default, so an unset key gives the slider 0.
        PlayerControlSensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity");


        mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
        diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();

        #region key


        // The five key icons show the count capped at five. For example, 3 stored keys turn on the
        // first three icons and off the last two, and 12 keys turn on all five. Only values from 0
        // upward are handled by these branches.
        if (PlayerPrefs.GetInt("TotalKeys") >= 5)
        {
            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(true);
            fourthKey.SetActive(true);
            fifthKey.SetActive(true);
        }
        if (PlayerPrefs.GetInt("TotalKeys") == 4)
        {
            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(true);
            fourthKey.SetActive(true);
            fifthKey.SetActive(false);
        }
        if (PlayerPrefs.GetInt("TotalKeys") == 3)
        {
            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(true);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);
        }
        if (PlayerPrefs.GetInt("TotalKeys") == 2)
        {
            firstKey.SetActive(true);
            secondKey.SetActive(true);
            thirdKey.SetActive(false);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);
        }
        if (PlayerPrefs.GetInt("TotalKeys") == 1)
        {
            firstKey.SetActive(true);
            secondKey.SetActive(false);
            thirdKey.SetActive(false);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);
        }
        if (PlayerPrefs.GetInt("TotalKeys") == 0)
        {
            firstKey.SetActive(false);
            secondKey.SetActive(false);
            thirdKey.SetActive(false);
            fourthKey.SetActive(false);
            fifthKey.SetActive(false);
        }
        #endregion key



        #region Paint

        // Owned paints lose their price label. The current paint then gets a disabled button, a
        // visible "Tick" child image and its sprite on CarImage. A paint button therefore needs a
        // child named "Tick" that has an Image.
        if (PlayerPrefs.GetString("IsPaint2Buy").Equals("Yes"))
        {
            PaintText2.SetActive(false);
        }
        if (PlayerPrefs.GetString("IsPaint3Buy").Equals("Yes"))
        {
            PaintText3.SetActive(false);
        }
        if (PlayerPrefs.GetString("IsPaint4Buy").Equals("Yes"))
        {
            PaintText4.SetActive(false);
        }
        if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint1"))
        {
            Paint1.GetComponent<Button>().interactable = false;
            Paint1.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            CarImage.sprite = Paint1Sprite;
        }

        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint2"))
        {
            Paint2.GetComponent<Button>().interactable = false;
            Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            PaintText2.SetActive(false);
            CarImage.sprite = Paint2Sprite;
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint3"))
        {
            Paint3.GetComponent<Button>().interactable = false;
            Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            PaintText3.SetActive(false);
            CarImage.sprite = Paint3Sprite;
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint4"))
        {
            Paint4.GetComponent<Button>().interactable = false;
            Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
            PaintText4.SetActive(false);
            CarImage.sprite = Paint4Sprite;
        }
        #endregion Paint



        #region MainRoadsComponent
        // Picks the road from the saved level modulo 3, then advances it by one with wraparound
        // from 4 to 1. Traced: level 0 gives 1 then 2; level 2 gives 2 then 3; level 1 gives 3,
        // then 4, which wraps to 1.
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
        GameManager.CurrentRoad++;
        if (GameManager.CurrentRoad == 4)
        {
            GameManager.CurrentRoad = 1;
        }
        #endregion MainRoadsComponent


        // The upgrade popup is requested through a string flag on GameManager and shown once.
        // Resetting the flag to "False" stops it reappearing on the next menu load.
        if (GameManager.ShowUpgradePanel.Equals("True"))
        {
            UpgradePopUpPanel.SetActive(true);
            GameManager.ShowUpgradePanel = "False";
        }
        if (GameManager.RewardedForAdMain.Equals("No"))
        {
            MainEarnCoins.SetActive(true);
        }
        #region UpgradebtnHandles
        // Stages 1 to 8 are purchasable. Once the stage is parked at 11, the stage object, fill
        // and price are left untouched. The price is looked up from a per-stage key such as
        // "MainWeapon3UpgradeAmount".
        if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") <= 8)
        {
            MainWeaponUpgrade[PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1].SetActive(true);
            MainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");
            SubMainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");
            MainWeaponUpgradeBtnText.text = PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") + "UpgradeAmount").ToString();
        }
        // Only the main fill is guarded by the stage check. The sub fill and the price text below
        // are set at any stage.
        if (PlayerPrefs.GetInt("CurrentArmorUpgrade") <= 10)
        {
            ArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");
        }

        SubArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");
        ArmorUpgradeBtnText.text = PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade") + "UpgradeAmount").ToString();

        //PickupText
        BoostPickupLevelFillImage.fillAmount = PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") / 10f - 0.1f;
        if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") <= 10)
        {
            BoostPickupUpgradeBtn.SetActive(true);
            BoostPickupUpgradeBtnText.text = PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else
        {
            BoostPickupUpgradeBtn.SetActive(false);
        }
        // The displayed level is the stage minus one, so stage 1 reads "Level 0" and the maxed
        // stage 11 reads "Level 10".
        BoostPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") - 1);


        MagnetPickupLevelFillImage.fillAmount = PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") / 10f - 0.1f;
        if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") <= 10)
        {
            MagnetPickupUpgradeBtn.SetActive(true);
            MagnetPickupUpgradeBtnText.text = PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else
        {
            MagnetPickupUpgradeBtn.SetActive(false);
        }
        MagnetPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") - 1);

        DoubleBulletsPickupLevelFillImage.fillAmount = PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") / 10f - 0.1f;
        if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") <= 10)
        {
            DoubleBulletsPickupUpgradeBtn.SetActive(true);
            DoubleBulletsPickupUpgradeBtnText.text = PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else
        {
            DoubleBulletsPickupUpgradeBtn.SetActive(false);
        }
        DoubleBulletsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") - 1);


        TwoXPickupLevelFillImage.fillAmount = PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") / 10f - 0.1f;
        if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") <= 10)
        {
            TwoXPickupUpgradeBtn.SetActive(true);
            TwoXPickupUpgradeBtnText.text = PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else
        {
            TwoXPickupUpgradeBtn.SetActive(false);
        }
        TwoXPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1);

        // The double coins track stops at stage 3. Stages 1 and 2 keep the upgrade button; beyond
        // that the button is hidden and the second fill segment is shown.
        if (PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") <= 2)
        {
            DoubleCoinsPickupUpgradeBtn.SetActive(true);

        }
        else
        {
            DoubleCoinsPickupUpgradeBtn.SetActive(false);
            DoubleCoinsFillSecondImage.SetActive(true);
        }
        DoubleCoinsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") - 1);


        // These one-time upgrades are per save, not per car. Their object is shown on the car
        // stored in "CurrentCar", which must be at least 1 here.
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("Yes"))
        {
            SidePistolsObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            SideWeaponLevelFillImage.fillAmount = 1;
            SubSideWeaponLevelFillImage.fillAmount = 1;
        }
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("Yes"))
        {
            TopMachineGunObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            TopGunLevelFillImage.fillAmount = 1;
            SubTopGunLevelFillImage.fillAmount = 1;
        }


        #endregion Upgrade Red button handle

        // Makes the car tab the default: its container is shown and its tab button disabled.
        OnUpgradeCarClick();

        #region DroneAndCarUpgradeHandle

        // A stored value of 0 means no drone or car was ever chosen, so the field initialisers
        // (slot 1) stay. Calling DroneUpDown(0) and CarUpDown(0) then refreshes the model, price
        // and select button without moving.
        if (PlayerPrefs.GetInt("CurrentDrone") != 0)
        {
            CurrentDroneShowing = PlayerPrefs.GetInt("CurrentDrone");
        }
        DroneUpDown(0);
        if (PlayerPrefs.GetInt("CurrentCar") != 0)
        {
            CurrentCarShowing = PlayerPrefs.GetInt("CurrentCar");
        }

        CarUpDown(0);
        #endregion DroneAndCarUpgradeHandle

        // Each lucky draw method can be used once per session flags on GameManager. The dice entry
        // stays visible while at least one of the two methods is still unused.
        if (GameManager.IsLuckyDrawAd)
        {
            LuckyDrawByAdBtn.SetActive(false);
        }
        if (GameManager.IsLuckyDrawCoins)
        {
            LuckyDrawByCoinsBtn.SetActive(false);
        }
        if (!GameManager.IsLuckyDrawAd || !GameManager.IsLuckyDrawCoins)
        {
            DiceBtn.SetActive(true);
        }
        else
        {
            DiceBtn.SetActive(false);
        }
        #endregion StartingActions
    }
    #endregion GameStartUpMethods

    #region MarketPlaceBuyMethods
    /// <summary>
    /// Opens and closes the rubies panel. No state changes.
    /// </summary>
    public void SetRubiesPanel()
    {
        rubiesPanel.SetActive(true);
    }
    public void RubiesPanelOff()
    {
        rubiesPanel.SetActive(false);
    }

    #endregion MarketPlaceBuyMethods
    #region SettingsPanel
    /// <summary>
    /// Applies the value to the mixer immediately and saves it, so Start can restore the same level
    /// next time.
    /// </summary>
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
    /// <summary>
    /// Only stored here. Nothing in this class reads it back except Start, which uses it to
    /// position the slider.
    /// </summary>
    public void PlayerControlSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat("Sensitivity", sensitivity);
    }
    #endregion SettingsPanel

    #region DiamondActions
    /// <summary>
    /// The four methods from here show and hide the key and coin shop panels. They only toggle
    /// visibility.
    /// </summary>
    public void openBuyKeysPanel()
    {
        buyKeysPanel.SetActive(true);
    }
    public void closeBuyKeyPanel()
    {
        buyKeysPanel.SetActive(false);
    }
    public void openBuyCoinsPanel()
    {
        buyCoinsPanel.SetActive(true);
    }

    public void closeBuycoinsPanel()
    {
        buyCoinsPanel.SetActive(false);
    }
    /// <summary>
    /// Each key pack checks the diamond balance, then adds keys, subtracts diamonds and refreshes
    /// both labels. This one needs and spends 5 diamonds for 5 keys. On a short balance nothing
    /// changes and the failure clip plays. Only the key text is refreshed; the five key icons are
    /// set only in Start.
    /// </summary>
    public void buyFivekeysOnTenDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 5)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 5);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 5);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 10 diamonds and adds 12 keys. For example, 14 diamonds and 3 keys become 4
     /// diamonds and 15 keys.
     /// </summary>
     public void buyTenkeysOnTwelveDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 10)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 12);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 10);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 15 diamonds and adds 20 keys.
     /// </summary>
     public void buyfifteenkeysOnTwentyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 15)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 20);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 15);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 25 diamonds and adds 35 keys.
     /// </summary>
     public void buytwentykeysOnTwentyfiveDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 25)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 35);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 25);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 30 diamonds and adds 45 keys.
     /// </summary>
     public void buytwentyfivekeysOnThirtyfiveDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 30)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 45);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 30);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    /// <summary>
    /// Needs and spends 35 diamonds and adds 50 keys.
    /// </summary>
    public void buythirtykeysOnfourtyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 35)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 50);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 35);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 50 diamonds and adds 70 keys.
     /// </summary>
     public void buyfourtykeysOnsixtyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 50)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 70);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 50);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 60 diamonds and adds 80 keys.
     /// </summary>
     public void buysixtykeysOneightyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 60)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 80);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 60);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    /// <summary>
    /// Needs and spends 80 diamonds and adds 100 keys.
    /// </summary>
    public void buyEightykeysOnOneTwentyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 80)
        {
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") + 100);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 80);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }

    #endregion diamond
    #region MainPanelActions
    /// <summary>
    /// Maps the stored weapon name to a number from 1 to 5 on GameManager; an unrecognised name
    /// leaves the previous number. Background music starts before the key check, so it plays even
    /// when the player lacks a key. A run costs one key.
    /// </summary>
    public void OnPlayPressed()
    {
        if (PlayerPrefs.GetString("CurrentWeapon").Equals("RegularCannon"))
        {
            GameManager.CurrentWeapon = 1;

        }
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("DoubleCannon"))
        {
            GameManager.CurrentWeapon = 2;

        }
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("Pistols"))
        {
            GameManager.CurrentWeapon = 3;

        }
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("MachineGun"))
        {
            GameManager.CurrentWeapon = 4;

        }
        else if (PlayerPrefs.GetString("CurrentWeapon").Equals("PistolsAndDoubleCannon"))
        {
            GameManager.CurrentWeapon = 5;

        }
        GameManager.Instance.PlayBgMusic();
        if (PlayerPrefs.GetInt("TotalKeys") > 0)
        {
            // The car on screen may not be owned. In that case play falls back to the saved car,
            // so an unowned car is never marked selected or launched.
            if (!PlayerPrefs.GetString("CarNumber" + CurrentCarShowing + "Selected").Equals("Yes"))
            {
                CurrentCarShowing = PlayerPrefs.GetInt("CurrentCar");
            }
            PlayerPrefs.SetString("CarNumber" + CurrentCarShowing + "Selected", "Yes");
            PlayerPrefs.SetInt("CurrentCar", CurrentCarShowing);
            // LoadScene completes on a later frame, so the key is still deducted and the label
            // updated after this call.
            SceneManager.LoadScene("Play");
            PlayerPrefs.SetInt("TotalKeys", PlayerPrefs.GetInt("TotalKeys") - 1);
            mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();


        }
        else
        {
            keyBuysWhenPlayUnable.SetActive(true);
        }

    }

    #region Keys
    /// <summary>
    /// Closes the "no keys" prompt and opens the offer to watch a video for a key.
    /// </summary>
    public void keysNotBuy()
    {
        keyBuysWhenPlayUnable.SetActive(false);
        watchVideoPanel.SetActive(true);
    }
    public void closeVideoPanel()
    {
        watchVideoPanel.SetActive(false);
    }
    /// <summary>
    /// Stores the request tag "KeyMain" on GameManager before asking AdsManager for a rewarded ad.
    /// keyRewarded or NotRewardedForKey then show the outcome panel, and keyRewardedDone or
    /// notRewardedDone close it.
    /// </summary>
    public void watchVideoForKey()
    {
        GameManager.AdRequestFor = "KeyMain";
        AdsManager.Instance.ShowRewardedVideoAd();
    }
    public void NotRewardedForKey()
    {
        notRewardedForKeyPanel.SetActive(true);
    }
    public void keyRewarded()
    {
        keyRewardedPanel.SetActive(true);
    }
    public void keyRewardedDone()
    {
        keyRewardedPanel.SetActive(false);
    }
    public void notRewardedDone()
    {
        notRewardedForKeyPanel.SetActive(false);
    }
    #endregion Keys
    #region Coins
    /// <summary>
    /// Coin packs follow the key pack pattern, but refresh only the main coin label, not the
    /// upgrade or lucky draw copies. This one needs and spends 5 diamonds for 500 coins.
    /// </summary>
    public void buyFiveCoinsForFiveDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 5)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 5);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
      /// <summary>
      /// Needs and spends 10 diamonds for 1000 coins.
      /// </summary>
      public void buyOneCoinsFOrTenDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 10)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 1000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 10);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 15 diamonds for 2000 coins.
     /// </summary>
     public void buy2CoinsForFifteenDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 15)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 2000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 15);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 25 diamonds for 3000 coins.
     /// </summary>
     public void buyThreeCoinsForTwentyFiveDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 25)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 3000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 25);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    /// <summary>
    /// Needs and spends 30 diamonds for 4000 coins.
    /// </summary>
    public void buyFourCOinsForThirtyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 30)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 4000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 30);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    /// <summary>
    /// Needs and spends 35 diamonds for 5000 coins.
    /// </summary>
    public void buyFiveCOinsForthirtyFiveDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 35)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 5000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 35);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 50 diamonds for 7000 coins.
     /// </summary>
     public void buySevenCoinsForFiftyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 50)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 7000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 50);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
      /// <summary>
      /// Needs and spends 60 diamonds for 8000 coins.
      /// </summary>
      public void buyEightCoinsForSixtyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 60)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 8000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 60);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
     /// <summary>
     /// Needs and spends 80 diamonds for 10000 coins.
     /// </summary>
     public void buyOneHKForEightyDiamonds()
    {
        if (PlayerPrefs.GetInt("TotalDiamonds") >= 80)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 10000);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - 80);
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    #endregion Coin
    public void OnSettingsPressed()
    {
        SettingsPanel.SetActive(true);
        MainPanel.SetActive(false);
    }
    /// <summary>
    /// Also closes the upgrade popup, since this is the popup's route into the upgrade screen.
    /// </summary>
    public void OnUpgradeCarPressed()
    {
        UpgradePopUpPanel.SetActive(false);
        UpgradeCarPanel.SetActive(true);
        MainPanel.SetActive(false);
    }

    public void DoneSettings()
    {
        MainPanel.SetActive(true);
        SettingsPanel.SetActive(false);
    }
    #endregion MainActions


    #region UpgradeCar Actions

    /// <summary>
    /// Leaving the upgrade screen also closes the paint sub menu, which has no other close path
    /// here besides BackFromSubMenu.
    /// </summary>
    public void DoneUpgrade()
    {
        MainPanel.SetActive(true);
        UpgradeCarPanel.SetActive(false);
        SubMenuPaint.SetActive(false);
    }
    //Making SubMenu Start UI
    public void OnWeaponClick()
    {
        if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") <= 8)
        {
            Upgrades.SetActive(false);
            SubMenuMainWeaponUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    public void OnSideWeaponClick()
    {
        // Compares against the literal "No", so an unset key (empty string) does not open the sub
        // menu either. Start only tests for "Yes".
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("No"))
        {
            Upgrades.SetActive(false);
            SubSideWeaponUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    public void OnTopGunClick()
    {
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("No"))
        {
            Upgrades.SetActive(false);
            SubTopGunUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    public void OnArmorClick()
    {
        // Armor stages 1 to 10 are purchasable; a stage of 11 means maxed.
        if (PlayerPrefs.GetInt("CurrentArmorUpgrade") <= 10)
        {
            Upgrades.SetActive(false);
            SubMenuArmorUpgrade.SetActive(true);
        }
        else
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }

    public void OnPaintClick()
    {
        Upgrades.SetActive(false);
        SubMenuPaint.SetActive(true);
    }

    /// <summary>
    /// Undoes the "selected" look of whichever paint is current: it re-enables its button and hides
    /// its tick. It reads "CurrentPaint" and so must run before that key is overwritten.
    /// </summary>
    private void handlepaintupgrade()
    {
        if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint1"))
        {
            Paint1.GetComponent<Button>().interactable = true;
            Paint1.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
        }

        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint2"))
        {
            Paint2.GetComponent<Button>().interactable = true;
            Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
            PaintText2.SetActive(false);
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint3"))
        {
            Paint3.GetComponent<Button>().interactable = true;
            Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
            PaintText3.SetActive(false);
        }
        else if (PlayerPrefs.GetString("CurrentPaint").Equals("Paint4"))
        {
            Paint4.GetComponent<Button>().interactable = true;
            Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = false;
            PaintText4.SetActive(false);
        }
    }
    
    
    /// <summary>
    /// Takes "Paint1" to "Paint4". An owned paint is simply selected. An unowned paint 2, 3 or 4
    /// costs 150, 200 or 250 coins: it is selected, marked owned, and the coins are deducted. A
    /// short balance opens the not-enough-cash panel. Any other string does nothing.
    /// </summary>
    public void UpgradeOrSelectPaint(string buypaint)
    {
        if (buypaint.Equals("Paint1"))
        {
            handlepaintupgrade();
            // Paint1 is selectable only when "IsPaint1Buy" is "Yes". No purchase path exists for
            // it in this method.
            if (PlayerPrefs.GetString("IsPaint1Buy").Equals("Yes"))
            {
                PlayerPrefs.SetString("CurrentPaint", "Paint1");
                Paint1.GetComponent<Button>().interactable = false;
                Paint1.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                CarImage.sprite = Paint1Sprite;

            }
          
        }
        else if (buypaint.Equals("Paint2"))
        {
            if (PlayerPrefs.GetString("IsPaint2Buy").Equals("Yes"))
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint2");
                Paint2.GetComponent<Button>().interactable = false;
                Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText2.SetActive(false);
                CarImage.sprite = Paint2Sprite;
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 150)
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint2");
                Paint2.GetComponent<Button>().interactable = false;
                Paint2.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText2.SetActive(false);
                CarImage.sprite = Paint2Sprite;
                PlayerPrefs.SetString("IsPaint2Buy", "Yes");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 150);
                SetAllTotalCoinTextsOfPanels();
            }
            else
            {
                Debug.Log("Not Enough Cash");
                NotEnoughCash();
            }
        }
        else if (buypaint.Equals("Paint3"))
        {
            if (PlayerPrefs.GetString("IsPaint3Buy").Equals("Yes"))
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint3");
                Paint3.GetComponent<Button>().interactable = false;
                Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText3.SetActive(false);
                CarImage.sprite = Paint3Sprite;
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 200)
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint3");
                Paint3.GetComponent<Button>().interactable = false;
                Paint3.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText3.SetActive(false);
                CarImage.sprite = Paint3Sprite;
                PlayerPrefs.SetString("IsPaint3Buy", "Yes");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 200);
                SetAllTotalCoinTextsOfPanels();
            }
            else
            {
                Debug.Log("Not Enough Cash");
                NotEnoughCash();
            }
        }
        else if (buypaint.Equals("Paint4"))
        {
            if (PlayerPrefs.GetString("IsPaint4Buy").Equals("Yes"))
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint4");
                Paint4.GetComponent<Button>().interactable = false;
                Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText4.SetActive(false);
                CarImage.sprite = Paint4Sprite;
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 250)
            {
                handlepaintupgrade();
                PlayerPrefs.SetString("CurrentPaint", "Paint4");
                Paint4.GetComponent<Button>().interactable = false;
                Paint4.transform.Find("Tick").gameObject.GetComponent<Image>().enabled = true;
                PaintText4.SetActive(false);
                CarImage.sprite = Paint4Sprite;
                PlayerPrefs.SetString("IsPaint4Buy", "Yes");
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 250);
                SetAllTotalCoinTextsOfPanels();
            }
            else
            {
                Debug.Log("Not Enough Cash");
                NotEnoughCash();
            }
        }

    }

    /// <summary>
    /// The text and the video button depend on whether the main ad reward is still unclaimed.
    /// GameManager.RewardedForAdMain equal to "No" offers the video; any other value hides it.
    /// </summary>
    public void NotEnoughCash()
    {
        if (GameManager.RewardedForAdMain.Equals("No"))
        {
            NotEnoughCoinsDesText.text = "play more or watch video\nto get cash";
            RewardedAdVideoBtn.SetActive(true);
        }
        else
        {
            NotEnoughCoinsDesText.text = "play more or collect more\ncash";
            RewardedAdVideoBtn.SetActive(false);
        }
        NotEnoughCoinsPanel.SetActive(true);
    }
    public void CloseNotEnoughCoinsPanel()
    {
        NotEnoughCoinsPanel.SetActive(false);
    }
    /// <summary>
    /// The amount is stored on GameManager before the ad is requested. CoinsRewardedByAdOrNot later
    /// credits the same GameManager.AdCoins, so the two values cannot drift apart.
    /// </summary>
    public void ShowRewardedAdForCoins(int coinsamounttoreward)
    {
        GameManager.AdRequestFor = "Coins";
        GameManager.AdCoins = coinsamounttoreward;
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    /// <summary>
    /// Result handler for a coin ad. It must be run with StartCoroutine, since calling an iterator
    /// method alone executes none of its body. Only the exact string "Rewarded" credits coins. The
    /// result panel stays up for 3 seconds of real time, so it also closes while the game is
    /// paused.
    /// </summary>
    public IEnumerator CoinsRewardedByAdOrNot(string rewardedornot)
    {
        if (rewardedornot.Equals("Rewarded"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + GameManager.AdCoins);
            SetAllTotalCoinTextsOfPanels();
            RewardedByAdOrNotText.text = "cash " + GameManager.AdCoins + " rewarded";
            MainEarnCoins.SetActive(false);
            EarnCoinsPanel.SetActive(false);
        }
        else
        {
            RewardedByAdOrNotText.text = "video is not\navailable";
        }
        NotEnoughCoinsPanel.SetActive(false);
        RewardedByAdOrNotPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        RewardedByAdOrNotPanel.SetActive(false);
    }

    public void OpenEarnCoinPanel()
    {
        EarnCoinsPanel.SetActive(true);
    }
    public void DoneEarnCoinsPanel()
    {
        EarnCoinsPanel.SetActive(false);
    }
    public void DoneUpgradePopUpPanel()
    {
        UpgradePopUpPanel.SetActive(false);
    }
    /// <summary>
    /// Takes one of five sub menu names, closes that sub menu, and always shows the Upgrades list
    /// again, even for an unknown name.
    /// </summary>
    public void BackFromSubMenu(string from)
    {
        if (from.Equals("SubMenuMainWeapon"))
        {
            SubMenuMainWeaponUpgrade.SetActive(false);
        }
        else if (from.Equals("SubMenuPaint"))
        {
            SubMenuPaint.SetActive(false);
        }
        else if (from.Equals("SubMenuArmor"))
        {
            SubMenuArmorUpgrade.SetActive(false);
        }
        else if (from.Equals("SubMenuSideWeapon"))
        {
            SubSideWeaponUpgrade.SetActive(false);
        }
        else if (from.Equals("SubMenuTopGun"))
        {
            SubTopGunUpgrade.SetActive(false);
        }
        Upgrades.SetActive(true);
    }
    #region MainWeaponUpgrade
    /// <summary>
    /// The price is the per-stage key for the current stage. For example, stage 2 reads
    /// "MainWeapon2UpgradeAmount", and a missing key reads 0, which always passes.
    /// </summary>
    public void UpgradeMainWeapon()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustMainWeaponUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    /// <summary>
    /// Buys the current stage. It records the stage on GameManager, hides that stage's object,
    /// marks it bought and charges its price. Then it either moves to the next stage or, at stage
    /// 8, parks the stage at 11 and closes the sub menu. The order matters because the price is
    /// read from the stage before it is incremented.
    /// </summary>
    void AdjustMainWeaponUpgrade()
    {
        GameManager.CurrentWeapon = PlayerPrefs.GetInt("CurrentMainWeaponUpgrade");
        MainWeaponUpgrade[PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1].SetActive(false);
        PlayerPrefs.SetString("MainWeaponUpgradeNumber" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade"), "Yes");
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") < 8)
        {
            PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") + 1);
            MainWeaponUpgrade[PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1].SetActive(true);
            MainWeaponUpgradeBtnText.text = PlayerPrefs.GetInt("MainWeapon" + PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") + "UpgradeAmount").ToString();
            // Each intermediate purchase adds 0.15 to the stored bar. The final purchase forces it
            // to 1 instead of adding.
            PlayerPrefs.SetFloat("MainWeaponLevel", PlayerPrefs.GetFloat("MainWeaponLevel") + 0.15f);
        }
        else if (PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") == 8)
        {

            PlayerPrefs.SetFloat("MainWeaponLevel", 1);
            upgradeMainWeapon.SetActive(false);
            // 11 lies past the "<= 8" checks in Start and OnWeaponClick, which is what marks the
            // track as finished.
            PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", 11);
            BackFromSubMenu("SubMenuMainWeapon");
        }
        MainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");
        SubMainWeaponLevelFillImage.fillAmount = PlayerPrefs.GetFloat("MainWeaponLevel");

    }
    #endregion MainWeaponUpgrade

    /// <summary>
    /// Same flow as UpgradeMainWeapon, priced from "ArmorNUpgradeAmount" for the current armor
    /// stage N.
    /// </summary>
    public void UpgradeArmor()
    {
        Debug.Log(PlayerPrefs.GetInt("TotalCoins"));
        Debug.Log(PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade") + "UpgradeAmount"));
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Armor Upgraded");
            AdjustArmorUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }

    void AdjustArmorUpgrade()
    {
        GameManager.CurrentWeapon = PlayerPrefs.GetInt("CurrentArmorUpgrade");
        PlayerPrefs.SetString("ArmorUpgradeNumber" + PlayerPrefs.GetInt("CurrentArmorUpgrade"), "Yes");
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();
        // Each purchase also raises the stored maximum armor by one, including the final one.
        PlayerPrefs.SetInt("PlayerMaxArmor", PlayerPrefs.GetInt("PlayerMaxArmor") + 1);
        if (PlayerPrefs.GetInt("CurrentArmorUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentArmorUpgrade", PlayerPrefs.GetInt("CurrentArmorUpgrade") + 1);
            ArmorUpgradeBtnText.text = PlayerPrefs.GetInt("Armor" + PlayerPrefs.GetInt("CurrentArmorUpgrade") + "UpgradeAmount").ToString();
            // Stages 1 to 9 each add 0.1 to the bar. Buying stage 10 sets it to 1 and parks the
            // stage at 11, past the "<= 10" checks.
            PlayerPrefs.SetFloat("ArmorLevel", PlayerPrefs.GetFloat("ArmorLevel") + 0.1f);
        }
        else if (PlayerPrefs.GetInt("CurrentArmorUpgrade") == 10)
        {
            PlayerPrefs.SetFloat("ArmorLevel", 1);
            PlayerPrefs.SetInt("CurrentArmorUpgrade", 11);
            BackFromSubMenu("SubMenuArmor");
        }
        ArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");
        SubArmorLevelFillImage.fillAmount = PlayerPrefs.GetFloat("ArmorLevel");
    }
    /// <summary>
    /// One-time purchase for a fixed 3500 coins. It sets the flag tested by Start and
    /// OnSideWeaponClick, fills both bars, shows the pistols on the saved car and returns to the
    /// upgrade list.
    /// </summary>
    public void UpgradeSideWeapon()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 3500)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 3500);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsSideWeaponUpgraded", "Yes");
            SideWeaponLevelFillImage.fillAmount = 1;
            SubSideWeaponLevelFillImage.fillAmount = 1;
            SidePistolsObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            BackFromSubMenu("SubMenuSideWeapon");
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    /// <summary>
    /// One-time purchase for a fixed 5000 coins, mirroring UpgradeSideWeapon for the top machine
    /// gun.
    /// </summary>
    public void UpgradeTopGun()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 5000)
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 5000);
            SetAllTotalCoinTextsOfPanels();
            PlayerPrefs.SetString("IsTopGunUpgraded", "Yes");
            TopGunLevelFillImage.fillAmount = 1;
            SubTopGunLevelFillImage.fillAmount = 1;
            TopMachineGunObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            BackFromSubMenu("SubMenuTopGun");
        }
        else
        {

            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }

    /// <summary>
    /// The three tab handlers differ only in which on/off images they show and the flags they pass.
    /// The shown tab's button is made non-interactable, so it cannot be re-pressed while open.
    /// </summary>
    public void OnUpgradeCarClick()
    {
        upgradeCarOnImage.SetActive(true);
        pickupOffImage.SetActive(true);
        droneOffImage.SetActive(true);

        upgradeCarOffImage.SetActive(false);
        droneOnImage.SetActive(false);
        pickupOnImage.SetActive(false);
        SetUpgradeCointainers(false, true, true, true, false, false);
    }
    public void OnUpgradePickupClick()
    {
        upgradeCarOnImage.SetActive(false);
        pickupOffImage.SetActive(false);
        droneOffImage.SetActive(true);

        upgradeCarOffImage.SetActive(true);
        droneOnImage.SetActive(false);
        pickupOnImage.SetActive(true);
        SetUpgradeCointainers(true, false, true, false, true, false);
    }
    public void OnUpgradeCodexClick()
    {
        upgradeCarOnImage.SetActive(false);
        pickupOffImage.SetActive(true);
        droneOffImage.SetActive(false);

        upgradeCarOffImage.SetActive(true);
        droneOnImage.SetActive(true);
        pickupOnImage.SetActive(false);
        SetUpgradeCointainers(true, true, false, false, false, true);
    }

    /// <summary>
    /// The first three flags set button interactability and the last three set container
    /// visibility. Callers pass complementary values, so each container shown has its button
    /// disabled.
    /// </summary>
    void SetUpgradeCointainers(bool UpgradeCarBtnIsInterable, bool UpgradePickupsBtnIsInterable, bool CodexBtnIsInterable, bool UpgradeCarContainerOnOff, bool UpgradePickupContainerOnOff, bool CodexContainerOnOff)
    {
        UpgradeCarBtn.interactable = UpgradeCarBtnIsInterable;
        UpgradePickupsBtn.interactable = UpgradePickupsBtnIsInterable;
        CodexBtn.interactable = CodexBtnIsInterable;

        UpgradeCarContainer.SetActive(UpgradeCarContainerOnOff);
        UpgradePickupsContainer.SetActive(UpgradePickupContainerOnOff);
        CodexContainer.SetActive(CodexContainerOnOff);
    }
    #endregion UpgradeCar Actions




    #region Pickup Decription And Upgrade panels
    /// <summary>
    /// Takes "Boost", "Magnet", "DoubleBullets", "TwoX" or "DoubleCoins" and opens the matching
    /// description. Unknown names are ignored.
    /// </summary>
    public void ShowPickupsDecriptionPanel(string panelname)
    {

        if (panelname.Equals("Boost"))
        {
            BoostDecriptionPanel.SetActive(true);
        }
        else if (panelname.Equals("Magnet"))
        {
            MagnetDecriptionPanel.SetActive(true);
        }
        else if (panelname.Equals("DoubleBullets"))
        {
            DoubleBulletsDecriptionPanel.SetActive(true);
        }
        else if (panelname.Equals("TwoX"))
        {
            TwoXDecriptionPanel.SetActive(true);
        }
        else if (panelname.Equals("DoubleCoins"))
        {
            DoubleCoinsDecriptionPanel.SetActive(true);
        }

    }
    /// <summary>
    /// Closes the description panel named as in ShowPickupsDecriptionPanel.
    /// </summary>
    public void ClosePickupsDecriptionPanel(string panelname)
    {
        if (panelname.Equals("Boost"))
        {
            BoostDecriptionPanel.SetActive(false);
        }
        else if (panelname.Equals("Magnet"))
        {
            MagnetDecriptionPanel.SetActive(false);
        }
        else if (panelname.Equals("DoubleBullets"))
        {
            DoubleBulletsDecriptionPanel.SetActive(false);
        }
        else if (panelname.Equals("TwoX"))
        {
            TwoXDecriptionPanel.SetActive(false);
        }
        else if (panelname.Equals("DoubleCoins"))
        {
            DoubleCoinsDecriptionPanel.SetActive(false);
        }

    }
    #endregion Pickup Decription And Upgrade panels

    #region Pickup Upgrades Section
    /// <summary>
    /// Price lookup uses "BoostPickupNUpgradeAmount" for the current stage N. Success charges and
    /// advances the stage through AdjustBoostPickupUpgrade; failure opens the not-enough-cash
    /// panel.
    /// </summary>
    public void UpgradeBoostPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustBoostPickupUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    /// <summary>
    /// Charges the current stage's price before incrementing. Stages below 10 advance by one and
    /// show the next price. Buying stage 10 hides the button and parks the stage at 11, which fills
    /// the bar to 11/10 − 0.1 = 1.0 and reads "Level 10".
    /// </summary>
    void AdjustBoostPickupUpgrade()
    {

        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + 1);
            BoostPickupUpgradeBtnText.text = PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") == 10)
        {
            BoostPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 11);
        }
        BoostPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") / 10f) - 0.1f;
        BoostPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") - 1);

    }

    /// <summary>
    /// Same purchase flow as the boost pickup, using the magnet keys.
    /// </summary>
    public void UpgradeMagnetPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustMagnetPickupUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    /// <summary>
    /// Same stage rules as AdjustBoostPickupUpgrade for the magnet track.
    /// </summary>
    void AdjustMagnetPickupUpgrade()
    {

        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + 1);
            MagnetPickupUpgradeBtnText.text = PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") == 10)
        {
            MagnetPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", 11);
        }
        MagnetPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") / 10f) - 0.1f;
        MagnetPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") - 1);

    }
    /// <summary>
    /// Same purchase flow as the boost pickup, using the double bullets keys.
    /// </summary>
    public void UpgradeDoubleBulletsPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustDoubleBulletsPickupUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    /// <summary>
    /// Same stage rules as AdjustBoostPickupUpgrade for the double bullets track.
    /// </summary>
    void AdjustDoubleBulletsPickupUpgrade()
    {

        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + 1);
            DoubleBulletsPickupUpgradeBtnText.text = PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + "UpgradeAmount").ToString();
        }
        else if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") == 10)
        {
            DoubleBulletsPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", 11);
        }
        DoubleBulletsPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") / 10f) - 0.1f;
        DoubleBulletsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") - 1);

    }
    /// <summary>
    /// Same purchase flow as the boost pickup, using the two-times keys.
    /// </summary>
    public void UpgradeTwoXPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustTwoXPickupUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    /// <summary>
    /// Same stage rules as AdjustBoostPickupUpgrade for the two-times track.
    /// </summary>
    void AdjustTwoXPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();
        if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") < 10)
        {
            PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + 1);
            TwoXPickupUpgradeBtnText.text = PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + "UpgradeAmount").ToString();

        }
        else if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") == 10)
        {
            TwoXPickupUpgradeBtn.SetActive(false);
            PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", 11);
        }
        TwoXPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") / 10f) - 0.1f;
        TwoXPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1);
    }
    /// <summary>
    /// The price comes from the current stage, but a purchase always jumps the stage straight to 3.
    /// So from stage 1 one payment finishes the track, and the label reads "Level 2".
    /// </summary>
    public void UpgradeDoubleCoinsPickup()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("DoubleCoinsPickup" + PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") + "UpgradeAmount"))
        {
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Bullet Upgraded");
            AdjustDoubleCoinsPickupUpgrade();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
            Debug.Log("Not Enough");
            NotEnoughCash();
        }
    }
    void AdjustDoubleCoinsPickupUpgrade()
    {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("DoubleCoinsPickup" + PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") + "UpgradeAmount"));
        SetAllTotalCoinTextsOfPanels();

        DoubleCoinsPickupUpgradeBtn.SetActive(false);
        DoubleCoinsFillSecondImage.SetActive(true);
        PlayerPrefs.SetInt("CurrentDoubleCoinsPickupUpgrade", 3);
        DoubleCoinsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleCoinsPickupUpgrade") - 1);

    }
    #endregion Pickups Upgrades Section


    #region Changing Car Code
    /// <summary>
    /// Moves the car browser by the given step (0 refreshes in place). It hides the old model,
    /// shows the new one, and updates the arrows and the price or select label. It only toggles
    /// arrows on reaching 1, 2, 7 or 8, so single steps keep them correct, and hiding them at the
    /// ends keeps the index within 1 to 8.
    /// </summary>
    public void CarUpDown(int UporDown)
    {
        Cars[CurrentCarShowing - 1].SetActive(false);
        CurrentCarShowing += UporDown;
        if (CurrentCarShowing == 1)
        {
            UpCarButton.SetActive(false);
        }
        else if (CurrentCarShowing == 2)
        {
            UpCarButton.SetActive(true);
        }
        else if (CurrentCarShowing == 7)
        {
            DownCarButton.SetActive(true);
        }
        else if (CurrentCarShowing == 8)
        {
            DownCarButton.SetActive(false);
        }
        Cars[CurrentCarShowing - 1].SetActive(true);
        // An owned car shows "Select" instead of its diamond price. The price comes from
        // "CarNUpgradedAmount" for slot N.
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing + "Selected").Equals("Yes"))
        {
            CarCoinImage.SetActive(false);
            CarCoinTextObj.SetActive(false);
            CarSelectTextObj.SetActive(true);
            CarSelectTextObj.GetComponent<Text>().text = "Select";
        }
        else
        {
            CarCoinImage.SetActive(true);
            CarCoinTextObj.SetActive(true);
            CarSelectTextObj.SetActive(false);
            CarCoinTextObj.GetComponent<Text>().text = PlayerPrefs.GetInt("Car" + CurrentCarShowing + "UpgradedAmount").ToString();
        }
        // Checked after the owned branch, so the saved car overrides its label with "Selected" and
        // disables the button, preventing a re-select.
        if (CurrentCarShowing == PlayerPrefs.GetInt("CurrentCar"))
        {
            CarSelectTextObj.GetComponent<Text>().text = "Selected";
            CarSelectButton.interactable = false;
        }
        else
        {
            CarSelectButton.interactable = true;
        }
    }

    #endregion Car Close

    #region Change Drone Code
    /// <summary>
    /// Same pattern as CarUpDown over drone slots 1 to 10. Arrows change at 1, 2, 9 and 10; prices
    /// come from "DroneNUpgradeAmount" in coins, and the saved "CurrentDrone" shows "Selected".
    /// </summary>
    public void DroneUpDown(int upordown)
    {
        DroneUpgrades[CurrentDroneShowing - 1].SetActive(false);
        CurrentDroneShowing += upordown;
        if (CurrentDroneShowing == 1)
        {
            UpDroneBtn.SetActive(false);
        }
        else if (CurrentDroneShowing == 2)
        {
            UpDroneBtn.SetActive(true);
        }
        else if (CurrentDroneShowing == 9)
        {
            DownDroneBtn.SetActive(true);
        }
        else if (CurrentDroneShowing == 10)
        {
            DownDroneBtn.SetActive(false);
        }
        DroneUpgrades[CurrentDroneShowing - 1].SetActive(true);
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes"))
        {
            DroneUpgradeBtnCoinImagObje.SetActive(false);
            DroneUpgradeBtnCoinTextObj.SetActive(false);
            DroneUpgradeBtnSelectTextObj.SetActive(true);
            DroneUpgradeBtnSelectTextObj.GetComponent<Text>().text = "Select";
        }
        else
        {
            DroneUpgradeBtnCoinImagObje.SetActive(true);
            DroneUpgradeBtnCoinTextObj.SetActive(true);
            DroneUpgradeBtnSelectTextObj.SetActive(false);
            DroneUpgradeBtnCoinTextObj.GetComponent<Text>().text = PlayerPrefs.GetInt("Drone" + CurrentDroneShowing + "UpgradeAmount").ToString();
        }
        if (CurrentDroneShowing == PlayerPrefs.GetInt("CurrentDrone"))
        {
            DroneUpgradeBtnSelectTextObj.GetComponent<Text>().text = "Selected";
            DroneUpgradeOrSelectBtn.interactable = false;
        }
        else
        {
            DroneUpgradeOrSelectBtn.interactable = true;
        }


    }
    #endregion Change Drone Code

    #region Drone Car upgrade Or Purchase
    /// <summary>
    /// Owned cars are just selected. Unowned cars are bought with diamonds, not coins, at their
    /// listed price, then selected. Both paths call CarUpDown(0) so the label switches to
    /// "Selected" immediately.
    /// </summary>
    public void PurchaseOrSelectCar()
    {
        if (PlayerPrefs.GetString("CarNumber" + CurrentCarShowing + "Selected").Equals("Yes"))
        {
            PlayerPrefs.SetInt("CurrentCar", CurrentCarShowing);
            CarUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else if (PlayerPrefs.GetInt("Car" + CurrentCarShowing + "UpgradedAmount") <= PlayerPrefs.GetInt("TotalDiamonds"))
        {
            PlayerPrefs.SetInt("TotalDiamonds", PlayerPrefs.GetInt("TotalDiamonds") - PlayerPrefs.GetInt("Car" + CurrentCarShowing + "UpgradedAmount"));
            diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
            PlayerPrefs.SetString("CarNumber" + CurrentCarShowing + "Selected", "Yes");
            PlayerPrefs.SetInt("CurrentCar", CurrentCarShowing);
            CarUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }

    /// <summary>
    /// Each upgradeDroneN spends 500 coins to raise drone N's fill by 0.1. It requires that the
    /// drone currently on screen is owned and that drone N's bar is below 1. Only the main coin
    /// label is refreshed.
    /// </summary>
    public void upgradeDrone1()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d1.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone1fill", PlayerPrefs.GetFloat("Drone1fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d1.fillAmount = PlayerPrefs.GetFloat("Drone1fill");
            // Image clamps fillAmount to 0–1, so the check reads the clamped value. Once it equals
            // 1, the paired button is disabled.
            if (d1.fillAmount == 1)
            {
                d1.fillAmount = 1;
                b1.interactable = false;
            }

        }
    }

    /// <summary>
    /// Same as upgradeDrone1 for drone 2, using "Drone2fill", d2 and b2.
    /// </summary>
    public void upgradeDrone2()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d2.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone2fill", PlayerPrefs.GetFloat("Drone2fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d2.fillAmount = PlayerPrefs.GetFloat("Drone2fill");
            if (d2.fillAmount == 1)
            {
                d2.fillAmount = 1;
                b2.interactable = false;
            }

        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 3.
    /// </summary>
    public void upgradeDrone3()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d3.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone3fill", PlayerPrefs.GetFloat("Drone3fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d3.fillAmount = PlayerPrefs.GetFloat("Drone3fill");
            if (d3.fillAmount == 1)
            {
                d3.fillAmount = 1;
                b3.interactable = false;
            }

        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 4.
    /// </summary>
    public void upgradeDrone4()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d4.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone4fill", PlayerPrefs.GetFloat("Drone4fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d4.fillAmount = PlayerPrefs.GetFloat("Drone4fill");
            if (d4.fillAmount == 1)
            {
                d4.fillAmount = 1;
                b4.interactable = false;
            }
        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 5.
    /// </summary>
    public void upgradeDrone5()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d5.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone5fill", PlayerPrefs.GetFloat("Drone5fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d5.fillAmount = PlayerPrefs.GetFloat("Drone5fill");
            if (d5.fillAmount == 1)
            {
                d5.fillAmount = 1;
                b5.interactable = false;
            }

        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 6.
    /// </summary>
    public void upgradeDrone6()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d6.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone6fill", PlayerPrefs.GetFloat("Drone6fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d6.fillAmount = PlayerPrefs.GetFloat("Drone6fill");
            if (d6.fillAmount == 1)
            {
                d6.fillAmount = 1;
                b6.interactable = false;
            }

        }
    }

    /// <summary>
    /// Same as upgradeDrone1 for drone 7.
    /// </summary>
    public void upgradeDrone7()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d7.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone7fill", PlayerPrefs.GetFloat("Drone7fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d7.fillAmount = PlayerPrefs.GetFloat("Drone7fill");
            if (d7.fillAmount == 1)
            {
                d7.fillAmount = 1;
                b7.interactable = false;
            }
        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 8.
    /// </summary>
    public void upgradeDrone8()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d8.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone8fill", PlayerPrefs.GetFloat("Drone8fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d8.fillAmount = PlayerPrefs.GetFloat("Drone8fill");
            if (d8.fillAmount == 1)
            {
                d8.fillAmount = 1;
                b8.interactable = false;
            }
        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 9.
    /// </summary>
    public void upgradeDrone9()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d9.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone9fill", PlayerPrefs.GetFloat("Drone9fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d9.fillAmount = PlayerPrefs.GetFloat("Drone9fill");
            if (d9.fillAmount == 1)
            {
                d9.fillAmount = 1;
                b9.interactable = false;
            }
        }
    }
    /// <summary>
    /// Same as upgradeDrone1 for drone 10.
    /// </summary>
    public void upgradeDrone10()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes") && d10.fillAmount < 1f && PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            PlayerPrefs.SetFloat("Drone10fill", PlayerPrefs.GetFloat("Drone10fill") + 0.1f);
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 500);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            d10.fillAmount = PlayerPrefs.GetFloat("Drone10fill");
            if (d10.fillAmount == 1)
            {
                d10.fillAmount = 1;
                b10.interactable = false;
            }

        }
    }
    /// <summary>
    /// The drone counterpart of PurchaseOrSelectCar, but it pays in coins and refreshes all coin
    /// labels. Buying a drone also makes it the saved current drone.
    /// </summary>
    public void PurchaseOrSelectDrone()
    {
        if (PlayerPrefs.GetString("DroneNumber" + CurrentDroneShowing + "Upgraded").Equals("Yes"))
        {
            PlayerPrefs.SetInt("CurrentDrone", CurrentDroneShowing);
            DroneUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else if (PlayerPrefs.GetInt("Drone" + CurrentDroneShowing + "UpgradeAmount") <= PlayerPrefs.GetInt("TotalCoins"))
        {
            Debug.Log(PlayerPrefs.GetInt("TotalCoins"));
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Drone" + CurrentDroneShowing + "UpgradeAmount"));
            PlayerPrefs.SetString("DroneNumber" + CurrentDroneShowing + "Upgraded", "Yes");
            PlayerPrefs.SetInt("CurrentDrone", CurrentDroneShowing);
            SetAllTotalCoinTextsOfPanels();
            DroneUpDown(0);
            BuyOrNOtAudioSource.clip = BuyClip;
            BuyOrNOtAudioSource.Play();
        }
        else
        {
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    #endregion Drone Car upgrade Or Purchase

    #region Lucky Draw
    /// <summary>
    /// Costs 200 coins and uses up the coin-paid draw for this session before the draw starts.
    /// Starting the coroutine by name lets it be stopped by the same name. A short balance opens
    /// the not-enough-coins panel.
    /// </summary>
    public void LuckyDrawByCoins()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 200)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - 200);
            MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            GameManager.IsLuckyDrawCoins = true;
            StartCoroutine("ProcessLuckyDraw");
        }
        else
        {
            NotEnoughCoinsPanel.SetActive(true);
            BuyOrNOtAudioSource.clip = NotBuyClip;
            BuyOrNOtAudioSource.Play();
        }
    }
    /// <summary>
    /// Stores the request tag "LuckyDraw" and asks for a rewarded ad. The draw itself is not
    /// started here.
    /// </summary>
    public void LukyDrawByAd()
    {

        GameManager.AdRequestFor = "LuckyDraw";
        AdsManager.Instance.ShowRewardedVideoAd();
    }
    /// <summary>
    /// Coroutine shown when a lucky draw ad fails. It closes the not-enough-coins panel and shows
    /// the message for 3 real-time seconds, so it also works while paused.
    /// </summary>
    public IEnumerator LuckyDrawAdNotAvailable()
    {
        //Display that ad in not available
        RewardedByAdOrNotText.text = "video is not\navailable";
        NotEnoughCoinsPanel.SetActive(false);
        RewardedByAdOrNotPanel.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);

        RewardedByAdOrNotPanel.SetActive(false);
    }
    /// <summary>
    /// Picks and applies the prize first, then plays a cosmetic animation ending on that prize
    /// tile. The animation is 10 random flashes of 0.2 s, 5 pulses of 0.1 s and a 1 s hold, all in
    /// scaled time. Finally it restores the draw buttons according to the session flags.
    /// </summary>
    public IEnumerator ProcessLuckyDraw()
    {
        LuckyDrawByCoinsBtn.SetActive(false);
        LuckyDrawByAdBtn.SetActive(false);
        // Random.value lies in 0–1, and cumulative thresholds set the odds. Coins +225 has 70%.
        // Coins +250, a two-times upgrade, a double bullets upgrade, a magnet upgrade, coins +500,
        // drone 1 and the side weapon have 4% each. A boost upgrade has 2%. For example, 0.85
        // lands in the magnet band (0.82–0.86).
        float ran = UnityEngine.Random.value;
        int PickedNumber = 0;
        if (ran <= 0.7f)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 225);
            PickedNumber = 4;
        }

        else if (ran <= 0.74f)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 250);
            PickedNumber = 8;
        }

        else if (ran <= 0.78f)
        {
            // Pickup prizes follow the same stage rules as the paid upgrades but cost nothing. A
            // track already at 11 only has its bar and label re-drawn.
            if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + 1);
                TwoXPickupUpgradeBtnText.text = PlayerPrefs.GetInt("TwoXPickup" + PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") + "UpgradeAmount").ToString();

            }
            else if (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") == 10)
            {
                TwoXPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentTwoXPickupUpgrade", 11);
            }
            TwoXPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") / 10f) - 0.1f;
            TwoXPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentTwoXPickupUpgrade") - 1);
            PickedNumber = 7;
        }

        else if (ran <= 0.82f)
        {
            if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + 1);
                DoubleBulletsPickupUpgradeBtnText.text = PlayerPrefs.GetInt("DoubleBulletsPickup" + PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + "UpgradeAmount").ToString();
            }
            else if (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") == 10)
            {
                DoubleBulletsPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentDoubleBulletsPickupUpgrade", 11);
            }
            DoubleBulletsPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") / 10f) - 0.1f;
            DoubleBulletsPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") - 1);
            PickedNumber = 5;
        }

        else if (ran <= 0.86f)
        {
            if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + 1);
                MagnetPickupUpgradeBtnText.text = PlayerPrefs.GetInt("MagnetPickup" + PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + "UpgradeAmount").ToString();
            }
            else if (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") == 10)
            {
                MagnetPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentMagnetPickupUpgrade", 11);
            }
            MagnetPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") / 10f) - 0.1f;
            MagnetPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") - 1);
            PickedNumber = 3;
        }
        else if (ran <= 0.88f)
        {
            if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") < 10)
            {
                PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + 1);
                BoostPickupUpgradeBtnText.text = PlayerPrefs.GetInt("BoostPickup" + PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") + "UpgradeAmount").ToString();
            }
            else if (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") == 10)
            {
                BoostPickupUpgradeBtn.SetActive(false);
                PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 11);
            }
            BoostPickupLevelFillImage.fillAmount = (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") / 10f) - 0.1f;
            BoostPickupUpgradeLevelText.text = "Level " + (PlayerPrefs.GetInt("CurrentBoostPickupUpgrade") - 1);
            PickedNumber = 1;
        }

        else if (ran <= 0.92f)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 500);
            PickedNumber = 2;
        }

        else if (ran <= 0.96f)
        {
            // Grants and selects drone 1. Calling DroneUpDown(0) refreshes the browser, so the
            // drone on screen shows its new owned state.
            PlayerPrefs.SetString("DroneNumber1Upgraded", "Yes");
            PlayerPrefs.SetInt("CurrentDrone", 1);
            DroneUpDown(0);
            PickedNumber = 9;
        }
        else
        {

            // Grants the side weapon even if it is already owned, and shows it on the saved car,
            // whose number must be at least 1.
            PlayerPrefs.SetString("IsSideWeaponUpgraded", "Yes");
            SideWeaponLevelFillImage.fillAmount = 1;
            SubSideWeaponLevelFillImage.fillAmount = 1;
            SidePistolsObj[PlayerPrefs.GetInt("CurrentCar") - 1].SetActive(true);
            PickedNumber = 6;
        }
        int n = 0;
        LuckDrawHighLightedImagesHolder.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            // n is drawn from the highlight array's length and also indexes LuckyDrawItems, so
            // both arrays must line up. Each flash restores its tile's scale before the next one.
            LuckyDrawHighLightedImages[n = UnityEngine.Random.Range(0, LuckyDrawHighLightedImages.Length)].enabled = true;
            LuckyDrawItems[n].transform.localScale = new Vector2(1.3f, 1.3f);
            LuckyDrawHighLightedImages[n].transform.localScale = new Vector2(1.3f, 1.3f);
            LuckyDrawAudioSource.Play();
            yield return new WaitForSeconds(0.1f);
            LuckyDrawHighLightedImages[n].enabled = false;
            LuckyDrawItems[n].transform.localScale = new Vector2(1f, 1f);
            LuckyDrawHighLightedImages[n].transform.localScale = new Vector2(1f, 1f);
        }
        LuckDrawHighLightedImagesHolder.SetActive(false);
        // The winning tile is tinted yellow and pulsed between scales 1.2 and 1.3. Its index is
        // PickedNumber minus one, because the prize numbers above are 1-based.
        LuckyDrawItems[PickedNumber - 1].GetComponent<Image>().color = Color.yellow;

        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.05f);
            LuckyDrawItems[PickedNumber - 1].transform.localScale = new Vector2(1.2f, 1.2f);
            yield return new WaitForSeconds(0.05f);
            LuckyDrawItems[PickedNumber - 1].transform.localScale = new Vector2(1.3f, 1.3f);
        }
        // Coin prizes were written before the animation, so the labels are refreshed only now,
        // together with the success clip.
        SetAllTotalCoinTextsOfPanels();
        BuyOrNOtAudioSource.clip = BuyClip;
        BuyOrNOtAudioSource.Play();
        yield return new WaitForSeconds(1f);
        LuckyDrawHighLightedImages[PickedNumber - 1].enabled = false;
        LuckyDrawItems[PickedNumber - 1].transform.localScale = new Vector2(1f, 1f);
        LuckyDrawHighLightedImages[PickedNumber - 1].transform.localScale = new Vector2(1f, 1f);
        LuckyDrawTapToContinueBtn.SetActive(true);
        LuckyDrawItems[PickedNumber - 1].GetComponent<Image>().color = Color.white;
        LuckyDrawIsAwarded[PickedNumber - 1].SetActive(true);
        // Each draw button reappears only if its session flag is still false. The dice entry is
        // hidden only once both methods are used, matching the rule in Start.
        if (GameManager.IsLuckyDrawAd)
        {
            LuckyDrawByAdBtn.SetActive(false);
        }
        else
        {
            LuckyDrawByAdBtn.SetActive(true);
        }
        if (GameManager.IsLuckyDrawCoins)
        {
            LuckyDrawByCoinsBtn.SetActive(false);
        }
        else
        {
            LuckyDrawByCoinsBtn.SetActive(true);
        }
        if (GameManager.IsLuckyDrawAd && GameManager.IsLuckyDrawCoins)
        {
            DiceBtn.SetActive(false);
        }
    }

    public void LuckyDrawClose()
    {
        MainPanel.SetActive(true);
        LuckyDrawPanel.SetActive(false);
    }
    public void LuckyDrawDiceClick()
    {
        MainPanel.SetActive(false);
        LuckyDrawPanel.SetActive(true);
    }
    /// <summary>
    /// Hides the continue button and keeps the draw panel open. The awarded marker stays on.
    /// </summary>
    public void LuckyDrawTapToContinue()
    {
        LuckyDrawPanel.SetActive(true);
        LuckyDrawTapToContinueBtn.SetActive(false);
    }
    #endregion Lucky Draw

    #region MainPanelTotalCoinSet
    /// <summary>
    /// The single place that syncs the three coin labels. Methods that change coins and update only
    /// MainTotalCoins leave the other two labels showing the old total until this runs.
    /// </summary>
    void SetAllTotalCoinTextsOfPanels()
    {
        MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        UpgradeTotalCoins.text = MainTotalCoins.text;
        LuckyDrawTotalCoins.text = MainTotalCoins.text;
    }
    #endregion MainPanelTotalCoinSet

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
    }

    /// <summary>
    /// Re-read helpers that copy the stored diamond and key counts into their labels. Use them
    /// after other code changes those counts. restartUpdatetext does the same as keysUpdate.
    /// </summary>
    public void diamondsUpdate()
    {
        diamondtext.text = PlayerPrefs.GetInt("TotalDiamonds").ToString();
    }
    public void keysUpdate()
    {
        mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
    }
    public void restartUpdatetext()
    {
        mainTotalKeys.text = PlayerPrefs.GetInt("TotalKeys").ToString();
    }

    /// <summary>
    /// Opens the watch-video-for-key panel directly, without closing keyBuysWhenPlayUnable as
    /// keysNotBuy does.
    /// </summary>
    public void videoPanelOnInPlay()
    {
        watchVideoPanel.SetActive(true);
    }
}
