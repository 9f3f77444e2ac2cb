using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Ride
{
    static void Next(ShowResult result) => Advertisement.SetNextResultForTest(result);

    [Fact]
    public void M12_NoVideoIsEverReadySoEachRequestEndsNotAvailable()
    {
        Start();
        Do("MainUi ShowRewardedAdForCoins 300");
        Assert.Equal("video is not\navailable", Text("RewardedByAdOrNotText"));
        Do("MainUi watchVideoForKey");
        Assert.True(Shown("notRewardedForKeyPanel"));
        Do("wait 3", "MainUi LukyDrawByAd");
        Assert.True(Shown("RewardedByAdOrNotPanel"));
        Assert.False(GameManager.IsLuckyDrawAd);
        Assert.Equal((100, 5), (Int("TotalCoins"), Int("TotalKeys")));

        Do("MainUi OnPlayPressed", "PlayUi Restart");
        // Entering the ride and one Restart spent two of the five default keys. Zeroing the save
        // makes the next Restart open the watch-video offer, which a failed video then closes
        // without giving a key.
        PlayerPrefs.SetInt("TotalKeys", 0);
        Do("PlayUi Restart", "PlayUi watchVideoForKeyinPlayUi");
        Assert.False(Shown("watchVideoPanel"));
        Assert.Equal(0, Int("TotalKeys"));
    }

    [Fact]
    public void AFinishedVideoRewardsWhatItWasAskedFor()
    {
        Start();
        Next(ShowResult.Finished);
        Do("MainUi ShowRewardedAdForCoins 300");
        Assert.Equal(400, Int("TotalCoins"));
        Assert.Equal("cash 300 rewarded", Text("RewardedByAdOrNotText"));
        Assert.False(Shown("MainEarnCoins"));
        Next(ShowResult.Finished);
        Do("MainUi keysNotBuy", "MainUi watchVideoForKey");
        Assert.Equal(6, Int("TotalKeys"));
        Assert.True(Shown("keyRewardedPanel") && !Shown("watchVideoPanel"));
        Next(ShowResult.Finished);
        Do("MainUi LukyDrawByAd", "wait 4");
        Assert.True(GameManager.IsLuckyDrawAd);
        Assert.Contains(Host.Objects, g => g.activeInHierarchy && g.name.StartsWith("LuckyDrawIsAwarded"));
        Assert.False(Shown("LuckyDrawByAdBtn"));

        Do("MainUi OnPlayPressed");
        Next(ShowResult.Finished);
        Do("PlayUi watchVideoForKeyinPlayUi");
        // The menu reward left 6 keys and entering the ride spent one. The Finished video gives it
        // back, so the count reads 6 again.
        Assert.Equal(6, Int("TotalKeys"));
        Assert.True(Shown("keyrewardedPanel"));
        Crash();
        Next(ShowResult.Finished);
        Do("PlayUi OnTimerAdClick", "wait 2");
        Assert.Equal("Yes", GameManager.RewardedForAd);
        // Here the continue by video both resumes the ride at normal time scale and raises the
        // keys from 6 to 7.
        Assert.Equal(7, Int("TotalKeys"));
        Assert.True(Shown("Car1") && Shown("PlayPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ASkippedVideoRewardsNothing()
    {
        Start();
        Next(ShowResult.Skipped);
        Do("MainUi ShowRewardedAdForCoins 300");
        Assert.Equal("video is not\navailable", Text("RewardedByAdOrNotText"));
        Next(ShowResult.Skipped);
        Do("MainUi watchVideoForKey");
        Assert.True(Shown("notRewardedForKeyPanel"));
        Next(ShowResult.Skipped);
        Do("wait 3", "MainUi LukyDrawByAd");
        Assert.True(Shown("RewardedByAdOrNotPanel"));
        Assert.False(GameManager.IsLuckyDrawAd);
        Assert.Equal((100, 5), (Int("TotalCoins"), Int("TotalKeys")));

        Do("MainUi OnPlayPressed");
        Next(ShowResult.Skipped);
        Do("PlayUi watchVideoForKeyinPlayUi");
        // Skipped gives nothing: the key spent on entering the ride is not returned, leaving 4 of
        // the default 5.
        Assert.Equal(4, Int("TotalKeys"));
        Crash();
        Next(ShowResult.Skipped);
        Do("PlayUi OnTimerAdClick");
        Assert.Equal("video not available", Text("RewardedOrNotResultText"));
        Assert.Equal("No", GameManager.RewardedForAd);
        Do("wait 3");
        Assert.True(Shown("GameOverHomeBtn"));
    }
}
