/*
 * Runs a boss vehicle. It sets its health and firing interval from a per-type level saved in
 * PlayerPrefs, fires one reused bullet object on a timer, and loses health when hit by three kinds
 * of player bullets. Start picks the level stats by the GameObject's name and loads them into a
 * child Slider, which from then on holds the current health. The FireAfter coroutine keeps calling
 * FireTankBullet while the object is active. When a hit brings the slider to zero, the enemy saves
 * its defeat and the next boss in PlayerPrefs, scatters pickups, hands play back to
 * EnemyVehiclePooling and PlayUi, and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BigEnemy : MonoBehaviour
{
    /// <summary>
    /// Start overwrites this whenever the object's name matches one of the three boss names; the
    /// 100 stays only for other names.
    /// </summary>
    [HideInInspector]
    public int EnemyMaxHealth = 100;
    /// <summary>
    /// Seconds between shots. FireAfter reads it on each loop, so the value Start assigns takes
    /// effect even though the coroutine starts first.
    /// </summary>
    private int FireRate = 5;
    /// <summary>
    /// A single bullet object reused for every shot: each shot moves and re-aims it rather than
    /// spawning a copy.
    /// </summary>
    public GameObject TankBullet;
    public Transform TankBulletInsPoint;
    /// <summary>
    /// Its rotation, flipped about Z, sets the direction the bullet travels.
    /// </summary>
    public Transform rotation;
    private LookAtPlayer lookatplayer;
    /// <summary>
    /// The child slider is the health store as well as its display; damage is subtracted from its
    /// value directly.
    /// </summary>
    private Slider EnemyHealth;
    private PlayUi playui;
    void Start()
    {
        // Ends any boost that is still running when the boss appears, through Boost.Des.
        Boost b = (Boost)FindObjectOfType(typeof(Boost));
        if(b != null)
        {
            b.Des();
        }

        playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
        lookatplayer = GetComponentInChildren<LookAtPlayer>();
        // The first shot comes 2 seconds after Start, then one shot every FireRate seconds.
        StartCoroutine("FireAfter", 2);
        EnemyHealth = GetComponentInChildren<Slider>();
        // Stats depend on an exact name match. An unmatched name keeps FireRate 5 and health 100.
        if(gameObject.name.Equals("BigEnemyTank1"))
        {
            // GetInt returns 0 for a missing key, so a fresh save with no Tank1Level takes the
            // final else: FireRate 3 and health 2500. The same happens for any level above 4.
            if (PlayerPrefs.GetInt("Tank1Level") == 1)
            {
                FireRate = 4;
                EnemyMaxHealth = 300;
            }
            else if (PlayerPrefs.GetInt("Tank1Level") == 2)
            {
                FireRate = 3;
                EnemyMaxHealth = 600;
            }
            else if (PlayerPrefs.GetInt("Tank1Level") == 3)
            {
                FireRate = 3;
                EnemyMaxHealth = 900;
            }
            else if (PlayerPrefs.GetInt("Tank1Level") == 4)
            {
                FireRate = 3;
                EnemyMaxHealth = 1500;
            }
            else
            {
                FireRate = 3;
                EnemyMaxHealth = 2500;
            }
        }
        else if (gameObject.name.Equals("BigEnemyTank2"))
        {
            if (PlayerPrefs.GetInt("Tank2Level") == 1)
            {
                FireRate = 4;
                EnemyMaxHealth = 500;
            }
            else if (PlayerPrefs.GetInt("Tank2Level") == 2)
            {
                FireRate = 3;
                EnemyMaxHealth = 1000;
            }
            else if (PlayerPrefs.GetInt("Tank2Level") == 3)
            {
                FireRate = 3;
                EnemyMaxHealth = 1500;
            }
            else if (PlayerPrefs.GetInt("Tank2Level") == 4)
            {
                FireRate = 3;
                EnemyMaxHealth = 2000;
            }
            else
            {
                FireRate = 3;
                EnemyMaxHealth = 2500;
            }
        }
        else if (gameObject.name.Equals("BigEnemyVan"))
        {
            if (PlayerPrefs.GetInt("VanLevel") == 1)
            {
                FireRate = 4;
                EnemyMaxHealth = 400;
            }
            else if (PlayerPrefs.GetInt("VanLevel") == 2)
            {
                FireRate = 3;
                EnemyMaxHealth = 800;
            }
            else if (PlayerPrefs.GetInt("VanLevel") == 3)
            {
                FireRate = 3;
                EnemyMaxHealth = 1200;
            }
            else if (PlayerPrefs.GetInt("VanLevel") == 4)
            {
                FireRate = 3;
                EnemyMaxHealth = 1600;
            }
            else
            {
                FireRate = 3;
                EnemyMaxHealth = 2000;
            }
        }
        // maxValue must be set before value. The Slider clamps value to its range, so setting
        // value first would cap it at the old maximum.
        EnemyHealth.maxValue = EnemyMaxHealth;
        EnemyHealth.value = EnemyMaxHealth;
    }


    /// <summary>
    /// Waits InitialWaitTime seconds, then loops without end. Only stopping the coroutine or
    /// deactivating the object ends it.
    /// </summary>
    IEnumerator FireAfter(int InitialWaitTime)
    {
        yield return new WaitForSeconds(InitialWaitTime);
        while (true)
        {
            yield return new WaitForSeconds(FireRate);
            FireTankBullet();
        }
    }

    /// <summary>
    /// Moves the shared bullet to the spawn point and aims it, while the LookAtPlayer flag is
    /// switched off and back on around the update.
    /// </summary>
    private void FireTankBullet()
    {
        TankBullet.SetActive(true);
        lookatplayer.IsFollowingPlayer = false;
        TankBullet.transform.position = TankBulletInsPoint.transform.position;
        // BigEnemyBullet moves along its local up axis, so the 180° turn about Z sends it opposite
        // to the up direction of the rotation transform.
        TankBullet.transform.rotation = rotation.rotation*Quaternion.Euler(0,0,180);
        TankBullet.SetActive(true);
        lookatplayer.IsFollowingPlayer = true;
    }

    /// <summary>
    /// Each bullet tag returns the bullet to its own pool and subtracts its own damage. Any other
    /// tag does nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("RBullet")) /// for regular bullet destroy
        {
            // Deactivates the bullet through the pool so it can be fired again.
            BulletPooling.instance.DestroyRegulerBulletToPooled(other.gameObject);
            // A regular bullet removes 1 point. A 300-health boss takes 300 such hits.
            EnemyHealth.value--;
            // The Slider does not go below its minimum, so health stops at zero and this check
            // fires on the killing hit.
            if (EnemyHealth.value <= 0)
            {
                // The explosion prefab and its sound are placed 1 unit above the boss.
                Instantiate(Resources.Load("ExplosionTank"), new Vector3((transform.position.x), (transform.position.y + 1), transform.position.z), Quaternion.Euler(0, 0, 0));

                Instantiate(Resources.Load("ExplosionSfx"), new Vector3((transform.position.x), (transform.position.y + 1), transform.position.z), Quaternion.Euler(0, 0, 0));
                // A flag left in PlayerPrefs for other scripts to read.
                PlayerPrefs.SetString("IsBigEnemyDestroyed", "Yes");
                // Raises the level of the defeated boss type so its next fight uses the next row
                // of Start's table, and names the boss that comes next.
                if (gameObject.name.Equals("BigEnemyTank1"))
                {
                    PlayerPrefs.SetInt("Tank1Level", PlayerPrefs.GetInt("Tank1Level") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank2");
                }
                else if (gameObject.name.Equals("BigEnemyTank2"))
                {
                    PlayerPrefs.SetInt("Tank2Level", PlayerPrefs.GetInt("Tank2Level") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Helicopter");
                }
                else if (gameObject.name.Equals("BigEnemyVan"))
                {
                    PlayerPrefs.SetInt("VanLevel", PlayerPrefs.GetInt("VanLevel") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank2");
                    // This second write replaces the first, so the value left for the van is
                    // "Tank1".
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank1");
                }

                // Random.Range with ints excludes the upper bound, giving 20 to 25.
                int RandomCoinCount = Random.Range(20, 26);
                // The loop includes the bound, so it spawns one more item than the count: 20 gives
                // 21 drops and 25 gives 26.
                for (int i = 0; i <= RandomCoinCount; i++)
                {
                    // Bands for one roll: up to 0.9 gives a coin (about 90%), up to 0.94 double
                    // bullet (4%), up to 0.96 magnet (2%), up to 0.98 TwoX (2%), and the rest
                    // health (2%).
                    float probability = Random.value;
                    if (probability <= 0.9f)
                    {
                        // Coins get a random height from 0 to 2 units above the boss so they do
                        // not stack on one spot. The other pickups spawn at the boss's own
                        // position.
                        Instantiate(Resources.Load("CoinP"), new Vector2(transform.position.x, Random.Range(transform.position.y, transform.position.y + 2)), Quaternion.Euler(0, 0, 0));
                    }
                    else if (probability <= 0.94f)
                    {
                        Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                    }
                    else if (probability <= 0.96f)
                    {
                        Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                    }
                    else if (probability <= 0.98f)
                    {
                        Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                    }
                    else
                    {
                        Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                    }
                }

                // Starts the coroutine on the pooling object itself, so it keeps running after
                // this boss is deactivated.
                EnemyVehiclePooling.instance.StartCoroutine("startinsvehicle");
                // Turns distance counting and the coin icon back on in PlayUi.
                playui.StopCountingDistance = false;
                playui.DistanceCoverText.enabled = true;
                playui.PlayCoinImageObj.SetActive(true);
                // Deactivating halts FireAfter, because Unity stops coroutines on an inactive
                // GameObject, and stops further trigger hits.
                gameObject.SetActive(false);
            }

        }
        else if (other.CompareTag("MBullet")) /// for Machine gun bullet destroy
        {
            BulletPooling.instance.DestroyMachineGunBulletToPooled(other.gameObject);
            // A machine-gun bullet removes 10 points, so a 300-health boss falls after 30 hits.
            EnemyHealth.value -= 10;
            // Same defeat sequence as the regular-bullet branch: explosion, progression, loot,
            // then handing play back.
            if (EnemyHealth.value <= 0)
            {
                Instantiate(Resources.Load("ExplosionTank"), new Vector3((transform.position.x), (transform.position.y + 1), transform.position.z), Quaternion.Euler(0, 0, 0));
               
                Instantiate(Resources.Load("ExplosionSfx"), new Vector3((transform.position.x), (transform.position.y + 1), transform.position.z), Quaternion.Euler(0, 0, 0));
                PlayerPrefs.SetString("IsBigEnemyDestroyed", "Yes");
                if (gameObject.name.Equals("BigEnemyTank1"))
                {
                    PlayerPrefs.SetInt("Tank1Level", PlayerPrefs.GetInt("Tank1Level") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank2");
                }
                else if (gameObject.name.Equals("BigEnemyTank2"))
                {
                    PlayerPrefs.SetInt("Tank2Level", PlayerPrefs.GetInt("Tank2Level") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Helicopter");
                }
                else if (gameObject.name.Equals("BigEnemyVan"))
                {
                    PlayerPrefs.SetInt("VanLevel", PlayerPrefs.GetInt("VanLevel") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank2");
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank1");
                }

                int RandomCoinCount = Random.Range(20, 26);
                for (int i = 0; i <= RandomCoinCount; i++)
                {
                    float probability = Random.value;
                    if (probability <= 0.9f)
                    {
                        Instantiate(Resources.Load("CoinP"), new Vector2(transform.position.x, Random.Range(transform.position.y, transform.position.y + 2)), Quaternion.Euler(0, 0, 0));
                    }
                    else if (probability <= 0.94f)
                    {
                        Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                    }
                    else if (probability <= 0.96f)
                    {
                        Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                    }
                    else if (probability <= 0.98f)
                    {
                        Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                    }
                    else
                    {
                        Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                    }
                }

                EnemyVehiclePooling.instance.StartCoroutine("startinsvehicle");
                playui.StopCountingDistance = false;
                playui.DistanceCoverText.enabled = true;
                playui.PlayCoinImageObj.SetActive(true);
                gameObject.SetActive(false);
            }

        }
        else if (other.CompareTag("DBullet")) /// for drone bullet destroy
        {
            BulletPooling.instance.DestroyDroneBulletToPooled(other.gameObject);
            // Drone damage grows by 1 for each pair of drone levels: levels 1–2 deal 2 and levels
            // 9–10 deal 6. Any other CurrentDrone value deals no damage but still uses up the
            // bullet.
            if(PlayerPrefs.GetInt("CurrentDrone") == 1 || PlayerPrefs.GetInt("CurrentDrone") == 2)
            {
                EnemyHealth.value -= 2;
            }else if (PlayerPrefs.GetInt("CurrentDrone") == 3 || PlayerPrefs.GetInt("CurrentDrone") == 4)
            {
                EnemyHealth.value -= 3;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 5 || PlayerPrefs.GetInt("CurrentDrone") == 6)
            {
                EnemyHealth.value -= 4;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 7 || PlayerPrefs.GetInt("CurrentDrone") == 8)
            {
                EnemyHealth.value -= 5;
            }
            else if (PlayerPrefs.GetInt("CurrentDrone") == 9 || PlayerPrefs.GetInt("CurrentDrone") == 10)
            {
                EnemyHealth.value -= 6;
            }
           
            // Same defeat sequence as the other two branches.
            if (EnemyHealth.value <= 0)
            {
                Instantiate(Resources.Load("ExplosionTank"), new Vector3((transform.position.x), (transform.position.y + 1), transform.position.z), Quaternion.Euler(0, 0, 0));
             
                Instantiate(Resources.Load("ExplosionSfx"), new Vector3((transform.position.x), (transform.position.y + 1), transform.position.z), Quaternion.Euler(0, 0, 0));
                PlayerPrefs.SetString("IsBigEnemyDestroyed", "Yes");
                if (gameObject.name.Equals("BigEnemyTank1"))
                {
                    PlayerPrefs.SetInt("Tank1Level", PlayerPrefs.GetInt("Tank1Level") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank2");
                }
                else if (gameObject.name.Equals("BigEnemyTank2"))
                {
                    PlayerPrefs.SetInt("Tank2Level", PlayerPrefs.GetInt("Tank2Level") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Helicopter");
                }
                else if (gameObject.name.Equals("BigEnemyVan"))
                {
                    PlayerPrefs.SetInt("VanLevel", PlayerPrefs.GetInt("VanLevel") + 1);
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank2");
                    PlayerPrefs.SetString("CurrentBigEnemy", "Tank1");
                }

                // Loot count and the bands match the other branches: 21 to 26 items, mostly coins.
                int RandomCoinCount = Random.Range(20, 26);
                for (int i = 0; i <= RandomCoinCount; i++)
                {
                    float probability = Random.value;
                    if (probability <= 0.9f)
                    {
                        Instantiate(Resources.Load("CoinP"), new Vector2(transform.position.x, Random.Range(transform.position.y, transform.position.y + 2)), Quaternion.Euler(0, 0, 0));
                    }
                    else if (probability <= 0.94f)
                    {
                        Instantiate(Resources.Load("DoubleBulletP"), transform.position, transform.rotation);
                    }
                    else if (probability <= 0.96f)
                    {
                        Instantiate(Resources.Load("MagnetP"), transform.position, transform.rotation);
                    }
                    else if (probability <= 0.98f)
                    {
                        Instantiate(Resources.Load("TwoX"), transform.position, transform.rotation);
                    }
                    else
                    {
                        Instantiate(Resources.Load("HealthP"), transform.position, transform.rotation);
                    }
                }

                // Resumes enemy traffic and the distance display, then removes the boss.
                EnemyVehiclePooling.instance.StartCoroutine("startinsvehicle");
                playui.StopCountingDistance = false;
                playui.DistanceCoverText.enabled = true;
                playui.PlayCoinImageObj.SetActive(true);
                gameObject.SetActive(false);
            }

        }

    }

}
