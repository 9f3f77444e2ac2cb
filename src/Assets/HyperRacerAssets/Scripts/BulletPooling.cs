/*
 * Keeps pools of inactive regular, machine-gun and drone bullet objects so shooting code can reuse
 * them instead of making a new object for every shot. Awake publishes the component through the
 * static instance. Start fills each pool once, building it only when the matching PlayerPrefs
 * upgrade is present. The Get methods hand out the first inactive object in a list, optionally
 * growing the list up to a cap. The Destroy methods only deactivate an object, which makes it
 * available to the next Get.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletPooling : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it is ready before any Start runs. A later pooling instance would replace
    /// it.
    /// </summary>
    public static BulletPooling instance;

    public int BulletsAmount;
    public bool isPoolGrow;
    /// <summary>
    /// Cap on the total list size, not on how many objects are added past the initial pool.
    /// </summary>
    public int maxGrowAmount;
    List<GameObject> RegulerBulletToPooledsList;
    GameObject tempGameObject;
    public int MachineGunBulletsAmount;
    public bool isPoolGrowMachineGun;
    public int MachineGunmaxGrowAmount;
    List<GameObject> MachineGunBulletToPooledsList;
    GameObject MachineGuntempGameObject;
    public int DroneBulletsAmount;
    public bool isPoolGrowDrone;
    public int DronemaxGrowAmount;
    List<GameObject> DroneBulletToPooledsList;
    GameObject DronetempGameObject;
    public Sprite YellowBulletSprite;
    public Sprite BlueBulletSprite;
    public Sprite GreenBulletSprite;
    public Sprite RedBulletSprite;
    /// <summary>
    /// Derived in Start from the stored main weapon upgrade. It selects the bullet sprite.
    /// </summary>
    private int CurrentBullet = 1;
   
    PlayUi ui;



    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {


        // The upgrade is offset by one: an upgrade of 6 gives 5, which picks the blue sprite. The
        // regular pool is built only for results 1 to 10. Otherwise the list stays null.
        CurrentBullet = PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1;
        if (CurrentBullet >= 1 && CurrentBullet <= 10)
        {
            // Doubles the inspector amount, so a value of 20 pools 40 regular bullets.
            BulletsAmount += BulletsAmount;
            RegulerBulletToPooledsList = new List<GameObject>();
            for (int i = 0; i < BulletsAmount; i++)
            {
                tempGameObject = (GameObject)Instantiate(Resources.Load("RegularBullet"));
               // Colours cycle in threes after yellow: 2, 5, 8 blue; 3, 6, 9 green; 4, 7, 10 red.
               if (CurrentBullet == 1)
                {
                    tempGameObject.GetComponent<SpriteRenderer>().sprite = YellowBulletSprite;
                }
                else if (CurrentBullet == 2||CurrentBullet == 5||CurrentBullet ==8)
                {
                    tempGameObject.GetComponent<SpriteRenderer>().sprite = BlueBulletSprite;
                }
                else if (CurrentBullet == 3 || CurrentBullet == 6 || CurrentBullet == 9)
                {
                    tempGameObject.GetComponent<SpriteRenderer>().sprite = GreenBulletSprite;
                }
                else if (CurrentBullet == 4 || CurrentBullet == 7 || CurrentBullet == 10)
                {
                    tempGameObject.GetComponent<SpriteRenderer>().sprite = RedBulletSprite;
                }
                // Objects are stored inactive. An inactive object counts as free in the Get
                // methods.
                tempGameObject.SetActive(false);
                RegulerBulletToPooledsList.Add(tempGameObject);

            }
        }
        

        // The machine-gun pool exists only when this flag is exactly "Yes".
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("Yes"))
        {

            MachineGunBulletToPooledsList = new List<GameObject>();
            for (int i = 0; i < MachineGunBulletsAmount; i++)
            {
                MachineGuntempGameObject = (GameObject)Instantiate(Resources.Load("MachineGunBullet"));
                MachineGuntempGameObject.SetActive(false);
                MachineGunBulletToPooledsList.Add(MachineGuntempGameObject);

            }
        }

        // The drone pool is created for any non-zero drone level. All drone bullets share the
        // green sprite.
        if (PlayerPrefs.GetInt("CurrentDrone") != 0)
        {

            DroneBulletToPooledsList = new List<GameObject>();
            for (int i = 0; i < DroneBulletsAmount; i++)
            {
                DronetempGameObject = (GameObject)Instantiate(Resources.Load("DroneBullet"));
                DronetempGameObject.GetComponent<SpriteRenderer>().sprite = GreenBulletSprite;
                DronetempGameObject.SetActive(false);
                DroneBulletToPooledsList.Add(DronetempGameObject);

            }
        }


        



    }

    /// <summary>
    /// Returns the first inactive regular bullet without activating it; the caller places and
    /// activates it. If every bullet is active, it grows the pool when allowed and below
    /// maxGrowAmount. Otherwise it returns null, so callers must handle a missing bullet.
    /// </summary>
    public GameObject GetRegulerBulletToPooled()
    {
        
        for (int i = 0; i < RegulerBulletToPooledsList.Count; i++)
        {
            if (!RegulerBulletToPooledsList[i].activeInHierarchy)
            {
                return RegulerBulletToPooledsList[i];
            }
        }

        if (isPoolGrow && RegulerBulletToPooledsList.Count < maxGrowAmount)
        {
            // A grown bullet is not recoloured and is returned in the prefab's own active state.
            tempGameObject = (GameObject)Instantiate(Resources.Load("RegularBullet"));
            RegulerBulletToPooledsList.Add(tempGameObject);

            return tempGameObject;
        }

        return null;
    }

    /// <summary>
    /// Deactivating the bullet is all it takes to return it to the pool; it is never destroyed.
    /// </summary>
    public void DestroyRegulerBulletToPooled(GameObject go)
    {

        go.SetActive(false);

    }

    /// <summary>
    /// Same search-then-grow rule as the regular pool, capped by MachineGunmaxGrowAmount. It relies
    /// on the list built in Start when the top gun is upgraded.
    /// </summary>
    public GameObject GetMachineGunBulletToPooled()
    {
        
        for (int i = 0; i < MachineGunBulletToPooledsList.Count; i++)
        {
            if (!MachineGunBulletToPooledsList[i].activeInHierarchy)
            {
                return MachineGunBulletToPooledsList[i];
            }
        }

        if (isPoolGrowMachineGun && MachineGunBulletToPooledsList.Count < MachineGunmaxGrowAmount)
        {
            MachineGuntempGameObject = (GameObject)Instantiate(Resources.Load("MachineGunBullet"));
            MachineGunBulletToPooledsList.Add(MachineGuntempGameObject);

            return MachineGuntempGameObject;
        }

        return null;
    }

    /// <summary>
    /// Only deactivates the bullet, which frees it for reuse.
    /// </summary>
    public void DestroyMachineGunBulletToPooled(GameObject go)
    {

        go.SetActive(false);

    }

    /// <summary>
    /// Same search-then-grow rule, capped by DronemaxGrowAmount. The list exists only when a drone
    /// was set when Start ran.
    /// </summary>
    public GameObject GetDroneBulletToPooled()
    {

        for (int i = 0; i < DroneBulletToPooledsList.Count; i++)
        {
            if (!DroneBulletToPooledsList[i].activeInHierarchy)
            {
                return DroneBulletToPooledsList[i];
            }
        }

        if (isPoolGrowDrone && DroneBulletToPooledsList.Count < DronemaxGrowAmount)
        {
            DronetempGameObject = (GameObject)Instantiate(Resources.Load("DroneBullet"));
            DroneBulletToPooledsList.Add(DronetempGameObject);

            return DronetempGameObject;
        }

        return null;
    }

    /// <summary>
    /// Only deactivates the bullet, which frees it for reuse.
    /// </summary>
    public void DestroyDroneBulletToPooled(GameObject go)
    {

        go.SetActive(false);

    }



}
