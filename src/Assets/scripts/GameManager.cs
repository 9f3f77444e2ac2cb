/*
 * Keeps one persistent GameManager across scene loads, seeds saved settings and upgrade price
 * tables in PlayerPrefs on first run, and plays background music for the current road. Other
 * scripts read and write the public static fields directly, using them as shared flags between
 * scenes; these live only in memory and are never saved. Awake should run before other code reads
 * these keys, otherwise the PlayerPrefs getters return their fallback values (0 for GetInt)
 * instead of these defaults. Each default is written only when its key is absent, so a returning
 * player's saved values are never overwritten. PlayBgMusic picks its clip from CurrentRoad, which
 * callers set beforehand.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set by Awake for the first copy; any later copy finds it non-null and destroys itself.
	/// </summary>
	private static GameManager instance ;
	public static GameManager Instance{
		get{
			if (instance == null) {
				// Lazy creation for callers that run before any scene copy exists. AddComponent
				// runs Awake at once while instance is still null, so Awake takes its else branch,
				// assigns instance and applies DontDestroyOnLoad; this line then stores the same
				// reference again. The created object has no AudioSource and no clips assigned.
				instance = new GameObject ("GameManager").AddComponent<GameManager> ();
			}
			return instance;
		}
	}
	//------------------Audio----------------------//
	public AudioClip AsphaltBgMusic;
	public AudioClip OffroadBgMusic;
	public AudioClip SnowBgMusic;
	//-------------------------------------------//
	public static bool BoostIsOn ;
	public static bool IsLuckyDrawCoins ;
	public static bool IsLuckyDrawAd;
	/// <summary>
	/// Selects the clip in PlayBgMusic: 1, 2 or 3. The default 0 matches no branch.
	/// </summary>
	public static int CurrentRoad;

	/// <summary>
	/// In-memory weapon index starting at 1, independent of the "CurrentWeapon" PlayerPrefs string
	/// seeded in Awake.
	/// </summary>
	public static int CurrentWeapon = 1;
	public static int AdCoins;
	public static string RewardedForAd = "No";
	public static string RewardedForAdMain = "No";
	public static string RewardedForCoin = "No";
	public static string ShowAdPanelOrNot = "Yes";
	public static string AdRequestFor = "Coins";
	public static string AdRequestForKey = "KeyMain";
	public static string AdRequestForKeyInPlay = "key";
	public static string NotRewardedFor;
	public static string WelcomeBack = "Yes";
	public static string IsGameStart = "True";
	public static string ShowUpgradePanel = "False";

	void Awake(){
		// This uses Unity's object truth test, where a destroyed instance counts as null, so a new
		// copy can take over after the old one is gone.
		if (instance) {
			// DestroyImmediate removes the duplicate within this frame, so it never reaches Start.
			DestroyImmediate (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
			// Each key is written only when missing. These lines therefore set first-run defaults
			// and fill in any key an existing save lacks, without touching stored values.
			if (!PlayerPrefs.HasKey ("IsMainTutorial")) {
				PlayerPrefs.SetString ("IsMainTutorial", "Yes");
			}
			if (!PlayerPrefs.HasKey ("IsPlayTutorial")) {
				PlayerPrefs.SetString ("IsPlayTutorial", "Yes");
			}
			if (!PlayerPrefs.HasKey ("Sfx")) {
				PlayerPrefs.SetFloat ("Sfx", 0);
			}
			if (!PlayerPrefs.HasKey ("Music")) {
				PlayerPrefs.SetFloat ("Music", -25);
			}
			if (!PlayerPrefs.HasKey ("Sensitivity")) {
				PlayerPrefs.SetFloat ("Sensitivity", 5.2f);
			}
			if (!PlayerPrefs.HasKey ("TotalCoins")) {
				PlayerPrefs.SetInt ("TotalCoins", 100);
			}
			if (!PlayerPrefs.HasKey ("TotalKeys")) {
				PlayerPrefs.SetInt ("TotalKeys", 5);
			}
			if (!PlayerPrefs.HasKey ("TotalDiamonds")) {
				PlayerPrefs.SetInt ("TotalDiamonds", 5);
			}
			if (!PlayerPrefs.HasKey ("Level")) {
				PlayerPrefs.SetInt ("Level", 1);
			}
			if (!PlayerPrefs.HasKey ("CurrentLevelScore")) {
				PlayerPrefs.SetInt ("CurrentLevelScore", 0);
			}
			if (!PlayerPrefs.HasKey ("HighScore")) {
				PlayerPrefs.SetInt ("HighScore", 0);
			}
			if (!PlayerPrefs.HasKey ("Tank1Level")) {
				PlayerPrefs.SetInt ("Tank1Level", 1);
			}
			if (!PlayerPrefs.HasKey ("Tank2Level")) {
				PlayerPrefs.SetInt ("Tank2Level", 1);
			}
			if (!PlayerPrefs.HasKey ("HelicopterLevel")) {
				PlayerPrefs.SetInt ("HelicopterLevel", 1);
			}
			if (!PlayerPrefs.HasKey ("VanLevel")) {
				PlayerPrefs.SetInt ("VanLevel", 1);
			}
			if (!PlayerPrefs.HasKey ("IsEnemyActive")) {
				PlayerPrefs.SetString ("IsEnemyActive", "No");
			}
			if (!PlayerPrefs.HasKey ("CurrentBigEnemy")) {
				PlayerPrefs.SetString ("CurrentBigEnemy", "Tank1");
			}
			if (!PlayerPrefs.HasKey ("IsBigEnemyDestroyed")) {
				PlayerPrefs.SetString ("IsBigEnemyDestroyed", "No");
			}
			if (!PlayerPrefs.HasKey ("IsRegularCannonUpgraded")) {
				PlayerPrefs.SetString ("IsRegularCannonUpgraded", "Yes");
			}
			if (!PlayerPrefs.HasKey ("IsDoubleCannonUpgraded")) {
				PlayerPrefs.SetString ("IsDoubleCannonUpgraded", "No");
			}
			if (!PlayerPrefs.HasKey ("IsPistolsUpgraded")) {
				PlayerPrefs.SetString ("IsPistolsUpgraded", "No");
			}
			if (!PlayerPrefs.HasKey ("IsMachinGunUpgraded")) {
				PlayerPrefs.SetString ("IsMachinGunUpgraded", "No");
			}
			if (!PlayerPrefs.HasKey ("IsPistolsAndDoubleCannonUpgraded")) {
				PlayerPrefs.SetString ("IsPistolsAndDoubleCannonUpgraded", "No");
			}
			if (!PlayerPrefs.HasKey ("CurrentWeapon")) {
				PlayerPrefs.SetString ("CurrentWeapon", "RegularCannon");
			}
			if (!PlayerPrefs.HasKey ("IsPaint1Buy")) {
				PlayerPrefs.SetString ("IsPaint1Buy", "Yes");
			}
			if (!PlayerPrefs.HasKey ("IsPaint2Buy")) {
				PlayerPrefs.SetString ("IsPaint2Buy", "No");
			}
			if (!PlayerPrefs.HasKey ("IsPaint3Buy")) {
				PlayerPrefs.SetString ("IsPaint3Buy", "No");
			}
			if (!PlayerPrefs.HasKey ("IsPaint4Buy")) {
				PlayerPrefs.SetString ("IsPaint4Buy", "No");
			}
			if (!PlayerPrefs.HasKey ("CurrentPaint")) {
				PlayerPrefs.SetString ("CurrentPaint", "Paint1");
			}
			// Ten drone fill values, all starting at 0.1.
			if (!PlayerPrefs.HasKey ("Drone1fill")) {
				PlayerPrefs.SetFloat ("Drone1fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone2fill")) {
				PlayerPrefs.SetFloat ("Drone2fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone3fill")) {
				PlayerPrefs.SetFloat ("Drone3fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone4fill")) {
				PlayerPrefs.SetFloat ("Drone4fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone5fill")) {
				PlayerPrefs.SetFloat ("Drone5fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone6fill")) {
				PlayerPrefs.SetFloat ("Drone6fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone7fill")) {
				PlayerPrefs.SetFloat ("Drone7fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone8fill")) {
				PlayerPrefs.SetFloat ("Drone8fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone9fill")) {
				PlayerPrefs.SetFloat ("Drone9fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("Drone10fill")) {
				PlayerPrefs.SetFloat ("Drone10fill", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("MainWeaponLevel")) {
				PlayerPrefs.SetFloat ("MainWeaponLevel", 0.15f);
			}
			if (!PlayerPrefs.HasKey ("ArmorLevel")) {
				PlayerPrefs.SetFloat ("ArmorLevel", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("SideWeaponLevel")) {
				PlayerPrefs.SetFloat ("SideWeaponLevel", 0.1f);
			}
			if (!PlayerPrefs.HasKey ("CannonLevel")) {
				PlayerPrefs.SetFloat ("CannonLevel", 0.1f);
			}

			//-----------------------------------------------------------------//
			for (int i = 1; i <= 8; i++) {
				// Eight main-weapon tiers: tier 1 is flagged Yes and costs 0, and tier i costs 150
				// × (i − 1), so tier 2 is 150 and tier 8 is 1050.
				if (!PlayerPrefs.HasKey ("MainWeaponUpgradeNumber" + i)) {
					if (i == 1) {
						PlayerPrefs.SetString ("MainWeaponUpgradeNumber" + i, "Yes");
					} else {
						PlayerPrefs.SetString ("MainWeaponUpgradeNumber" + i, "No");
					}
				}
				if (!PlayerPrefs.HasKey ("MainWeapon" + i + "UpgradeAmount")) {
					if (i == 1) {
						PlayerPrefs.SetInt ("MainWeapon" + i + "UpgradeAmount", 0);
					} else {
						PlayerPrefs.SetInt ("MainWeapon" + i + "UpgradeAmount", 150 * (i - 1));
					}
				}
			}
			// Starts at 2, the lowest main-weapon tier flagged No above.
			if (!PlayerPrefs.HasKey ("CurrentMainWeaponUpgrade")) {
				PlayerPrefs.SetInt ("CurrentMainWeaponUpgrade", 2);
			}
			//-----------------------------------------------------------------//
			for (int i = 1; i <= 10; i++) {
				// Ten armor tiers priced the same way as the main weapon, so tier 10 costs 150 × 9
				// = 1350.
				if (!PlayerPrefs.HasKey ("ArmorUpgradeNumber" + i)) {
					if (i == 1) {
						PlayerPrefs.SetString ("ArmorUpgradeNumber" + i, "Yes");
					} else {
						PlayerPrefs.SetString ("ArmorUpgradeNumber" + i, "No");
					}
				}
				if (!PlayerPrefs.HasKey ("Armor" + i + "UpgradeAmount")) {
					if (i == 1) {
						PlayerPrefs.SetInt ("Armor" + i + "UpgradeAmount", 0);
					} else {
						PlayerPrefs.SetInt ("Armor" + i + "UpgradeAmount", 150 * (i - 1));
					}
				}
			}
			// Starts at 2, the lowest armor tier flagged No above.
			if (!PlayerPrefs.HasKey ("CurrentArmorUpgrade")) {
				PlayerPrefs.SetInt ("CurrentArmorUpgrade", 2);
			}
			//-------------------------------------------------------------------//
			if (!PlayerPrefs.HasKey ("PlayerMaxArmor")) {
				PlayerPrefs.SetInt ("PlayerMaxArmor", 10);
			}
			//-------------------------------------------------------------------//
			if (!PlayerPrefs.HasKey ("IsSideWeaponUpgraded")) {
				PlayerPrefs.SetString ("IsSideWeaponUpgraded", "No");
			}
			if (!PlayerPrefs.HasKey ("IsTopGunUpgraded")) {
				PlayerPrefs.SetString ("IsTopGunUpgraded", "No");
			}
			//-------------------------------------------------------------------//
			if (!PlayerPrefs.HasKey ("CurrentBoostPickupUpgrade")) {
				PlayerPrefs.SetInt ("CurrentBoostPickupUpgrade", 2);
			}
			// Boost pickup tier i costs 200 × (i − 1): tier 2 is 200 and tier 10 is 1800. The
			// magnet, 2x and double-bullet tables below use the same formula and also start their
			// Current value at 2.
			for (int i = 1; i <= 10; i++) {
				if (!PlayerPrefs.HasKey ("BoostPickup" + i + "UpgradeAmount")) {
					if (i == 1) {
						PlayerPrefs.SetInt ("BoostPickup" + i + "UpgradeAmount", 0);
					} else {
						PlayerPrefs.SetInt ("BoostPickup" + i + "UpgradeAmount", 200 * (i - 1));
					}
				}
			}
			if (!PlayerPrefs.HasKey ("CurrentMagnetPickupUpgrade")) {
				PlayerPrefs.SetInt ("CurrentMagnetPickupUpgrade", 2);
			}
			for (int i = 1; i <= 10; i++) {
				if (!PlayerPrefs.HasKey ("MagnetPickup" + i + "UpgradeAmount")) {
					if (i == 1) {
						PlayerPrefs.SetInt ("MagnetPickup" + i + "UpgradeAmount", 0);
					} else {
						PlayerPrefs.SetInt ("MagnetPickup" + i + "UpgradeAmount", 200 * (i - 1));
					}
				}
			}
			if (!PlayerPrefs.HasKey ("CurrentTwoXPickupUpgrade")) {
					PlayerPrefs.SetInt ("CurrentTwoXPickupUpgrade", 2);
			}
			for (int i = 1; i <= 10; i++) {
				if (!PlayerPrefs.HasKey ("TwoXPickup" + i + "UpgradeAmount")) {
						if (i == 1) {
							PlayerPrefs.SetInt ("TwoXPickup" + i + "UpgradeAmount", 0);
						} else {
							PlayerPrefs.SetInt ("TwoXPickup" + i + "UpgradeAmount", 200 * (i - 1));
						}
					}
				}

				if (!PlayerPrefs.HasKey ("CurrentDoubleBulletsPickupUpgrade")) {
					PlayerPrefs.SetInt ("CurrentDoubleBulletsPickupUpgrade", 2);
				}
				for (int i = 1; i <= 10; i++) {
					if (!PlayerPrefs.HasKey ("DoubleBulletsPickup" + i + "UpgradeAmount")) {
						if (i == 1) {
							PlayerPrefs.SetInt ("DoubleBulletsPickup" + i + "UpgradeAmount", 0);
						} else {
							PlayerPrefs.SetInt ("DoubleBulletsPickup" + i + "UpgradeAmount", 200 * (i - 1));
						}
					}
				}
				if (!PlayerPrefs.HasKey ("CurrentDoubleCoinsPickupUpgrade")) {
					PlayerPrefs.SetInt ("CurrentDoubleCoinsPickupUpgrade", 2);
				}
				// Double coins has only two tiers, priced 0 and a flat 5000.
				for (int i = 1; i <= 2; i++) {
					if (!PlayerPrefs.HasKey ("DoubleCoinsPickup" + i + "UpgradeAmount")) {
						if (i == 1) {
							PlayerPrefs.SetInt ("DoubleCoinsPickup" + i + "UpgradeAmount", 0);
						} else {
							PlayerPrefs.SetInt ("DoubleCoinsPickup" + i + "UpgradeAmount", 5000);
						}
					}
				}
				//-------------------------------------------------------------------//
				if (!PlayerPrefs.HasKey ("CurrentDrone")) {
					// Starts at 0, a value HeliEnemy's drone-bullet damage table does not list, so
					// drone bullets deal no damage there until this changes.
					PlayerPrefs.SetInt ("CurrentDrone", 0);
				}
				// Drone i costs 1000 × i (1000 to 10000), and no drone starts flagged Yes, unlike
				// the tier tables.
				for (int i = 1; i <= 10; i++) {
					if (!PlayerPrefs.HasKey ("DroneNumber" + i + "Upgraded")) {
						PlayerPrefs.SetString ("DroneNumber" + i + "Upgraded", "No");
					}
					if (!PlayerPrefs.HasKey ("Drone" + i + "UpgradeAmount")) {
						PlayerPrefs.SetInt ("Drone" + i + "UpgradeAmount", 1000 * i);
					}
				}

				//-------------------------------------------------------------------//
				if (!PlayerPrefs.HasKey ("CurrentCar")) {
					PlayerPrefs.SetInt ("CurrentCar", 1);
				}
				// Car 1 starts selected and gets no price key. Cars 2 to 8 are seeded as not
				// selected and cost 100 × i, from 200 to 800.
				for (int i = 1; i <= 8; i++) {
					if (i == 1) {
						if (!PlayerPrefs.HasKey ("CarNumber" + i + "Selected")) {
							PlayerPrefs.SetString ("CarNumber" + i + "Selected", "Yes");
						}
					} else {
						if (!PlayerPrefs.HasKey ("CarNumber" + i + "Selected")) {
							PlayerPrefs.SetString ("CarNumber" + i + "Selected", "No");
						}
						if (!PlayerPrefs.HasKey ("Car" + i + "UpgradedAmount")) {
							PlayerPrefs.SetInt ("Car" + i + "UpgradedAmount", 100 * i);
						}
					}
				}

			}
		}
	
	//-------------------------------------------------------//

	public void PlayBgMusic(){
		// Any value other than 1, 2 or 3 leaves the AudioSource's current clip in place and
		// replays it.
		if (CurrentRoad == 1) {
			// Requires an AudioSource on this same GameObject; GetComponent looks it up again on
			// every call.
			GetComponent<AudioSource> ().clip = AsphaltBgMusic;
		} else if (CurrentRoad == 2) {
			GetComponent<AudioSource> ().clip = OffroadBgMusic;
		} else if (CurrentRoad == 3) {
			GetComponent<AudioSource> ().clip = SnowBgMusic;
		}
		GetComponent<AudioSource> ().Play ();
	}
	//-----------------------------------------------------------------------//
	public void StopBgMusic(){
		// Stops playback without clearing the clip, so a later PlayBgMusic with an unmatched
		// CurrentRoad restarts the same track.
		GetComponent<AudioSource> ().Stop ();
	}
}
