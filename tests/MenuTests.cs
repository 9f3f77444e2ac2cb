/*
 * Checks the main menu's shops, settings and rewards against the save, starting from defaults the
 * asserts reveal: 100 coins, 5 keys, car 1 and Paint1. Each test sets the save it needs, starts
 * the Main scene, calls handlers as the host would, and reads back PlayerPrefs and the shown texts
 * and objects. A diamond, car or drone purchase that cannot be made plays the not-buy clip; a coin
 * purchase that falls short opens NotEnoughCoinsPanel. Quit followed by Start relaunches on the
 * same save, which checks what survives a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    static MainUi Ui => Script<MainUi>("MainUi");
    /// <summary>
    /// True while the menu's buy-or-not source plays the not-buy clip, the sign of a declined
    /// purchase.
    /// </summary>
    static bool Refused => Ui.BuyOrNOtAudioSource.clip == Ui.NotBuyClip && Ui.BuyOrNOtAudioSource.isPlaying;

    [Fact]
    public void M2_SettingsSetTheMixerAndTheSaveAndTheNextRideSteersBySensitivity()
    {
        Start();
        // Each handler writes both the mixer and the save.
        Do("MainUi Sfx -10", "MainUi Music -30", "MainUi PlayerControlSensitivity 3");
        Ui.audiomixer.GetFloat("Sfx", out var sfx);
        Ui.audiomixer.GetFloat("Music", out var music);
        Assert.Equal((-10f, -30f), (sfx, music));
        Assert.Equal((-10f, -30f, 3f), (PlayerPrefs.GetFloat("Sfx"), PlayerPrefs.GetFloat("Music"), PlayerPrefs.GetFloat("Sensitivity")));

        Do("MainUi OnPlayPressed", "PlayUi Music -40");
        // Inside the ride the music slider still shows the -30 it was loaded with, while the save
        // already holds -40. The saved sensitivity 3 becomes the steering slider's maximum.
        Assert.Equal(-30f, Value("MusicSlider"));
        Assert.Equal(-40f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(3f, Find("PlayerMovementSlider").GetComponent<Slider>().maxValue);
    }

    [Fact]
    public void M3_DiamondShopTradesDiamondsForKeysAndCoinsAndRefusesTooFew()
    {
        Start();
        Do("MainUi buyFivekeysOnTenDiamonds");
        // Five bought keys take all the diamonds, so the next key offer is declined with keys and
        // diamonds unchanged.
        Assert.Equal((10, 0), (Int("TotalKeys"), Int("TotalDiamonds")));
        Assert.Equal("10", Text("mainTotalKeys"));
        Do("MainUi buyTenkeysOnTwelveDiamonds");
        Assert.Equal((10, 0), (Int("TotalKeys"), Int("TotalDiamonds")));
        Assert.True(Refused);

        PlayerPrefs.SetInt("TotalDiamonds", 35);
        Do("MainUi buyFiveCOinsForthirtyFiveDiamonds");
        // 100 default coins plus the 5000 bought.
        Assert.Equal((5100, 0), (Int("TotalCoins"), Int("TotalDiamonds")));
        Assert.Equal("5100", Text("MainTotalCoins"));
        Assert.False(Refused);
    }

    [Fact]
    public void M4_CarUpgradesSpendCoinsAndTooFewOpensNotEnoughCash()
    {
        PlayerPrefs.SetInt("TotalCoins", 9200);
        Start();
        Do("MainUi UpgradeMainWeapon", "MainUi UpgradeArmor", "MainUi UpgradeArmor", "MainUi UpgradeSideWeapon", "MainUi UpgradeTopGun");
        // Main weapon costs 150, armor 150 then 300, side weapon 3500 and top gun 5000, leaving
        // 100, and the next armor price reads 450.
        Assert.Equal(9200 - 150 - 150 - 300 - 3500 - 5000, Int("TotalCoins"));
        Assert.Equal(3, Int("CurrentMainWeaponUpgrade"));
        Assert.Equal("300", Text("MainWeaponUpgradeBtnText"));
        Assert.Equal(0.3f, Script<Image>("MainWeaponLevelFillImage").fillAmount, 3);
        Assert.Equal(12, Int("PlayerMaxArmor"));
        Assert.Equal("450", Text("ArmorUpgradeBtnText"));
        Assert.Equal(("Yes", "Yes"), (PlayerPrefs.GetString("IsSideWeaponUpgraded"), PlayerPrefs.GetString("IsTopGunUpgraded")));
        Assert.True(Shown("SidePistols1") && Shown("TopMachineGun1"));

        Do("MainUi UpgradeArmor");
        Assert.Equal(100, Int("TotalCoins"));
        Assert.True(Shown("NotEnoughCoinsPanel") && Shown("RewardedAdVideoBtn"));
        // With RewardedForAdMain already Yes, NotEnoughCoinsPanel opens without its rewarded-video
        // button.
        GameManager.RewardedForAdMain = "Yes";
        Do("MainUi CloseNotEnoughCoinsPanel", "MainUi UpgradeMainWeapon");
        Assert.True(Shown("NotEnoughCoinsPanel"));
        Assert.False(Shown("RewardedAdVideoBtn"));
    }

    [Fact]
    public void M5_PaintIsBoughtOnceThenSelectedAndTheTickMoves()
    {
        Start();
        Do("MainUi UpgradeOrSelectPaint Paint2");
        Assert.True(Shown("NotEnoughCoinsPanel"));
        Assert.Equal("Paint1", PlayerPrefs.GetString("CurrentPaint"));

        PlayerPrefs.SetInt("TotalCoins", 1000);
        Do("MainUi UpgradeOrSelectPaint Paint2", "MainUi UpgradeOrSelectPaint Paint1", "MainUi UpgradeOrSelectPaint Paint2");
        // Paint2 costs 150 once; selecting Paint1 and then Paint2 again is free.
        Assert.Equal(850, Int("TotalCoins"));
        Assert.Equal("Paint2", PlayerPrefs.GetString("CurrentPaint"));
        Assert.True(Tick("Paint2"));
        Assert.False(Tick("Paint1"));
        Assert.False(Shown("PaintText2"));
    }

    /// <summary>
    /// A paint is marked as current by the Image on its child named Tick being enabled.
    /// </summary>
    static bool Tick(string paint) => Find(paint).transform.Find("Tick").GetComponent<Image>().enabled;

    [Fact]
    public void M6_PickupUpgradesRaiseLevelAndPriceAndDoubleCoinsIsBoughtOnce()
    {
        PlayerPrefs.SetInt("TotalCoins", 5600);
        Start();
        Do("MainUi UpgradeBoostPickup", "MainUi UpgradeMagnetPickup", "MainUi UpgradeDoubleBulletsPickup", "MainUi UpgradeTwoXPickup");
        // The four upgrades cost 800 together. The shown level is one below the stored counter:
        // Boost reads Level 2 while the magnet counter reads 3.
        Assert.Equal(4800, Int("TotalCoins"));
        Assert.Equal("Level 2", Text("BoostPickupUpgradeLevelText"));
        Assert.Equal("400", Text("TwoXPickupUpgradeBtnText"));
        Assert.Equal(3, Int("CurrentMagnetPickupUpgrade"));
        Do("MainUi UpgradeDoubleCoinsPickup");
        Assert.True(Shown("NotEnoughCoinsPanel"));
        PlayerPrefs.SetInt("TotalCoins", 5000);
        // Double coins costs 5000: it cannot be bought with 4800, and at exactly 5000 it is bought
        // and its button hides.
        Do("MainUi UpgradeDoubleCoinsPickup");
        Assert.Equal((0, 3), (Int("TotalCoins"), Int("CurrentDoubleCoinsPickupUpgrade")));
        Assert.False(Shown("DoubleCoinsPickupUpgradeBtn"));
        Assert.Equal("Level 2", Text("DoubleCoinsPickupUpgradeLevelText"));
    }

    [Fact]
    public void M7_CarsAreBrowsedBoughtWithDiamondsAndSelected()
    {
        Start();
        Do("MainUi CarUpDown 1", "MainUi CarUpDown 1");
        Assert.True(Shown("Car3") && !Shown("Car1"));
        // Two steps up browse to Car3, priced 300, which the default diamonds cannot buy.
        Assert.Equal("300", Text("CarCoinTextObj"));
        Do("MainUi PurchaseOrSelectCar");
        Assert.True(Refused);
        Assert.Equal(1, Int("CurrentCar"));

        PlayerPrefs.SetInt("TotalDiamonds", 300);
        Do("MainUi PurchaseOrSelectCar");
        // Bought with all 300 diamonds and selected at once.
        Assert.Equal((0, 3), (Int("TotalDiamonds"), Int("CurrentCar")));
        Assert.Equal("Selected", Text("CarSelectTextObj"));
        Do("MainUi CarUpDown -2", "MainUi PurchaseOrSelectCar");
        Assert.Equal(1, Int("CurrentCar"));
        Assert.False(Shown("UpCarButton"));

        Do("MainUi CarUpDown 1", "MainUi OnPlayPressed");
        // Browsing to Car2 without buying it leaves the selection alone, so the ride uses Car1.
        Assert.True(Shown("Car1") && !Shown("Car2"));
        Assert.Equal((1, "No"), (Int("CurrentCar"), PlayerPrefs.GetString("CarNumber2Selected")));
    }

    [Fact]
    public void M8_DronesAreBoughtWithCoinsAndFilledToTheTop()
    {
        PlayerPrefs.SetInt("TotalCoins", 2000);
        Start();
        Do("MainUi DroneUpDown 1", "MainUi PurchaseOrSelectDrone");
        // Drone 2 takes all 2000 coins and is selected at once; selecting the first drone
        // afterwards is declined.
        Assert.Equal(0, Int("TotalCoins"));
        Assert.Equal(2, Int("CurrentDrone"));
        Assert.Equal("Selected", Text("DroneUpgradeBtnSelectTextObj"));
        Do("MainUi DroneUpDown -1", "MainUi PurchaseOrSelectDrone");
        Assert.True(Refused);
        Do("MainUi DroneUpDown 1");
        PlayerPrefs.SetInt("TotalCoins", 4000);
        for (int i = 0; i < 8; i++) Do("MainUi upgradeDrone2");
        Assert.Equal(0, Int("TotalCoins"));
        // Eight upgrades spend 4000 and leave the bar at 0.9. One more for 500 fills it, after
        // which its button is no longer interactable and the tenth call spends nothing, leaving
        // 500.
        Assert.Equal(0.9f, Script<Image>("d2").fillAmount, 3);
        PlayerPrefs.SetInt("TotalCoins", 1000);
        Do("MainUi upgradeDrone2", "MainUi upgradeDrone2");
        Assert.Equal(1f, Script<Image>("d2").fillAmount);
        Assert.False(Script<Button>("b2").interactable);
        Assert.Equal(500, Int("TotalCoins"));
    }

    [Fact]
    public void M9_LuckyDrawByCoinsAwardsOnceASessionAndIsRefusedWhenPoor()
    {
        Start();
        Do("MainUi LuckyDrawDiceClick", "MainUi LuckyDrawByCoins");
        // The draw by coins cannot be paid from the default 100 coins.
        Assert.Equal(100, Int("TotalCoins"));
        Assert.True(Shown("NotEnoughCoinsPanel"));
        Assert.True(Refused);

        Do("MainUi buyFiveCoinsForFiveDiamonds", "MainUi LuckyDrawByCoins", "wait 4");
        // The diamond purchase raised the coins to 600. The draw costs 200 and, with the fixed
        // seed 7, awards 225 through LuckyDrawIsAwarded4.
        Assert.Equal(600 - 200 + 225, Int("TotalCoins"));
        Assert.True(Shown("LuckyDrawIsAwarded4"));
        Assert.True(Shown("LuckyDrawTapToContinueBtn"));
        Assert.False(Shown("LuckyDrawByCoinsBtn"));
        Assert.True(Shown("LuckyDrawByAdBtn"));
        Assert.Equal("625", Text("MainTotalCoins"));
    }

    [Fact]
    public void M10_DailyRewardPaysDayByDayAfterADay()
    {
        Start();
        Assert.False(Shown("CollectDailyRewardObj"));
        Do("wait 1.1");
        // The reward was just started, so the countdown begins below a full day.
        Assert.StartsWith("time left 23", Text("RewardInNext"));

        // Saved Day paired with the expected payout; the repeated 5 shows the day stays at 5 once
        // reached.
        foreach (var (day, coins) in new[] { (1, 200), (2, 400), (5, 2000), (5, 2000) })
        {
            Quit();
            PlayerPrefs.SetInt("Day", day);
            // A play date one day back makes the reward due. Quit keeps the save, so coins
            // accumulate across passes.
            PlayerPrefs.SetString("PlayDate", System.DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd HH:mm:ss"));
            int before = Int("TotalCoins");
            Start();
            Assert.True(Shown("CollectDailyRewardObj"));
            Do("DailyReward OnDailyCoinsReward", "DailyReward CollectDailyReward");
            Assert.Equal(before + coins, Int("TotalCoins"));
            Assert.Equal(coins + " Coins Rewarded", Text("CoinsRewardedText"));
            Assert.Equal(System.Math.Min(day + 1, 5), Int("Day"));
            Assert.False(Shown("CollectDailyRewardObj"));
        }
    }

    [Fact]
    public void M13_LinksOpenTheStoreAndAFollowedPromotionIsNotShownAgain()
    {
        Start();
        // Both links go through OpenURL, whose calls appear in the captured console output.
        Do("MainUi RateUs", "wait 2", "HandleAds PoliceRoadRiot");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME", Output);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.othergame", Output);
        Assert.False(Shown("PoliceRoadRiot"));
        Assert.True(Shown("InstructionsPanel"));

        // After a relaunch on the same save, the followed promotion stays hidden.
        Quit();
        Start();
        Do("wait 2");
        Assert.False(Shown("PoliceRoadRiot"));
    }

    [Fact]
    public void UpgradePricesComeFromTheSave()
    {
        // Prices are looked up by the stored upgrade counter, whose default 2 selects these keys;
        // 40 + 60 spends the default 100 coins exactly.
        PlayerPrefs.SetInt("MainWeapon2UpgradeAmount", 40);
        PlayerPrefs.SetInt("BoostPickup2UpgradeAmount", 60);
        Start();
        Assert.Equal("40", Text("MainWeaponUpgradeBtnText"));
        Do("MainUi UpgradeMainWeapon", "MainUi UpgradeBoostPickup");
        Assert.Equal(0, Int("TotalCoins"));
    }

    [Fact]
    public void UpgradesStopAtTheirLastLevel()
    {
        PlayerPrefs.SetInt("TotalCoins", 10000);
        PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", 8);
        PlayerPrefs.SetInt("CurrentArmorUpgrade", 10);
        PlayerPrefs.SetInt("CurrentBoostPickupUpgrade", 10);
        Start();
        Do("MainUi OnWeaponClick");
        Assert.True(Shown("SubMenuMainWeaponUpgrade"));
        Assert.Equal("1050", Text("MainWeaponUpgradeBtnText"));
        Do("MainUi UpgradeMainWeapon", "MainUi UpgradeArmor", "MainUi UpgradeBoostPickup");
        // One last upgrade each: 1050 + 1350 + 1800 leaves 5800. Every counter then reads 11 and
        // the weapon and armor levels are full.
        Assert.Equal(10000 - 1050 - 1350 - 1800, Int("TotalCoins"));
        Assert.Equal((11, 11, 11), (Int("CurrentMainWeaponUpgrade"), Int("CurrentArmorUpgrade"), Int("CurrentBoostPickupUpgrade")));
        Assert.Equal((1f, 1f), (PlayerPrefs.GetFloat("MainWeaponLevel"), PlayerPrefs.GetFloat("ArmorLevel")));
        Assert.False(Shown("upgradeMainWeapon") || Shown("BoostPickupUpgradeBtn"));
        Assert.Equal("Level 10", Text("BoostPickupUpgradeLevelText"));

        Quit();
        Start();
        // After a relaunch, finished upgrades keep their buttons and sub-menus hidden.
        Assert.False(Shown("BoostPickupUpgradeBtn"));
        Do("MainUi OnWeaponClick", "MainUi OnArmorClick");
        Assert.False(Shown("SubMenuMainWeaponUpgrade") || Shown("SubMenuArmorUpgrade"));
    }
}
