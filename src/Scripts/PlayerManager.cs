/*
 * Sets up the player car from saved upgrades and paint, moves it within horizontal bounds, and
 * reacts to what it touches. Awake enables weapon and armor objects and picks the car sprite from
 * PlayerPrefs, and Start caches the body and PlayUi that later handlers use. Pickups are handled
 * the same way whether they arrive as particles or as trigger colliders. Damage comes only through
 * triggers and is skipped while a boost is on. OnGameOverPlayer clears any active magnet and
 * boost, plays explosions and hides the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class PlayerManager : MonoBehaviour {

	public   GameObject ReuglarCannonBullet;

	public   GameObject Pistols;
	public   GameObject MachineGun;
	public   GameObject Armor;

	public   Sprite Paint1Sprite;
	public   Sprite Paint2Sprite;
	public   Sprite Paint3Sprite;
	public   Sprite Paint4Sprite;

	public   SpriteRenderer CarImage;

	public   GameObject NoCollision;

	private Rigidbody2D rb2d;

	private PlayUi playui;

	public float PlayerMaxLeft = -4.2f;
	public float PlayerMaxRight = 4.2f;

	void Awake () {
	
		if(PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("Yes"))
		{
		Pistols.SetActive(true);	
		}

		if(PlayerPrefs.GetString("IsTopGunUpgraded").Equals("Yes"))
		{
		MachineGun.SetActive(true);
		}

		// Armor shows only from upgrade level three; a missing key reads as zero, so it stays
		// hidden.
		if(PlayerPrefs.GetInt("CurrentArmorUpgrade") >= 3)
		{
		Armor.SetActive(true);
		}

		// An unknown or unset paint value leaves the sprite assigned in the scene.
		if(PlayerPrefs.GetString("CurrentPaint").Equals("Paint1"))
		{
		CarImage.sprite = Paint1Sprite;
		}
		else if(PlayerPrefs.GetString("CurrentPaint").Equals("Paint2"))
		{
		CarImage.sprite = Paint2Sprite;
		}
		else if(PlayerPrefs.GetString("CurrentPaint").Equals("Paint3"))
		{
		CarImage.sprite = Paint3Sprite;
		}
		else if(PlayerPrefs.GetString("CurrentPaint").Equals("Paint4"))
		{
		CarImage.sprite = Paint4Sprite;
		}
	}

	// Use this for initialization
	void Start () {
		rb2d     = GetComponent<Rigidbody2D>();
		playui   = (PlayUi)  FindObjectOfType(typeof(PlayUi));
	}



	/// <summary>
	/// Shifts the car by position only when it is already inside the bounds, and the result is then
	/// clamped. Example: at x 4.0 with position 0.5 it moves to 4.5, then is set back to 4.2.
	/// </summary>
	public void PlayerPosition(float position){
		
		if (rb2d.position.x >= PlayerMaxLeft)
		{
			if (rb2d.position.x <= PlayerMaxRight)
			{
				rb2d.position = new Vector2(rb2d.position.x+position, rb2d.position.y);
			}
		}
		if (rb2d.position.x < PlayerMaxLeft)
		{
			rb2d.position = new Vector2(PlayerMaxLeft, rb2d.position.y);
		}

		if (rb2d.position.x > PlayerMaxRight)
		{
			rb2d.position = new Vector2(PlayerMaxRight, transform.position.y);
		}

		}



        /// <summary>
        /// Catches pickups delivered as particle collisions; these branches mirror the pickup
        /// branches of OnTriggerEnter2D, so a change to one set belongs in the other.
        /// </summary>
        void OnParticleCollision(GameObject other)
        {

		if (other.CompareTag("CoinsP"))
		{

            Debug.Log("Add One Coin");
                  playui.UpdatePlayCoins();
             Destroy(other.gameObject);
		}

		else 
        if (other.CompareTag("DiamondP"))
		{
            Debug.Log("Add One Diamond");
                  playui.UpdatePlayCoins();
             Destroy(other.gameObject);
		}

        else  
        if (other.CompareTag("DoubleBulletP"))
        {
             PlayerSliderMovement slidermovement = (PlayerSliderMovement)  FindObjectOfType(typeof(PlayerSliderMovement));
							// Stopping by name before restarting ends any running copy, so the
							// power-up's timer starts over instead of two copies overlapping.
							slidermovement.StopCoroutine("BulletShootsCo");

			    slidermovement.StartCoroutine("BulletShootsCo");
				Destroy(other.gameObject);
        }

        else  
        if (other.CompareTag("TwoX"))
        {
	         playui.StopCoroutine("TwoXCo");

			playui.StartCoroutine("TwoXCo");
				Destroy(other.gameObject);
        }

        else  
        if (other.CompareTag("MagnetP"))
        {
			Magnet Mag = (Magnet)  FindObjectOfType(typeof(Magnet));

			if(Mag == null)
			{
				// With no magnet present one is spawned; otherwise the existing one's pending Des
				// call is rescheduled, extending it by the upgrade level in seconds.
				Instantiate(Resources.Load("Magnet"), transform.position, Quaternion.Euler(0f,0f,0f));
			}

			else
			{
			Mag.CancelInvoke("Des");
			Mag.Invoke("Des", PlayerPrefs.GetInt ("CurrentMagnetPickupUpgrade"));
			}

			Destroy(other.gameObject);
        }

		 else  
        if (other.CompareTag("BoostP"))
        {
			Boost boost = (Boost)  FindObjectOfType(typeof(Boost));

			// While a boost already exists, a boost pickup is only consumed.
			if(boost == null)
			{
				Instantiate(Resources.Load("Boost"), transform.position, Quaternion.Euler(0f,0f,0f));
			}

			Destroy(other.gameObject);
        }

         else  
        if (other.CompareTag("HealthP"))
        {
		// Passes the negated armor value, the opposite sign of the damage a missile or hurdle
		// applies.
		playui.UpdateHealth(-PlayerPrefs.GetInt ("PlayerMaxArmor"));
		Destroy(other.gameObject);
        }
        }

        public void OnGameOverPlayer()
        {

		// Removes any active magnet and boost so they do not outlive the player.
		Magnet Mag = (Magnet)  FindObjectOfType(typeof(Magnet));

			if(Mag != null)
			{
				Destroy(Mag.gameObject);
			}

					Boost boost = (Boost)  FindObjectOfType(typeof(Boost));

			if(boost != null)
			{
				Destroy(boost.gameObject);
			}

		NoCollision.SetActive(false);
		Instantiate(Resources.Load("Explosion2"), transform.position, Quaternion.Euler(0f,0f,0f));

						Instantiate(Resources.Load("ExplosionSfx"), new Vector3(transform.position.x, transform.position.y+1f , transform.position.z), Quaternion.Euler(0f,0f,0f));


		GameObject Player = GameObject.FindGameObjectWithTag("Player");
		// The Player-tagged object is deactivated rather than destroyed.
		Player.SetActive(false);
        }

	
	void OnTriggerEnter2D(Collider2D other)
	{

		if(other.CompareTag("Missile")) 
		{
		// Damage is skipped while a boost is on; the missile is removed either way.
		if(!GameManager.BoostIsOn){playui.UpdateHealth(PlayerPrefs.GetInt ("PlayerMaxArmor"));}
		Destroy (other.gameObject);
		}

		else if(other.CompareTag("BigBullet")) 
		{
		if(!GameManager.BoostIsOn){playui.UpdateHealth(2);}
		// Big bullets are deactivated rather than destroyed and deal a fixed two.
		other.gameObject.SetActive(false);
		}

		else if(other.CompareTag("Hurdle")) 
		{
		// A hurdle damages the player normally, but during a boost it is destroyed instead, with
		// no damage.
		if(!GameManager.BoostIsOn){playui.UpdateHealth(PlayerPrefs.GetInt ("PlayerMaxArmor"));}
		else Destroy (other.gameObject);
		}

		else if (other.CompareTag("CoinsP"))
		{
            Debug.Log("Add One Coin");
                  playui.UpdatePlayCoins();
             Destroy(other.gameObject);
		}

		else if (other.CompareTag("DiamondP"))
		{
            Debug.Log("Add One Diamond");
                  playui.UpdatePlayCoins();
             Destroy(other.gameObject);
		}

        else if (other.CompareTag("DoubleBulletP"))
        {
             PlayerSliderMovement slidermovement = (PlayerSliderMovement)  FindObjectOfType(typeof(PlayerSliderMovement));
							slidermovement.StopCoroutine("BulletShootsCo");

			    slidermovement.StartCoroutine("BulletShootsCo");
				Destroy(other.gameObject);
        }

        else if (other.CompareTag("TwoX"))
        {
	         playui.StopCoroutine("TwoXCo");

			playui.StartCoroutine("TwoXCo");
				Destroy(other.gameObject);
        }

        else if (other.CompareTag("MagnetP"))
        {
			Magnet Mag = (Magnet)  FindObjectOfType(typeof(Magnet));

			if(Mag == null)
			{
				Instantiate(Resources.Load("Magnet"), transform.position, Quaternion.Euler(0f,0f,0f));
			}

			else
			{
			Mag.CancelInvoke("Des");
			Mag.Invoke("Des", PlayerPrefs.GetInt ("CurrentMagnetPickupUpgrade"));
			}
			Destroy(other.gameObject);
        }
		
		 else if (other.CompareTag("BoostP"))
        {
			Boost boost = (Boost)  FindObjectOfType(typeof(Boost));

			if(boost == null)
			{
				Instantiate(Resources.Load("Boost"), transform.position, Quaternion.Euler(0f,0f,0f));
			}

			Destroy(other.gameObject);
        }

         else  if (other.CompareTag("HealthP"))
        {						playui.UpdateHealth(-PlayerPrefs.GetInt ("PlayerMaxArmor"));

		Destroy(other.gameObject);
        }
		
	}

}
