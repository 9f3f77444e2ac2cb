/*
 * An enemy car that moves along y at the speed ResetMe picks, takes damage from the player's
 * bullets and hurts the player on contact. When it is wrecked or reaches the RemoveVehicle bar, it
 * goes back to EnemyVehiclePooling under the lane number that Lane reads from its x position.
 */
using UnityEngine;

public class EnemyVehicle : MonoBehaviour {

	private Rigidbody2D rb;
	private PlayUi playui;
	private int health;
	private float speed;
	public float Speed = -5f;
	public int Health = 3;
	public int Damage = 3;
	public int KillScore = 10;

	void Start () {
		rb = GetComponent<Rigidbody2D> ();
		playui = (PlayUi)FindObjectOfType (typeof(PlayUi));
	}

	void FixedUpdate () {
		// speed stays 0 until ResetMe or Boosting sets it, so a car that was never reset stands
		// still.
		rb.velocity = Vector2.up * speed;
	}

	public void ResetMe (float x, float y) {
		transform.position = new Vector2 (x, y);
		health = Health;
		// Boost adds 10 units downward, so a Speed of -5 gives -15.
		speed = GameManager.BoostIsOn ? Speed - 10 : Speed;
	}

	public void Boosting () {
		speed = Speed - 10;
	}

	public void NotBoosting (float x, float y) {
		ResetMe (x, y);
		speed = Speed;
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.CompareTag ("RemoveVehicle")) {
			EnemyVehiclePooling.instance.DestroyVehicle (Lane ());
		} else if (other.CompareTag ("RBullet")) {
			BulletPooling.instance.DestroyRegulerBulletToPooled (other.gameObject);
			Hit (1);
		} else if (other.CompareTag ("MBullet")) {
			BulletPooling.instance.DestroyMachineGunBulletToPooled (other.gameObject);
			Hit (10);
		} else if (other.CompareTag ("DBullet")) {
			BulletPooling.instance.DestroyDroneBulletToPooled (other.gameObject);
			// Drone damage grows with CurrentDrone: 0 gives 1, 1 and 2 give 2, and 3 gives 3.
			Hit ((PlayerPrefs.GetInt ("CurrentDrone") + 1) / 2 + 1);
		} else if (other.CompareTag ("Player") && !GameManager.BoostIsOn) {
			playui.UpdateHealth (Damage);
			Wreck ();
		}
	}

	void Hit (int damage) {
		health -= damage;
		if (health <= 0) {
			playui.UpdateKillScore (KillScore);
			LeavePickup ();
			Wreck ();
		}
	}

	void Wreck () {
		Instantiate (Resources.Load ("Explosion2"), transform.position, Quaternion.Euler (0, 0, 0));
		Instantiate (Resources.Load ("ExplosionSfx"), transform.position, Quaternion.Euler (0, 0, 0));
		EnemyVehiclePooling.instance.DestroyVehicle (Lane ());
	}

	void LeavePickup () {
		float probability = Random.value;
		string pickup = "HealthP";
		// The chances are 80% coin; 4% each for double bullet, magnet and TwoX; 3% each for boost
		// and diamond; and the last 2% health.
		if (probability <= 0.8f) {
			pickup = "CoinP";
		} else if (probability <= 0.84f) {
			pickup = "DoubleBulletP";
		} else if (probability <= 0.88f) {
			pickup = "MagnetP";
		} else if (probability <= 0.92f) {
			pickup = "TwoX";
		} else if (probability <= 0.95f) {
			pickup = "BoostP";
		} else if (probability <= 0.98f) {
			pickup = "DiamondP";
		}
		Instantiate (Resources.Load (pickup), transform.position, Quaternion.Euler (0, 0, 0));
	}

	int Lane () {
		// The compare is exact, so only an x set to one of these four values gives lanes 1 to 4;
		// any other x gives 5.
		if (transform.position.x == -4.2f) {
			return 1;
		} else if (transform.position.x == -2.14f) {
			return 2;
		} else if (transform.position.x == 0f) {
			return 3;
		} else if (transform.position.x == 2.14f) {
			return 4;
		}
		return 5;
	}
}
