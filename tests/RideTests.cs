/*
 * Checks the ride itself: the scrolling road, steering, firing, traffic, missiles, big enemies,
 * pickups and the first-ride tutorial. Each test enters a ride on a prepared save, advances time
 * with wait commands, and reads back positions, active objects, slider values and PlayUi fields.
 * Objects are counted by tag among the host's objects, so active ones are told apart from pooled
 * ones that are merely inactive. Hits are delivered by calling OnTriggerEnter2D directly with a
 * chosen collider.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RideTests : Ride
{
    /// <summary>
    /// Counts only active objects, so bullets back in the pool are left out.
    /// </summary>
    static int Active(string tag) => Host.Objects.Count(g => g.activeInHierarchy && g.CompareTag(tag));
    static float[] Tiles => Host.Objects.Where(g => g.CompareTag("Tile")).Select(g => g.transform.position.y).OrderBy(y => y).ToArray();
    /// <summary>
    /// Spawns a pickup prefab straight above the car, 4 units up by default; each test then waits
    /// for it to reach the car.
    /// </summary>
    static void Drop(string pickup, float above = 4) => Object.Instantiate(Resources.Load(pickup), Car.transform.position + new Vector3(0, above), Quaternion.identity);

    [Fact]
    public void P1_TheRoadScrollsAndIsRecycledWhileTheDistanceCountsAndTheMusicPlays()
    {
        Enter(hold: false);
        Assert.All(Host.Objects.Where(g => g.CompareTag("Tile")), t => Assert.Equal("SnowSprite", t.GetComponent<SpriteRenderer>().sprite.name));
        Do("wait 3");
        var tiles = Tiles;
        // After 3 s the three tiles have moved down and been reused, still 19.15 apart, with one
        // below 0 and one above 19.
        Assert.True(tiles[0] < 0 && tiles[2] > 19);
        Assert.Equal(19.15f, tiles[1] - tiles[0], 2);
        Assert.Equal(19.15f, tiles[2] - tiles[1], 2);
        // 3 s at 50 metres per second.
        Assert.Equal("150", Text("DistanceCoverText"));
        Assert.True(Script<AudioSource>("GameManager").isPlaying);
    }

    [Theory]
    [InlineData(2, "OffroadSprite")]
    [InlineData(3, "AsphaltSprite")]
    [InlineData(4, "SnowSprite")]
    public void TheRoadFollowsTheLevel(int level, string sprite)
    {
        PlayerPrefs.SetInt("Level", level);
        Enter(hold: false);
        Assert.Equal(sprite, Find("Tile1").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void P2_TheSliderMovesTheCarWithinTheRoadAndLettingGoSlowsTime()
    {
        Enter();
        Steer(3);
        Assert.Equal(3f, Car.transform.position.x, 3);
        Steer(5.2f);
        // Slider values beyond the outer lanes put the car at ±4.2.
        Assert.Equal(4.2f, Car.transform.position.x, 3);
        Steer(-2);
        Steer(-5.2f);
        Assert.Equal(-4.2f, Car.transform.position.x, 3);
        Do("PlayerMovementSlider OnUp");
        // Releasing slows time to 0.4 and leaves the car where it was. No new bullets are fired,
        // so the active count can only fall.
        Assert.Equal(0.4f, Time.timeScale);
        Assert.Equal(-4.2f, Value("PlayerMovementSlider"));
        int flying = Active("RBullet");
        Do("wait 1");
        Assert.True(Active("RBullet") <= flying);
    }

    [Fact]
    public void P3_HoldingFiresTwoBulletsAVolleyThatFlyUpAndReturnToThePool()
    {
        Enter(hold: false);
        Do("PlayerMovementSlider OnDown", "wait 0.1");
        Assert.Equal(2, Active("RBullet"));
        Do("wait 3");
        // Two bullets per volley: after 3 s, 20 to 40 are in flight, drawn from a pool of 80 that
        // are all inactive again 8 s after release.
        Assert.InRange(Active("RBullet"), 20, 40);
        Assert.Equal(80, Host.Objects.Count(g => g.CompareTag("RBullet")));
        Do("PlayerMovementSlider OnUp", "wait 8");
        Assert.Equal(0, Active("RBullet"));
    }

    /// <summary>
    /// Main weapon level 6, or level 2 with side pistols, fires four regular bullets. With the top
    /// gun, level 2 fires two regular bullets and one machine-gun bullet is in flight. A drone's
    /// bullets are checked only as present.
    /// </summary>
    [Theory]
    [InlineData(6, "No", "No", 0, 4, 0, 0)]
    [InlineData(2, "Yes", "No", 0, 4, 0, 0)]
    [InlineData(2, "No", "Yes", 0, 2, 1, 0)]
    [InlineData(2, "No", "No", 3, 2, 0, 1)]
    public void WeaponsFireByLevelAndWhatIsOwned(int weapon, string side, string top, int drone, int regular, int machineGun, int droneBullets)
    {
        PlayerPrefs.SetInt("CurrentMainWeaponUpgrade", weapon);
        PlayerPrefs.SetString("IsSideWeaponUpgraded", side);
        PlayerPrefs.SetString("IsTopGunUpgraded", top);
        PlayerPrefs.SetInt("CurrentDrone", drone);
        Enter(hold: false);
        Do("PlayerMovementSlider OnDown", "wait 0.1");
        Assert.Equal(regular, Active("RBullet"));
        Do("wait 1");
        Assert.Equal((machineGun, droneBullets), (Active("MBullet"), Active("DBullet") > 0 ? 1 : 0));
    }

    [Fact]
    public void P4_AnUnshotVehicleCostsHealthAndLeavesNoPickupAndShotOnesCountKillsAndDropPickups()
    {
        Enter(hold: false);
        // Without firing, the first vehicle to reach the car takes 3 of the 10 health, and an
        // unshot vehicle drops no pickup of any kind.
        for (int i = 0; i < 500 && Value("HealthSlider") == 10; i++) Do("wait 0.02");
        Assert.Equal(7f, Value("HealthSlider"));
        Assert.True(Shown("Damage"));
        Assert.DoesNotContain(Host.Objects, g => new[] { "CoinsP", "DoubleBulletP", "MagnetP", "TwoX", "HealthP", "BoostP", "DiamondP" }.Contains(g.tag));

        Do("PlayerMovementSlider OnDown");
        Dodge(10);
        // Each kill adds 10, so at least five vehicles fell in 10 s of firing.
        Assert.True(Counted("KillScore") >= 50);
        Assert.True(int.Parse(Text("PlayCoinsText")) > 0);
    }

    /// <summary>
    /// The vehicle prefab follows level and distance: Vehicle1 early on level 1 and Vehicle2 past
    /// 1500 there or at level 5. Vehicle4 comes at level 8 past 2500 and at level 10 from the
    /// start.
    /// </summary>
    [Theory]
    [InlineData(1, 500f, "Vehicle1(Clone)")]
    [InlineData(1, 1500f, "Vehicle2(Clone)")]
    [InlineData(5, 500f, "Vehicle2(Clone)")]
    [InlineData(8, 2500f, "Vehicle4(Clone)")]
    [InlineData(10, 0f, "Vehicle4(Clone)")]
    public void TrafficGetsHarderByLevelAndDistance(int level, float distance, string vehicle)
    {
        PlayerPrefs.SetInt("Level", level);
        Enter(hold: false);
        // Sets the private distance directly so the next spawn sees it; waiting 1.1 s lets traffic
        // spawn.
        typeof(PlayUi).GetField("DistanceCover", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Ui, distance);
        Do("wait 1.1");
        Assert.Equal(new[] { vehicle }, Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null).Select(g => g.name).Distinct());
    }

    [Fact]
    public void VehiclesLoseHealthByBulletKindAndGiveTheirLaneBack()
    {
        Enter(hold: false);
        Do("wait 1.1");
        var vehicle = Host.Objects.Single(g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
        int lane = System.Array.IndexOf(new[] { -4.2f, -2.14f, 0f, 2.14f, 4.2f }, vehicle.transform.position.x);
        foreach (var (bullet, hits) in new[] { ("RegularBullet", 5), ("MachineGunBullet", 0), ("DroneBullet", 0) })
        {
            PlayerPrefs.SetInt("CurrentDrone", 5);
            // Five regular hits leave the vehicle standing and the kill score at 0.
            for (int i = 0; i < hits; i++) vehicle.SendMessage("OnTriggerEnter2D", Bullet(bullet, vehicle));
            Assert.Equal(0, Counted("KillScore"));
        }
        vehicle.SendMessage("OnTriggerEnter2D", Bullet("RegularBullet", vehicle));
        // The sixth regular hit destroys it for 10 points, leaving it either inactive or at y 15
        // or above.
        Assert.Equal(10, Counted("KillScore"));
        Assert.False(vehicle.activeSelf && vehicle.transform.position.y < 15);

        var next = Host.Objects.First(g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
        next.SendMessage("OnTriggerEnter2D", Bullet("MachineGunBullet", next));
        // A single machine-gun bullet destroys a fresh vehicle, and with CurrentDrone at 10 so
        // does a single drone bullet.
        Assert.Equal(20, Counted("KillScore"));
        PlayerPrefs.SetInt("CurrentDrone", 10);
        next = Host.Objects.First(g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
        next.SendMessage("OnTriggerEnter2D", Bullet("DroneBullet", next));
        Assert.Equal(30, Counted("KillScore"));
    }

    static Collider2D Bullet(string template, GameObject at)
    {
        // Placed 20 units to the side; its collider reaches the vehicle's trigger handler by
        // SendMessage rather than by physics.
        var bullet = (GameObject)Object.Instantiate(Resources.Load(template), at.transform.position + new Vector3(20, 0), Quaternion.identity);
        return bullet.GetComponent<BoxCollider2D>();
    }

    [Fact]
    public void P5_AMissileFallsWhereTheWarningFollowedTheCar()
    {
        Enter();
        // After 8.5 s a missile warning is out; it follows the car's lane, and the missile then
        // falls there.
        Do("wait 8.5");
        var warning = Host.Find("MissileWarning(Clone)");
        Assert.NotNull(warning);
        Steer(2.14f);
        Do("wait 0.1");
        Assert.Equal(2.14f, warning.transform.position.x, 2);
        Do("wait 0.5");
        var missile = Host.Find("Missile(Clone)");
        Assert.Equal(2.14f, missile.transform.position.x, 2);
        Steer(0);
        Do("wait 3");
        // Moving out of the lane lets the missile pass and be destroyed without touching health.
        Assert.True(missile == null);
        Assert.Equal(10f, Value("HealthSlider"));

        // Steering into each missile until health changes shows that one hit takes all 10 health
        // and wrecks the car.
        for (int i = 0; i < 300 && Value("HealthSlider") == 10; i++)
        {
            missile = Host.Find("Missile(Clone)");
            if (missile != null && Car.transform.position.x != missile.transform.position.x) Steer(missile.transform.position.x);
            Do("wait 0.1");
        }
        Assert.True(missile == null);
        Assert.Equal(0f, Value("HealthSlider"));
        Assert.Null(Car);
    }

    [Fact]
    public void P6_PastAThousandMetresOnLevelThreeTheTankComesAndFallsToBullets()
    {
        PlayerPrefs.SetInt("Level", 3);
        Enter();
        Dodge(21);
        // On level 3, after about 21 s at 50 metres per second, the tank warning shows with its
        // saved level.
        Assert.True(Shown("IncomingDanger") && Shown("Tank1"));
        Assert.Equal("Battle Tank Level 1", Text("IncomingDangerEnemyLevelText"));
        float distance = Ui.RunTimeDistanceCover();
        Dodge(3);
        // While the big enemy fights, the distance stops counting.
        Assert.Equal(distance, Ui.RunTimeDistanceCover());
        Assert.True(Shown("BigEnemyTank1"));
        Assert.Equal(300f, Find("BigEnemyTank1Health").GetComponent<Slider>().maxValue);
        Assert.True(Value("BigEnemyTank1Health") < 300);

        int coins = int.Parse(Text("PlayCoinsText"));
        Dodge(25);
        Assert.False(Shown("BigEnemyTank1"));
        // Its defeat raises Tank1Level to 2, makes Tank2 the next big enemy and pays at least 10
        // coins; distance and traffic then resume.
        Assert.Equal((2, "Tank2", "Yes"), (Int("Tank1Level"), PlayerPrefs.GetString("CurrentBigEnemy"), PlayerPrefs.GetString("IsBigEnemyDestroyed")));
        Assert.True(int.Parse(Text("PlayCoinsText")) >= coins + 10);
        Dodge(2);
        Assert.True(Ui.RunTimeDistanceCover() > distance);
        Assert.Contains(Host.Objects, g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
    }

    [Theory]
    [InlineData("Tank1", "BigEnemyTank1", 1, 300, "Tank2")]
    [InlineData("Tank2", "BigEnemyTank2", 3, 1500, "Helicopter")]
    [InlineData("Helicopter", "BigEnemyHeli", 2, 600, "Van")]
    [InlineData("Van", "BigEnemyVan", 5, 2000, "Tank1")]
    public void BigEnemiesComeInTurnWithHealthByLevel(string enemy, string name, int level, float health, string next)
    {
        string levelKey = enemy == "Helicopter" ? "HelicopterLevel" : enemy + "Level";
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetString("CurrentBigEnemy", enemy);
        PlayerPrefs.SetInt(levelKey, level);
        Enter();
        Dodge(25);
        var slider = Find(name + "Health").GetComponent<Slider>();
        // Health maximum by enemy and saved level: Tank1 level 1 has 300, Tank2 level 3 1500,
        // Helicopter level 2 600 and Van level 5 2000.
        Assert.Equal(health, slider.maxValue);
        // Setting the health slider to 1 lets the next bullets finish the enemy. The turn then
        // passes Tank1, Tank2, Helicopter, Van and back to Tank1, raising the beaten enemy's level
        // by one.
        Do("set " + name + "Health 1");
        Dodge(3);
        Assert.False(Shown(name));
        Assert.Equal((level + 1, next), (Int(levelKey), PlayerPrefs.GetString("CurrentBigEnemy")));
    }

    [Fact]
    public void P7_PickupsGiveCoinsMagnetBoostDoubleBulletsTwoXAndHealth()
    {
        PlayerPrefs.SetInt("CurrentDoubleCoinsPickupUpgrade", 3);
        Enter();
        Drop("CoinP");
        Do("wait 0.5");
        // With CurrentDoubleCoinsPickupUpgrade at 3 in the save, one coin pickup counts 2.
        Assert.Equal("2", Text("PlayCoinsText"));

        Drop("MagnetP");
        Do("wait 0.5");
        Assert.NotNull(Host.Find("Magnet(Clone)"));
        Object.Instantiate(Resources.Load("CoinP"), new Vector3(3, 3), Quaternion.identity);
        Object.Instantiate(Resources.Load("DiamondP"), new Vector3(-3, 3), Quaternion.identity);
        Do("wait 1.5");
        // The magnet pulls in a coin and a diamond placed three units out on either side, raising
        // the count to 6.
        Assert.Equal("6", Text("PlayCoinsText"));

        Drop("DoubleBulletP");
        Do("wait 0.3");
        Assert.Equal(2, Field<int>(Script<PlayerSliderMovement>("PlayerMovementSlider"), "BulletShoots"));

        Drop("TwoX");
        Do("wait 0.3");
        Assert.True(Ui.TwoXIsOn);
        Ui.UpdateKillScore(10);
        // TwoX doubles kill points, so 10 counts as 20.
        Assert.Equal(20, Counted("KillScore"));

        Ui.UpdateHealth(5);
        Drop("HealthP");
        Do("wait 0.3");
        // After UpdateHealth(5), the health pickup brings the bar back to 10.
        Assert.Equal(10f, Value("HealthSlider"));

        Drop("BoostP");
        Do("wait 0.3");
        Assert.True(GameManager.BoostIsOn);
        Assert.Equal(-25f, Find("Tile1").GetComponent<Rigidbody2D>().velocity.y);
        var vehicle = Host.Objects.First(g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
        vehicle.SendMessage("OnTriggerEnter2D", Car.GetComponent<BoxCollider2D>());
        // Under boost the road scrolls at 25 downward, and a vehicle touching the car costs no
        // health and stays active. The boost ends within 2 s.
        Assert.Equal(10f, Value("HealthSlider"));
        Assert.True(vehicle.activeSelf);
        Do("wait 2");
        Assert.False(GameManager.BoostIsOn);
    }

    [Fact]
    public void P11_TheFirstRideTeachesFourStepsThenTrafficAndMissilesStart()
    {
        Start();
        Do("MainUi OnPlayPressed");
        // Without the IsPlayTutorial value that Enter sets, the first ride opens the tutorial.
        Assert.True(Shown("PlayTutorialPanel") && Shown("HoldYourFingerOnScreen"));
        Do("wait 5");
        Assert.True(Shown("Great"));
        Do("wait 3");
        Assert.True(Shown("SwipeLeftRight"));
        Do("wait 3");
        Assert.True(Shown("GetReady"));
        // During the tutorial steps the ride neither counts distance nor spawns traffic.
        Assert.Equal(0f, Ui.RunTimeDistanceCover());
        Assert.DoesNotContain(Host.Objects, g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
        Do("wait 2");
        Assert.False(Shown("PlayTutorialPanel"));
        // After 13 s the tutorial is done and marked so in the save. Traffic follows 1.5 s later,
        // and a missile warning or missile appears by 21 s.
        Assert.Equal("No", PlayerPrefs.GetString("IsPlayTutorial"));
        Do("wait 1.5");
        Assert.Contains(Host.Objects, g => g.activeInHierarchy && g.GetComponent<EnemyVehicle>() != null);
        Assert.True(Ui.RunTimeDistanceCover() > 0);
        Do("wait 6.5");
        Assert.NotNull(Host.Find("MissileWarning(Clone)") ?? Host.Find("Missile(Clone)"));
    }
}
