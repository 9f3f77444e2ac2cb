/*
 * Checks that the first GameManager writes starting coins, keys, diamonds, level and upgrade
 * prices to PlayerPrefs, and that a second one is refused without reseeding, so a value changed in
 * between survives.
 */
using UnityEngine;
using Xunit;

public class SaveTests : Game
{
    [Fact]
    public void GameManagerSeedsAFreshSaveOnceAndStaysTheOnlyOne()
    {
        var first = new GameObject("GameManager").AddComponent<GameManager>();
        Assert.Equal(100, Int("TotalCoins"));
        Assert.Equal(5, Int("TotalKeys"));
        Assert.Equal(5, Int("TotalDiamonds"));
        Assert.Equal(1, Int("Level"));
        Assert.Equal(150, Int("MainWeapon2UpgradeAmount"));
        Assert.Equal(1350, Int("Armor10UpgradeAmount"));
        Assert.Equal(1800, Int("BoostPickup10UpgradeAmount"));
        Assert.Equal(5000, Int("DoubleCoinsPickup2UpgradeAmount"));
        Assert.Equal(3000, Int("Drone3UpgradeAmount"));
        Assert.Equal(800, Int("Car8UpgradedAmount"));

        PlayerPrefs.SetInt("TotalCoins", 40);
        var second = new GameObject("GameManager").AddComponent<GameManager>();
        // Unity's overloaded == treats a destroyed component as null, so this catches the removed
        // duplicate.
        Assert.True(second == null);
        Assert.True(first != null);
        Assert.Equal(40, Int("TotalCoins"));
    }
}
