/*
 * Drives a ride to its end and checks the game-over flow and the results. A wreck freezes time and
 * offers a continue for coins, a continue for a video and a countdown. The coin continue is
 * offered once per ride, and a failed video or the countdown's OnAdTimeOver leads to the results.
 * The results add the ride's distance, kills and coins into the level bar and the high score.
 * Pause, settings, Restart and Home are checked from inside a ride.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class EndTests : Ride
{
    [Fact]
    public void P8_AWreckOffersAContinueForCoinsOnceThenNoVideoEndsTheRideAtTheSavedVolume()
    {
        // Saved volumes; the mixer is read back at the end of the ride and must still hold these
        // values.
        PlayerPrefs.SetFloat("Sfx", -5);
        PlayerPrefs.SetFloat("Music", -15);
        Enter(hold: false);
        Crash();
        Assert.Equal(0f, Value("HealthSlider"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("GameOverAdpanel") && Shown("GameOverCoinBtn") && Shown("GameOverAdBtn") && Shown("GameOverTimer"));

        Do("PlayUi OnCoinsClick");
        // The continue takes all 100 default coins here, while ContinueWithTooFewCoins shows that
        // 99 is not enough.
        Assert.Equal(0, Int("TotalCoins"));
        Assert.Equal("resuming . . .", Text("RewardedOrNotResultText"));
        Do("wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Car1") && Shown("NoCollision") && Shown("PlayerMovementSlider"));
        // After resuming, the car's collider stays off under the NoCollision shield and comes back
        // within five seconds, with health already refilled to 10.
        Assert.False(Find("Car1").GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(10f, Value("HealthSlider"));
        Do("wait 5");
        Assert.True(Find("Car1").GetComponent<BoxCollider2D>().enabled);
        Assert.False(Shown("NoCollision"));

        Crash();
        Assert.True(Shown("GameOverAdBtn"));
        Assert.False(Shown("GameOverCoinBtn"));
        Do("PlayUi OnTimerAdClick");
        Assert.Equal("video not available", Text("RewardedOrNotResultText"));
        Do("wait 3");
        Assert.True(Shown("GameOverPanelInner") && Shown("GameOverHomeBtn") && Shown("GameOverRestartBtn"));
        Ui.audiomixer.GetFloat("Sfx", out var sfx);
        Ui.audiomixer.GetFloat("Music", out var music);
        Assert.Equal((-5f, -15f), (sfx, music));
    }

    [Fact]
    public void TheTimerRunningOutEndsTheRide()
    {
        Enter(hold: false);
        Crash();
        Do("GameOverTimer OnAdTimeOver", "wait 1");
        Assert.False(Shown("GameOverTimer") || Shown("GameOverAdpanel"));
        Assert.True(Shown("GameOverPanelInner") && Shown("GameOverHomeBtn") && Shown("GameOverRestartBtn"));
    }

    [Fact]
    public void ContinueWithTooFewCoinsGoesToTheResults()
    {
        PlayerPrefs.SetInt("TotalCoins", 99);
        Enter(hold: false);
        Crash();
        Do("PlayUi OnCoinsClick");
        Assert.Equal("not enough cash", Text("RewardedOrNotResultText"));
        Assert.Equal(99, Int("TotalCoins"));
        Do("wait 3");
        Assert.Null(Car);
        Assert.True(Shown("GameOverHomeBtn"));
    }

    [Fact]
    public void P9_ResultsTallyTheRideAndAFullBarCompletesTheLevel()
    {
        PlayerPrefs.SetInt("CurrentLevelScore", 900);
        PlayerPrefs.SetInt("TotalKeys", 1);
        Enter();
        Dodge(6);
        Do("PlayerMovementSlider OnUp");
        Crash();
        // The ride's numbers are read before the results appear, with the distance truncated to
        // whole metres as the result text shows it.
        int distance = (int)Ui.RunTimeDistanceCover(), kills = Counted("KillScore"), coins = Counted("PlayCoins");
        Assert.True(kills > 0 && coins > 0);
        Do("GameOverTimer OnAdTimeOver", "wait 2");
        int total = distance + kills + coins;
        Assert.Equal(distance + " m", Text("ResultDistanceCoverText"));
        Assert.Equal(kills.ToString(), Text("ResultKillScoreText"));
        Assert.Equal(total.ToString(), Text("ResultTotalScoreText"));
        Assert.Equal(total.ToString(), Text("ResultHighScoreText"));
        Assert.True(Find("HighScore").GetComponent<Animator>().enabled);
        Assert.Equal(total, Int("HighScore"));
        // 100 default coins plus the coins picked up in the ride plus the +10 level-complete
        // bonus.
        Assert.Equal(100 + coins + 10, Int("TotalCoins"));
        Assert.Equal("+10", Text("ResultLevelCompleteBonusText"));
        // With 900 already saved, this ride fills the bar: Level goes from 1 to 2 and the bar
        // score resets to 0, while keys read 5 and diamonds 15.
        Assert.Equal((2, 0, 5, 15), (Int("Level"), Int("CurrentLevelScore"), Int("TotalKeys"), Int("TotalDiamonds")));
        Assert.True(Shown("LevelCompleted") && Shown("GameOverHomeBtn") && Shown("GameOverRestartBtn"));

        Do("PlayUi Home");
        Assert.True(Shown("UpgradePopUpPanel"));
        Assert.Equal("5", Text("mainTotalKeys"));
    }

    [Fact]
    public void ABarNotYetFullKeepsTheScoreForTheNextRideAndTheHighScoreStays()
    {
        PlayerPrefs.SetInt("HighScore", 99999);
        Enter(hold: false);
        Crash();
        int score = (int)Ui.RunTimeDistanceCover() + Counted("KillScore") + Counted("PlayCoins");
        Do("GameOverTimer OnAdTimeOver", "wait 2");
        Assert.Equal(99999, Int("HighScore"));
        Assert.Equal("99999", Text("ResultHighScoreText"));
        Assert.False(Find("HighScore").GetComponent<Animator>().enabled);
        // Without the 900 head start, the ride's score alone is kept as the bar score and the
        // level stays 1. Keys read 4 after the one spent on entering.
        Assert.Equal((1, score), (Int("Level"), Int("CurrentLevelScore")));
        Assert.False(Shown("LevelCompleted"));
        Assert.Equal(4, Int("TotalKeys"));
    }

    [Fact]
    public void P10_PauseResumeSettingsHomeAndRestart()
    {
        PlayerPrefs.SetInt("TotalKeys", 2);
        Enter(hold: false);
        Do("PlayUi OnPause");
        Assert.True(Shown("PausePanel") && !Shown("PlayPanel"));
        Assert.Equal(0f, Time.timeScale);
        float distance = Ui.RunTimeDistanceCover();
        Do("wait 1", "PlayUi Sfx -5", "PlayUi PlayerControlSensitivity 7");
        // Paused at time scale 0, a second passes without adding distance.
        Assert.Equal(distance, Ui.RunTimeDistanceCover());
        Ui.audiomixer.GetFloat("Sfx", out var sfx);
        Assert.Equal((-5f, -5f, 7f), (sfx, PlayerPrefs.GetFloat("Sfx"), PlayerPrefs.GetFloat("Sensitivity")));
        Do("PlayUi OnResume", "wait 1");
        // About 50 metres per second of play, as P1 also shows with 150 after 3 s.
        Assert.InRange(Ui.RunTimeDistanceCover(), distance + 50, distance + 52);

        Do("PlayUi Restart");
        // Entering and this Restart each spent one of the two saved keys. The new ride starts its
        // distance at 0, and the steering slider's maximum is the sensitivity 7 saved while
        // paused.
        Assert.Equal(0, Int("TotalKeys"));
        Assert.Equal(0f, Ui.RunTimeDistanceCover());
        Assert.Equal(7f, Find("PlayerMovementSlider").GetComponent<UnityEngine.UI.Slider>().maxValue);
        Do("PlayUi Restart");
        // With no keys left, Restart opens the watch-video offer instead of a ride.
        Assert.True(Shown("watchVideoPanel"));
        Do("PlayUi close", "PlayUi Home");
        Assert.NotNull(Find("MainUi"));
        Assert.False(Script<AudioSource>("GameManager").isPlaying);
    }
}
