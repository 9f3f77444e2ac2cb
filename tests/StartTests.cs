/*
 * Drives the main menu through its start flow: first-launch totals, welcome text and panels, the
 * timed promotion, the tutorial flag stored on dismissal and the returning greeting after a
 * restart, then playing with a key and with none.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void M1_FirstStartShowsTotalsAndWelcomeThenThePromotionAndTheNextStartGreetsTheReturningRider()
    {
        Start();
        Assert.Equal("100", Text("MainTotalCoins"));
        Assert.Equal("5", Text("mainTotalKeys"));
        Assert.Equal("5", Text("diamondtext"));
        Assert.All(new[] { "firstKey", "secondKey", "thirdKey", "fourthKey", "fifthKey" }, key => Assert.True(Shown(key)));
        Assert.StartsWith("Hey Rider welcome to", Text("InstructionsDesText"));
        Assert.True(Shown("RefreshPanel"));

        // After two seconds the promotion replaces the refresh panel; the LetsGo choice closes the
        // instructions and stores IsMainTutorial as No.
        Do("wait 2");
        Assert.False(Shown("RefreshPanel"));
        Assert.True(Shown("PoliceRoadRiot"));
        Do("HandleAds LetsGo");
        Assert.False(Shown("InstructionsPanel"));
        Assert.Equal("No", PlayerPrefs.GetString("IsMainTutorial"));

        Quit();
        Start();
        Assert.True(Shown("InstructionsPanel"));
        Assert.Equal("Hey Rider\n\nwelcome to\nmoto rider", Text("InstructionsDesText"));
    }

    [Fact]
    public void M11_PlaySpendsAKeyAndRidesTheShownCar()
    {
        PlayerPrefs.SetString("CarNumber2Selected", "Yes");
        Start();
        // With CarNumber2Selected set, CarUpDown 1 shows car 2, so play rides Car2 with CurrentCar
        // 2 and keys 5 - 1 = 4.
        Do("MainUi CarUpDown 1", "MainUi OnPlayPressed");
        Assert.NotNull(Find("PlayUi"));
        Assert.Null(Find("MainUi"));
        Assert.True(Shown("Car2"));
        Assert.False(Shown("Car1"));
        Assert.Equal(4, Int("TotalKeys"));
        Assert.Equal(2, Int("CurrentCar"));
        Assert.True(Script<AudioSource>("GameManager").isPlaying);
    }

    [Fact]
    public void M11_WithNoKeyPlayOffersKeysThenAVideo()
    {
        PlayerPrefs.SetInt("TotalKeys", 0);
        Start();
        Do("MainUi OnPlayPressed");
        Assert.NotNull(Find("MainUi"));
        Assert.True(Shown("keyBuysWhenPlayUnable"));
        // Declining to buy keys swaps the offer for the video panel, still on the main menu.
        Do("MainUi keysNotBuy");
        Assert.False(Shown("keyBuysWhenPlayUnable"));
        Assert.True(Shown("watchVideoPanel"));
    }
}
