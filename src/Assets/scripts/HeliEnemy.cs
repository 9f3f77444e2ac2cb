/*
 * Runs the helicopter boss. Its health and fire interval come from the saved HelicopterLevel, it
 * fires two reused missile objects on a timer, and player bullets drain a health Slider that
 * serves as its only health store. On death it spawns explosions and a burst of random pickups,
 * and saves that the big enemy was destroyed. It also raises HelicopterLevel for the next fight
 * and sets the next big enemy to "Van". It then starts EnemyVehiclePooling's startinsvehicle
 * coroutine, turns the PlayUi distance counter and coin icon back on, and disables itself. Bullets
 * that hit are handed back to BulletPooling, not destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeliEnemy : MonoBehaviour {
	public GameObject HeliMessileLeft;
	public GameObject HeliMessileRight;
	public Transform HeliMessileInsPointLeft;
	public Transform HeliMessileInsPointRight;
	/// <summary>
	/// Overwritten in Start from HelicopterLevel, so this 100 never reaches the Slider.
	/// </summary>
	[HideInInspector]
	public int EnemyMaxHealth = 100;

	/// <summary>
	/// Seconds between volleys, reassigned in Start from the level.
	/// </summary>
	private int FireRate = 3;
	private Slider EnemyHealth;
	PlayUi playui;

	void Start () {
		// Cached once; the kill sequence writes to its fields.
		playui = (PlayUi)FindObjectOfType (typeof(PlayUi));

		// FireRate is first read only after the 2-second wait, so the level-based value assigned
		// below still takes effect.
		StartCoroutine ("FireAfter",2);

		EnemyHealth = GetComponentInChildren<Slider> ();
		// Level 1 gives 400 health and a volley every 4 s, and levels 2 to 4 give 600, 800 or 1000
		// health every 3 s. Any other level, including 0 from a missing key, gives 1500.
		if (PlayerPrefs.GetInt ("HelicopterLevel") == 1) {
			FireRate = 4;
			EnemyMaxHealth = 400;
		} else if (PlayerPrefs.GetInt ("HelicopterLevel") == 2) {
			FireRate = 3;
			EnemyMaxHealth = 600;
		} else if (PlayerPrefs.GetInt ("HelicopterLevel") == 3) {
			FireRate = 3;
			EnemyMaxHealth = 800;
		} else if (PlayerPrefs.GetInt ("HelicopterLevel") == 4) {
			FireRate = 3;
			EnemyMaxHealth = 1000;
		} else {
			FireRate = 3;
			EnemyMaxHealth = 1500;
		}
		// maxValue is set before value, because a Slider clamps value to its range.
		EnemyHealth.maxValue = EnemyMaxHealth;
		EnemyHealth.value = EnemyMaxHealth;
	}

	IEnumerator FireAfter(int InitialWaitTime){
		// The first volley comes after InitialWaitTime plus one FireRate wait, for example 2 + 4 =
		// 6 seconds at level 1.
		yield return new WaitForSeconds (InitialWaitTime);
		// Loops while the object stays active; deactivating the GameObject stops this coroutine.
		while (true) {
			yield return new WaitForSeconds (FireRate);
			FireMissiles (); 
		}
	}


	void FireMissiles(){
		// Each volley moves the same two missile objects to the launch points and activates them,
		// so a missile still in flight is pulled back and relaunched.
		HeliMessileLeft.transform.position = HeliMessileInsPointLeft.transform.position;
		HeliMessileRight.transform.position = HeliMessileInsPointRight.transform.position;

		HeliMessileLeft.SetActive(true);
		HeliMessileRight.SetActive(true);
	}



	void OnTriggerEnter2D(Collider2D other){
		// A regular bullet deals 1 damage, so a level 1 helicopter takes 400 hits.
		if (other.CompareTag ("RBullet")) {
			BulletPooling.instance.DestroyRegulerBulletToPooled (other.gameObject);
			EnemyHealth.value--;
			// The same kill sequence is repeated in the MBullet and DBullet branches, so all three
			// must be edited together to stay alike.
			if (EnemyHealth.value <= 0) {
				Instantiate (Resources.Load ("ExplosionTank"), new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler (0, 0, 0));
				Instantiate (Resources.Load ("ExplosionSfx"), new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler (0, 0, 0));
				// The saved flags hand the boss turn to the van, and the next helicopter fight
				// uses the raised level.
				PlayerPrefs.SetString ("IsBigEnemyDestroyed", "Yes");
				PlayerPrefs.SetInt ("HelicopterLevel", PlayerPrefs.GetInt ("HelicopterLevel") + 1);
				PlayerPrefs.SetString ("CurrentBigEnemy", "Van");

				//-------------------Instaintiat All Pickups-----------------------//
				int Total = Random.Range (20, 26);
				// Integer Random.Range excludes its top value, so Total is 20 to 25 and the
				// inclusive loop spawns 21 to 26 pickups.
				for (int i = 0; i <= Total; i++) {
					float randomTestValue = Random.value;
					// Roughly 90% of pickups are coins, scattered up to 2 units above the
					// helicopter. About 4% are double bullets and 2% each are magnet and 2x, all
					// spawned at the helicopter's own position. The remaining 2% are health.
					if (randomTestValue <= 0.9f) {
						Instantiate (Resources.Load ("CoinP"), new Vector2 (transform.position.x,Random.Range(transform.position.y, transform.position.y + 2)), Quaternion.Euler (0, 0, 0));
					} else if ((randomTestValue > 0.9f) && (randomTestValue <= 0.94f)) {
						Instantiate (Resources.Load ("DoubleBulletP"), transform.position, transform.rotation);
					} else if ((randomTestValue > 0.94f) && (randomTestValue <= 0.96f)) {
						Instantiate (Resources.Load ("MagnetP"), transform.position, transform.rotation);
					} else if ((randomTestValue > 0.96f) && (randomTestValue <= 0.98f)) {
						Instantiate (Resources.Load ("TwoX"), transform.position, transform.rotation);
					} else {
						Instantiate (Resources.Load ("HealthP"), transform.position, transform.rotation);
					}
				}
				//---------------------------------------------------------------//

				EnemyVehiclePooling.instance.StartCoroutine ("startinsvehicle");
				// Together with the coroutine started just above, these lines switch distance
				// counting back on and show the distance text and coin icon again.
				playui.StopCountingDistance = false;
				playui.DistanceCoverText.enabled = true;
				playui.PlayCoinImageObj.SetActive (true);
				// Disabled rather than destroyed. Start has already run and will not run again if
				// the object is reactivated, so health and fire rate would not be reset.
				gameObject.SetActive (false);
			}
		} else if (other.CompareTag ("MBullet")) {

			BulletPooling.instance.DestroyMachineGunBulletToPooled (other.gameObject);

			// A machine-gun bullet deals 10 damage, so a level 1 helicopter falls after 40 hits.
			EnemyHealth.value -= 10f;
			if (EnemyHealth.value <= 0) {
				Instantiate (Resources.Load ("ExplosionTank"), new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler (0, 0, 0));
				Instantiate (Resources.Load ("ExplosionSfx"), new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler (0, 0, 0));
				PlayerPrefs.SetString ("IsBigEnemyDestroyed", "Yes");
				PlayerPrefs.SetInt ("HelicopterLevel", PlayerPrefs.GetInt ("HelicopterLevel") + 1);
				PlayerPrefs.SetString ("CurrentBigEnemy", "Van");

				//-------------------Instaintiat All Pickups-----------------------//
				int Total = Random.Range (20, 26);
				for (int i = 0; i <= Total; i++) {
					float randomTestValue = Random.value;
					if (randomTestValue <= 0.9f) {
						Instantiate (Resources.Load ("CoinP"), new Vector2 (transform.position.x,Random.Range(transform.position.y, transform.position.y+2)), Quaternion.Euler (0, 0, 0));
					} else if ((randomTestValue > 0.9f) && (randomTestValue <= 0.94f)) {
						Instantiate (Resources.Load ("DoubleBulletP"), transform.position, transform.rotation);
					} else if ((randomTestValue > 0.94f) && (randomTestValue <= 0.96f)) {
						Instantiate (Resources.Load ("MagnetP"), transform.position, transform.rotation);
					} else if ((randomTestValue > 0.96f) && (randomTestValue <= 0.98f)) {
						Instantiate (Resources.Load ("TwoX"), transform.position, transform.rotation);
					} else {
						Instantiate (Resources.Load ("HealthP"), transform.position, transform.rotation);
					}
				}
				//---------------------------------------------------------------//

				EnemyVehiclePooling.instance.StartCoroutine ("startinsvehicle");
				playui.StopCountingDistance = false;
				playui.DistanceCoverText.enabled = true;
				playui.PlayCoinImageObj.SetActive (true);
				gameObject.SetActive (false);
			}
		} else if (other.CompareTag ("DBullet")) {

			BulletPooling.instance.DestroyDroneBulletToPooled (other.gameObject);

			// Drone damage rises in pairs: drones 1–2 deal 2, 3–4 deal 3, and so on up to 9–10,
			// which deal 6. Any other CurrentDrone value, such as the default 0, deals nothing,
			// but the kill check below still runs.
			if (PlayerPrefs.GetInt ("CurrentDrone") == 1 || PlayerPrefs.GetInt ("CurrentDrone") == 2) {
				EnemyHealth.value -= 2;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 3 || PlayerPrefs.GetInt ("CurrentDrone") == 4) {
				EnemyHealth.value -= 3;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 5 || PlayerPrefs.GetInt ("CurrentDrone") == 6) {
				EnemyHealth.value -= 4;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 7 || PlayerPrefs.GetInt ("CurrentDrone") == 8) {
				EnemyHealth.value -= 5;
			} else if (PlayerPrefs.GetInt ("CurrentDrone") == 9 || PlayerPrefs.GetInt ("CurrentDrone") == 10) {
				EnemyHealth.value -= 6;
			}
			if (EnemyHealth.value <= 0) {
				Instantiate (Resources.Load ("ExplosionTank"), new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler (0, 0, 0));
				Instantiate (Resources.Load ("ExplosionSfx"), new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z), Quaternion.Euler (0, 0, 0));
				PlayerPrefs.SetString ("IsBigEnemyDestroyed", "Yes");
				PlayerPrefs.SetInt ("HelicopterLevel", PlayerPrefs.GetInt ("HelicopterLevel") + 1);
				PlayerPrefs.SetString ("CurrentBigEnemy", "Van");

				//-------------------Instaintiat All Pickups-----------------------//
				int Total = Random.Range (20, 26);
				for (int i = 0; i <= Total; i++) {
					float randomTestValue = Random.value;
					if (randomTestValue <= 0.9f) {
						Instantiate (Resources.Load ("CoinP"), new Vector2 (transform.position.x,Random.Range(transform.position.y, transform.position.y+2)), Quaternion.Euler (0, 0, 0));
					} else if ((randomTestValue > 0.9f) && (randomTestValue <= 0.94f)) {
						Instantiate (Resources.Load ("DoubleBulletP"), transform.position, transform.rotation);
					} else if ((randomTestValue > 0.94f) && (randomTestValue <= 0.96f)) {
						Instantiate (Resources.Load ("MagnetP"), transform.position, transform.rotation);
					} else if ((randomTestValue > 0.96f) && (randomTestValue <= 0.98f)) {
						Instantiate (Resources.Load ("TwoX"), transform.position, transform.rotation);
					} else {
						Instantiate (Resources.Load ("HealthP"), transform.position, transform.rotation);
					}
				}
				//---------------------------------------------------------------//

				EnemyVehiclePooling.instance.StartCoroutine ("startinsvehicle");
				playui.StopCountingDistance = false;
				playui.DistanceCoverText.enabled = true;
				playui.PlayCoinImageObj.SetActive (true);
				gameObject.SetActive (false);
			}
		}
	}
}
