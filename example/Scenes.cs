// The host's part of the game: what Unity's scene files and prefabs would hold, built in code.
// The scenes "Main" and "Play" and the templates that the scripts load with Resources.Load (shared/SCENES.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes "Main" and "Play" and the Resources templates out of plain GameObjects;
/// Register hands the builders and templates to Host under their names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// There is one mixer for the whole program: Fill puts it into every empty AudioMixer field,
    /// and Program.Show reads its "Sfx" and "Music" values.
    /// </summary>
    internal static readonly AudioMixer Mixer = new AudioMixer { name = "AudioMixer" };

    public static void Register()
    {
        Host.Scene("Main", BuildMain);
        Host.Scene("Play", BuildPlay);
        RegisterTemplates();
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null, float x = 0, float y = 0)
    {
        // The parent is set before the position, so x and y are world coordinates; the Transform
        // stores them as an offset from the parent.
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector2(x, y);
        if (tag != null) g.tag = tag;
        if (!active) g.SetActive(false);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

    static BoxCollider2D Box(GameObject g, float width, float height)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static GameObject Body(string name, string tag, float vy, float width, float height, Transform parent = null)
    {
        // A moving body is a Rigidbody2D with a fixed vertical velocity vy (missiles use -10, drop
        // pickups -15) plus a box collider of the given size.
        var g = Obj(name, parent, tag: tag);
        Add<Rigidbody2D>(g).velocity = new Vector2(0, vy);
        Box(g, width, height);
        return g;
    }

    static Slider NewSlider(string name, float min, float max, Transform parent = null)
    {
        // Only the range is set here; the value is left as it is.
        var s = Add<Slider>(Obj(name, parent));
        s.minValue = min;
        s.maxValue = max;
        return s;
    }

    /// <summary>
    /// Names count from 1, so Many("Car", 3, ...) makes Car1, Car2 and Car3 in that order.
    /// </summary>
    static GameObject[] Many(string name, int count, Func<string, GameObject> make) =>
        Enumerable.Range(1, count).Select(i => make(name + i)).ToArray();

    /// <summary>Gives every empty field that the Inspector would fill a blank placeholder named after it:
    /// GameObjects start hidden unless named in shown; texts, images, sliders, buttons and the like start shown.</summary>
    static void Fill(MonoBehaviour script, params string[] shown)
    {
        // DeclaredOnly means only fields declared on the script's own class are filled, not
        // inherited ones.
        foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // && binds before ||, so a field is skipped when it is non-public without
            // [SerializeField], or when it already holds a value. Anything assigned before Fill is
            // therefore kept, and value-type fields, boxed and never null, are never touched.
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.GetValue(script) != null) continue;
            var t = f.FieldType;
            object value = null;
            // A GameObject field starts active only if its name is passed in shown, as "MainPanel"
            // is in BuildMain.
            if (t == typeof(GameObject)) value = Obj(f.Name, active: shown.Contains(f.Name));
            else if (t == typeof(Transform)) value = Obj(f.Name).transform;
            else if (t == typeof(AudioMixer)) value = Mixer;
            else if (t == typeof(Sprite) || t == typeof(AudioClip)) { value = Activator.CreateInstance(t); ((UnityEngine.Object)value).name = f.Name; }
            else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))
                value = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(Obj(f.Name), null);
            if (value != null) f.SetValue(script, value);
        }
    }

    // ---------------------------------------------------------------- "Main"

    static void BuildMain()
    {
        var manager = Obj("GameManager");
        Add<AudioSource>(manager);
        Fill(Add<GameManager>(manager));
        // AdsManager is added without Fill, so its fields keep their own initial values.
        Add<AdsManager>(Obj("AdsManager"));

        var ui = Add<MainUi>(Obj("MainUi"));
        // Nine lucky-draw cells, each with an Image; their award marks start hidden and their
        // highlight Images start disabled.
        ui.LuckyDrawItems = Many("LuckyDrawItem", 9, n => Add<Image>(Obj(n)).gameObject);
        ui.LuckyDrawIsAwarded = Many("LuckyDrawIsAwarded", 9, n => Obj(n, active: false));
        ui.LuckyDrawHighLightedImages = Many("LuckyDrawHighLighted", 9, n => Add<Image>(Obj(n)).gameObject).Select(g => { var i = g.GetComponent<Image>(); i.enabled = false; return i; }).ToArray();
        // Eight levels each of weapon, pistol, machine-gun and car objects, plus ten drones, all
        // hidden.
        ui.MainWeaponUpgrade = Many("MainWeaponUpgrade", 8, n => Obj(n, active: false));
        ui.SidePistolsObj = Many("SidePistols", 8, n => Obj(n, active: false));
        ui.TopMachineGunObj = Many("TopMachineGun", 8, n => Obj(n, active: false));
        ui.Cars = Many("Car", 8, n => Obj(n, active: false));
        ui.DroneUpgrades = Many("Drone", 10, n => Obj(n, active: false));
        // Each paint button gets a disabled Image child named Tick. The field is looked up by the
        // paint's name, so each name must match a public MainUi field; otherwise GetField gives
        // null and SetValue throws.
        foreach (var paint in new[] { "Paint1", "Paint2", "Paint3", "Paint4" })
        {
            var p = Obj(paint);
            Add<Button>(p);
            Add<Image>(Obj("Tick", p.transform)).enabled = false;
            typeof(MainUi).GetField(paint).SetValue(ui, p);
        }
        // These four names follow the same name-to-field rule as the paint buttons.
        foreach (var name in new[] { "CarCoinTextObj", "CarSelectTextObj", "DroneUpgradeBtnCoinTextObj", "DroneUpgradeBtnSelectTextObj" })
            typeof(MainUi).GetField(name).SetValue(ui, Add<Text>(Obj(name)).gameObject);
        // Both volume sliders run from -80 to 0, and sensitivity runs from 1 to 10.
        ui.SFXSlider = NewSlider("SFXSlider", -80, 0);
        ui.MusicSlider = NewSlider("MusicSlider", -80, 0);
        ui.PlayerControlSensitivitySlider = NewSlider("PlayerControlSensitivitySlider", 1, 10);
        // Fill comes after every hand-made field so that none of them is replaced; the names
        // listed are the placeholder objects that start active.
        Fill(ui, "MainPanel", "upgradeMainWeapon", "LuckyDrawByCoinsBtn", "LuckyDrawByAdBtn", "Upgrades", "DownCarButton", "DownDroneBtn",
            "PaintText2", "PaintText3", "PaintText4", "CarCoinImage", "DroneUpgradeBtnCoinImagObje");

        var daily = Add<DailyRewardHandler>(Obj("DailyReward"));
        // These are read after Fill(ui), so the daily reward script shares whatever Fill put into
        // MainUi's panel and coin fields instead of getting placeholders of its own.
        daily.MainPanel = ui.MainPanel;
        daily.MainTotalCoins = ui.MainTotalCoins;
        daily.LuckyDrawTotalCoins = ui.LuckyDrawTotalCoins;
        daily.UpgradeTotalCoins = ui.UpgradeTotalCoins;
        Fill(daily);

        var ads = Add<HandleAds>(Obj("HandleAds"));
        // HandleAds gets a one-item list holding a hidden object, and it takes MainUi's
        // instruction panel and text in the same way.
        ads.AdsToShowList = new List<GameObject> { Obj("PoliceRoadRiot", active: false) };
        ads.InstructionsPanel = ui.InstructionsPanel;
        ads.InstructionsDesText = ui.InstructionsDesText;
        Fill(ads);
    }

    // ---------------------------------------------------------------- "Play"

    static void BuildPlay()
    {
        var ui = Add<PlayUi>(Obj("PlayUi"));
        // Eight hidden cars are built, and PlayerObj is set to Car1.
        ui.Cars = Many("Car", 8, n => Car(n));
        ui.PlayerObj = ui.Cars[0];
        // Ten hidden drones, tagged Drone, at (1.5, -4).
        ui.Drones = Many("Drone", 10, n => Obj(n, active: false, tag: "Drone", x: 1.5f, y: -4f));
        // The game-over panel and all its children start inactive; a child counts as active in the
        // hierarchy only once GameOverPanel is active too.
        var panel = Obj("GameOverPanel", active: false);
        ui.GameOverPanel = panel;
        ui.GameOverAdpanel = Obj("GameOverAdpanel", panel.transform, false);
        ui.GameOverPanelInner = Obj("GameOverPanelInner", panel.transform, false);
        // GameOverTimer is itself active, so its AdTimer becomes active in the hierarchy as soon
        // as both GameOverAdpanel and GameOverPanel are switched on.
        ui.GameOverTimer = Add<AdTimer>(Obj("GameOverTimer", ui.GameOverAdpanel.transform)).gameObject;
        ui.GameOverAdBtn = Obj("GameOverAdBtn", ui.GameOverAdpanel.transform, false);
        ui.GameOverCoinBtn = Obj("GameOverCoinBtn", ui.GameOverAdpanel.transform, false);
        var highScore = Obj("HighScore", ui.GameOverPanelInner.transform);
        Add<Animator>(highScore).enabled = false;
        ui.ResultHighScoreText = Add<Text>(Obj("ResultHighScoreText", highScore.transform));
        ui.CoinsUpAnimator = Add<Animator>(Obj("CoinsUpAnimator"));
        // Health runs from 0 to 100 and level progress from 0 to 1.
        ui.HealthSlider = NewSlider("HealthSlider", 0, 100);
        ui.LevelSlider = NewSlider("LevelSlider", 0, 1);
        ui.SFXSlider = NewSlider("SFXSlider", -80, 0);
        ui.MusicSlider = NewSlider("MusicSlider", -80, 0);
        ui.PlayerControlSensitivitySlider = NewSlider("PlayerControlSensitivitySlider", 1, 10);

        // PlayerSliderMovement shares its object with a Slider and an AudioSource, both added
        // before it.
        var slider = Obj("PlayerMovementSlider");
        Add<Slider>(slider);
        Add<AudioSource>(slider);
        Fill(Add<PlayerSliderMovement>(slider));
        ui.PlayerMovementSliderObj = slider;
        ui.missileshooting = Add<MissileShooting>(Obj("MissileShooting"));
        Fill(ui, "PlayPanel", "PlayCoinImageObj");

        var pool = Add<BulletPooling>(Obj("BulletPooling"));
        pool.BulletsAmount = 40;
        pool.isPoolGrow = true;
        pool.maxGrowAmount = 100;
        pool.MachineGunBulletsAmount = pool.DroneBulletsAmount = 10;
        pool.isPoolGrowMachineGun = pool.isPoolGrowDrone = true;
        pool.MachineGunmaxGrowAmount = pool.DronemaxGrowAmount = 20;
        Fill(pool);

        var tiles = Add<TilesPooling>(Obj("TilesPooling"));
        // Three tiles are stacked upward 19.15 apart, at y 0, 19.15 and 38.3, tagged Tile and with
        // zero velocity.
        tiles.TilesToPool = Enumerable.Range(0, 3).Select(i =>
        {
            var tile = Body("Tile" + (i + 1), "Tile", 0, 1, 1);
            tile.transform.position = new Vector2(0, i * 19.15f);
            Add<SpriteRenderer>(tile);
            Add<TileMovement>(tile);
            return tile;
        }).ToArray();
        Fill(tiles);

        // Horizontal trigger bars, 20 wide, sit at fixed heights: RemoveTile at -19.6,
        // RemoveMissile at -13 and RemoveBullet at 12. RemoveVehicle at -9 has no script, because
        // EnemyVehicle reacts to its tag itself.
        var removeTile = Obj("RemoveTile", y: -19.6f);
        Box(removeTile, 20, 1);
        Add<RemoveTile>(removeTile).tilespooling = tiles;
        Box(Obj("RemoveMissile", y: -13f), 20, 1).gameObject.AddComponent<RemoveMissile>();
        Box(Obj("RemoveBullet", y: 12f), 20, 1).gameObject.AddComponent<RemoveBullet>();
        Box(Obj("RemoveVehicle", tag: "RemoveVehicle", y: -9f), 20, 1);
        Box(Obj("CoinUpPos", tag: "CoinUpPos", x: -4f, y: 8.5f), 1, 1);

        var traffic = Add<EnemyVehiclePooling>(Obj("EnemyVehiclePooling"));
        // Four vehicle templates for levels 1 to 4: speed -5, -5.5, -6 and -6.5; health 6, 9, 12
        // and 15; damage 3 to 6; kill score 10 to 40. Each is made inactive before EnemyVehicle is
        // added, so AddComponent does not wake the script.
        traffic.LaneData = Enumerable.Range(1, 4).Select(level =>
        {
            var vehicle = Body("Vehicle" + level, "Untagged", 0, 1.6f, 3f);
            vehicle.SetActive(false);
            var script = Add<EnemyVehicle>(vehicle);
            script.Speed = -4.5f - level * 0.5f;
            script.Health = 3 + level * 3;
            script.Damage = 2 + level;
            script.KillScore = 10 * level;
            return vehicle;
        }).ToArray();
        traffic.BigEnemyTank1 = Tank("BigEnemyTank1");
        traffic.BigEnemyTank2 = Tank("BigEnemyTank2");
        traffic.BigEnemyVan = Tank("BigEnemyVan");
        traffic.BigEnemyHeli = Heli();
    }

    static GameObject Car(string name)
    {
        // Player cars are tagged Player, placed at (0, -5) and hidden. Their weapon, armor and
        // NoCollision children start off, and CarImage is set before Fill so that it is kept.
        var car = Body(name, "Player", 0, 1f, 2f);
        car.transform.position = new Vector2(0, -5);
        car.SetActive(false);
        Add<AudioSource>(car);
        var player = Add<PlayerManager>(car);
        player.Pistols = Obj("Pistols", car.transform, false);
        player.MachineGun = Obj("MachineGun", car.transform, false);
        player.Armor = Obj("Armor", car.transform, false);
        player.NoCollision = Obj("NoCollision", car.transform, false);
        player.CarImage = Add<SpriteRenderer>(Obj("CarImage", car.transform));
        Add<Animator>(Obj("CarAnimator", car.transform));
        Fill(player);
        return car;
    }

    static GameObject Tank(string name)
    {
        // Both tanks and the van use this build: hidden at y 6 with a 3-by-3 box. The health
        // slider is only a child, and no field is set to it here.
        var tank = Obj(name, active: false, y: 6f);
        Box(tank, 3f, 3f);
        NewSlider(name + "Health", 0, 1, tank.transform);
        // Child positions are world values: the turret sits at y 6, while the bullet spawn point
        // and the hidden bullet (tagged BigBullet, with no Rigidbody2D) sit at 4.5.
        var turret = Obj("Turret", tank.transform, y: 6f);
        Add<LookAtPlayer>(turret);
        var enemy = Add<BigEnemy>(tank);
        enemy.rotation = turret.transform;
        enemy.TankBulletInsPoint = Obj("TankBulletInsPoint", turret.transform, y: 4.5f).transform;
        enemy.TankBullet = Obj("TankBullet", tank.transform, false, "BigBullet", y: 4.5f);
        Box(enemy.TankBullet, 0.4f, 0.6f);
        Add<BigEnemyBullet>(enemy.TankBullet);
        return tank;
    }

    static GameObject Heli()
    {
        // The helicopter is built like a tank, plus two hidden missile bodies falling at -10 and
        // launch points at x -2.14 and 2.14, y 5. These x values are the lane 2 and lane 4
        // positions in EnemyVehicle.Lane.
        var heli = Obj("BigEnemyHeli", active: false, y: 6f);
        Box(heli, 3f, 3f);
        NewSlider("BigEnemyHeliHealth", 0, 1, heli.transform);
        var enemy = Add<HeliEnemy>(heli);
        enemy.HeliMessileLeft = Body("HeliMessileLeft", "BigBullet", -10f, 0.4f, 1f, heli.transform);
        enemy.HeliMessileRight = Body("HeliMessileRight", "BigBullet", -10f, 0.4f, 1f, heli.transform);
        enemy.HeliMessileLeft.SetActive(false);
        enemy.HeliMessileRight.SetActive(false);
        enemy.HeliMessileInsPointLeft = Obj("HeliMessileInsPointLeft", heli.transform, x: -2.14f, y: 5f).transform;
        enemy.HeliMessileInsPointRight = Obj("HeliMessileInsPointRight", heli.transform, x: 2.14f, y: 5f).transform;
        return heli;
    }

    // ---------------------------------------------------------------- templates

    static void RegisterTemplates()
    {
        // Each tuple names a template and its tag. foreach gives every iteration its own
        // variables, so each lambda builds the object it was registered under.
        foreach (var (name, tag) in new[] { ("RegularBullet", "RBullet"), ("MachineGunBullet", "MBullet"), ("DroneBullet", "DBullet") })
            Host.Template(name, () =>
            {
                var bullet = Obj(name, tag: tag);
                Box(bullet, 0.2f, 0.5f);
                Add<SpriteRenderer>(bullet);
                Add<MoveBullet>(bullet);
                return bullet;
            });
        Host.Template("Missile", () => Body("Missile", "Missile", -10f, 0.5f, 1f));
        Host.Template("MissileWarning", () => Obj("MissileWarning"));
        // Fading adds AutoDestroy with the given seconds: 1 for the missile line, 2 for explosions
        // and 3 for drop pickups.
        Host.Template("MissileLine", () => Fading(Obj("MissileLine"), 1f));
        foreach (var name in new[] { "Explosion2", "ExplosionTank", "ExplosionSfx" })
            Host.Template(name, () => Fading(Obj(name), 2f));
        foreach (var name in new[] { "AsphaltHurdle", "OffroadHurdle", "SnowHurdle" })
            Host.Template(name, () =>
            {
                var hurdle = Body(name, "Hurdle", 0, 1.6f, 1f);
                Add<Hurdles>(hurdle);
                return hurdle;
            });
        // These are the drop pickups that EnemyVehicle.LeavePickup loads by name; they fall at -15
        // and carry a ParticleSystem. CoinP is tagged CoinsP, not CoinP.
        foreach (var (name, tag) in new[] { ("CoinP", "CoinsP"), ("DoubleBulletP", "DoubleBulletP"), ("MagnetP", "MagnetP"), ("TwoX", "TwoX"),
            ("HealthP", "HealthP"), ("BoostP", "BoostP"), ("DiamondP", "DiamondP") })
            Host.Template(name, () =>
            {
                var pickup = Body(name, tag, -15f, 0.6f, 0.6f);
                Add<ParticleSystem>(pickup);
                return Fading(pickup, 3f);
            });
        // CoinsPA shares the CoinsP tag with CoinP but has no Rigidbody2D; CoinMoveTowards moves
        // it at speed 25.
        Host.Template("CoinsPA", () =>
        {
            var coin = Obj("CoinsPA", tag: "CoinsP");
            Box(coin, 0.5f, 0.5f);
            Add<CoinMoveTowards>(coin).speed = 25f;
            return coin;
        });
        // Attracted variants, each tagged like its plain pickup and built with no body.
        foreach (var (name, tag) in new[] { ("DiamondPA", "DiamondP"), ("DoubleBulletPA", "DoubleBulletP"), ("TwoXA", "TwoX"), ("MagnetA", "MagnetP"), ("BoostA", "BoostP") })
            Host.Template(name, () =>
            {
                var pickup = Obj(name, tag: tag);
                Box(pickup, 0.5f, 0.5f);
                Add<Attract>(pickup);
                return pickup;
            });
        // Magnet is a 10-by-10 box, and Boost is a 2-by-3 box.
        Host.Template("Magnet", () =>
        {
            var magnet = Obj("Magnet");
            Box(magnet, 10f, 10f);
            Add<Magnet>(magnet);
            return magnet;
        });
        Host.Template("Boost", () =>
        {
            var boost = Obj("Boost");
            Box(boost, 2f, 3f);
            Add<Boost>(boost);
            return boost;
        });
    }

    static GameObject Fading(GameObject g, float seconds)
    {
        // AutoDestroy is added to the returned object, so every copy made from the template
        // carries it.
        Add<AutoDestroy>(g).DestroyTime = seconds;
        return g;
    }
}
