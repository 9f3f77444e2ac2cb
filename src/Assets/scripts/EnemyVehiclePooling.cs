/*
 * Keeps five fixed pools of enemy vehicles, one per lane, and cycles them so that each lane
 * carries at most one pooled vehicle spawned by this component at a time. Awake copies every
 * LaneData object into each lane and deactivates the copies, then starts either the tutorial on
 * PlayUi or the startinsvehicle coroutine. That coroutine spawns the first vehicle in each lane,
 * and from then on every DestroyVehicle call for a lane decides what comes next in it: another
 * vehicle, a road hurdle, or the big-enemy warning. Which vehicle is picked depends on the "Level"
 * PlayerPrefs value and the distance PlayUi reports. The boost methods switch
 * GameManager.BoostIsOn and tell every pooled vehicle about the change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyVehiclePooling : MonoBehaviour
{
    /// <summary>
    /// Source objects for the pools. Awake copies each entry once per lane, so index i of every
    /// lane list is a copy of LaneData[i]. InsVehicle only ever picks indices 0 to 3, so the order
    /// of the first four entries sets which vehicles appear at each difficulty.
    /// </summary>
    public GameObject[] LaneData;

    /// <summary>
    /// One pool per lane. Every object in Lane1List was placed at x -4.2, and lanes 2 to 5 use x
    /// -2.14, 0, 2.14 and 4.2. The same x values are passed again whenever a vehicle in that lane
    /// is reset or leaves boost mode.
    /// </summary>
    List<GameObject> Lane1List;
    List<GameObject> Lane2List;
    List<GameObject> Lane3List;
    List<GameObject> Lane4List;
    List<GameObject> Lane5List;

    /// <summary>
    /// Found once in Awake and read by almost every method for the distance covered, the tutorial
    /// coroutine and the warning UI, so a PlayUi must exist in the scene before Awake runs.
    /// </summary>
    private PlayUi playui;

    /// <summary>
    /// 1-based index of the pooled vehicle last spawned in each lane. InsVehicle writes it and
    /// DestroyVehicle reads it to deactivate that same object, so the two must stay paired per
    /// lane. It is 0 until the lane's first spawn.
    /// </summary>
    int L1CurrentVehicle;
    int L2CurrentVehicle;
    int L3CurrentVehicle;
    int L4CurrentVehicle;
    int L5CurrentVehicle;

    /// <summary>
    /// Set once per component lifetime by the first DestroyVehicle call on a level divisible by 3,
    /// so the IsEnemyActive check below runs at most once per run of this object.
    /// </summary>
    [HideInInspector]
    public bool IsBigEnemyActivated;

    /// <summary>
    /// Set in Awake. If more than one of these components exists, the last one to wake is the one
    /// stored here.
    /// </summary>
    public static EnemyVehiclePooling instance;

    /// <summary>
    /// Big enemy objects. ActiveBigEnemy switches on the one named by the "CurrentBigEnemy"
    /// PlayerPrefs value, and DestroyVehicle checks activeInHierarchy on the same one before
    /// showing its warning.
    /// </summary>
    public GameObject BigEnemyTank1;
    public GameObject BigEnemyTank2;
    public GameObject BigEnemyHeli;
    public GameObject BigEnemyVan;

    /// <summary>
    /// Builds all five pools before any vehicle is spawned, because both startinsvehicle and
    /// InsVehicle index into the lane lists.
    /// </summary>
    private void Awake()
    {
        instance = this;
        // Cached here because later methods read playui without checking for null.
        playui = FindObjectOfType(typeof(PlayUi)) as PlayUi;
        Lane1List = new List<GameObject>();
        Lane2List = new List<GameObject>();
        Lane3List = new List<GameObject>();
        Lane4List = new List<GameObject>();
        Lane5List = new List<GameObject>();
        // Each copy is placed at the top of its lane (y 15), passed the same coordinates through
        // ResetMe, and then deactivated, so the pool starts with nothing visible. The four loops
        // below repeat this for lanes 2 to 5 with their own x values.
        foreach (GameObject vehicle in LaneData)
        {
            GameObject gameobject = (GameObject)Instantiate(vehicle);
            gameobject.transform.position = new Vector2(-4.2f, 15);
            gameobject.GetComponent<EnemyVehicle>().ResetMe(-4.2f, 15);
            gameobject.SetActive(false);
            Lane1List.Add(gameobject);
        }
        foreach (GameObject vehicle in LaneData)
        {
            GameObject gameobject = (GameObject)Instantiate(vehicle);
            gameobject.transform.position = new Vector2(-2.14f, 15);
            gameobject.GetComponent<EnemyVehicle>().ResetMe(-2.14f, 15);
            gameobject.SetActive(false);
            Lane2List.Add(gameobject);
        }
        foreach (GameObject vehicle in LaneData)
        {
            GameObject gameobject = (GameObject)Instantiate(vehicle);
            gameobject.transform.position = new Vector2(0, 15);
            gameobject.GetComponent<EnemyVehicle>().ResetMe(0, 15);
            gameobject.SetActive(false);
            Lane3List.Add(gameobject);
        }
        foreach (GameObject vehicle in LaneData)
        {
            GameObject gameobject = (GameObject)Instantiate(vehicle);
            gameobject.transform.position = new Vector2(2.14f, 15);
            gameobject.GetComponent<EnemyVehicle>().ResetMe(2.14f, 15);
            gameobject.SetActive(false);
            Lane4List.Add(gameobject);
        }
        foreach (GameObject vehicle in LaneData)
        {
            GameObject gameobject = (GameObject)Instantiate(vehicle);
            gameobject.transform.position = new Vector2(4.2f, 15);
            gameobject.GetComponent<EnemyVehicle>().ResetMe(4.2f, 15);
            gameobject.SetActive(false);
            Lane5List.Add(gameobject);
        }

        // Runs after all five lanes have been copied. From here on, the lane lists hold the only
        // vehicle objects this component spawns.
        foreach (GameObject vehicle in LaneData)
        {
            Destroy(vehicle);
        }

        // PlayerPrefs.GetString returns an empty string for a missing key. In that case the check
        // fails and normal spawning starts.
        if (PlayerPrefs.GetString("IsPlayTutorial").Equals("Yes"))
        {
            playui.StartCoroutine("PlayTutorial");
        }
        else
        {
            // Starting a coroutine by string needs the method name to match exactly, so renaming
            // startinsvehicle breaks this call without a compiler error.
            StartCoroutine("startinsvehicle");
        }

    }

    /// <summary>
    /// Spawns one vehicle in every lane, one second apart, so the first wave arrives staggered
    /// rather than as a wall. After this, each lane respawns only through DestroyVehicle.
    /// </summary>
    public IEnumerator startinsvehicle()
    {
        int[] RandomLaneNumberForStart = new int[5];
        // Random.value falls in the range 0 to 1 and chooses one of four fixed lane orders, each
        // using every lane exactly once. Example: ran = 0.6 fails the 0.25 and 0.5 checks and
        // passes 0.75, so lanes spawn in the order 5, 3, 4, 2, 1, at 1, 2, 3, 4 and 5 seconds.
        float ran = Random.value;
        if (ran <= 0.25f)
        {
            RandomLaneNumberForStart[0] = 4;
            RandomLaneNumberForStart[1] = 2;
            RandomLaneNumberForStart[2] = 5;
            RandomLaneNumberForStart[3] = 1;
            RandomLaneNumberForStart[4] = 3;
        }
        else if (ran <= 0.5f)
        {
            RandomLaneNumberForStart[0] = 1;
            RandomLaneNumberForStart[1] = 2;
            RandomLaneNumberForStart[2] = 4;
            RandomLaneNumberForStart[3] = 3;
            RandomLaneNumberForStart[4] = 5;
        }
        else if (ran <= 0.75f)
        {
            RandomLaneNumberForStart[0] = 5;
            RandomLaneNumberForStart[1] = 3;
            RandomLaneNumberForStart[2] = 4;
            RandomLaneNumberForStart[3] = 2;
            RandomLaneNumberForStart[4] = 1;
        }
        else
        {
            RandomLaneNumberForStart[0] = 2;
            RandomLaneNumberForStart[1] = 1;
            RandomLaneNumberForStart[2] = 3;
            RandomLaneNumberForStart[3] = 5;
            RandomLaneNumberForStart[4] = 4;
        }
        // The wait comes before each spawn, so even the first vehicle appears only after one
        // second.
        for (int i = 0; i < RandomLaneNumberForStart.Length; i++)
        {
            yield return new WaitForSeconds(1);
            InsVehicle(RandomLaneNumberForStart[i]);
        }
    }
    /// <summary>
    /// Picks and activates a pooled vehicle for one lane. It first sets the lane's cap, the highest
    /// 1-based index allowed, from the level group and the distance covered. It then draws a random
    /// index from 1 to that cap and stores it in the lane's current-vehicle field. A lanenumber
    /// outside 1 to 5 changes nothing.
    /// </summary>
    private void InsVehicle(int lanenumber)
    {
        // Levels 1 to 3 use caps of 1 then 2, levels 4 to 6 use 2 then 3, and levels 7 to 9 use 3
        // then 4. The first cap applies up to a distance of 1000, and above that the second cap
        // applies (the 1000 to 2000 band and the band beyond it give the same value). Example:
        // level 5 at distance 1500 gives a cap of 3.
        if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 3)
        {
            if (playui.RunTimeDistanceCover() <= 1000)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 1;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 1;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 1;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 1;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 1;
                }
            }
            else if (playui.RunTimeDistanceCover() <= 2000)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 2;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 2;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 2;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 2;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 2;
                }
            }
            else
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 2;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 2;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 2;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 2;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 2;
                }
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 4 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 6)
        {
            if (playui.RunTimeDistanceCover() <= 1000)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 2;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 2;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 2;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 2;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 2;
                }
            }
            else if (playui.RunTimeDistanceCover() <= 2000)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 3;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 3;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 3;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 3;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 3;
                }
            }
            else
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 3;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 3;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 3;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 3;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 3;
                }
            }
        }
        else if (PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 9)
        {
            if (playui.RunTimeDistanceCover() <= 1000)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 3;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 3;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 3;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 3;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 3;
                }
            }
            else if (playui.RunTimeDistanceCover() <= 2000)
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 4;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 4;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 4;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 4;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 4;
                }
            }
            else
            {
                if (lanenumber == 1)
                {
                    L1CurrentVehicle = 4;
                }
                else if (lanenumber == 2)
                {
                    L2CurrentVehicle = 4;
                }
                else if (lanenumber == 3)
                {
                    L3CurrentVehicle = 4;
                }
                else if (lanenumber == 4)
                {
                    L4CurrentVehicle = 4;
                }
                else if (lanenumber == 5)
                {
                    L5CurrentVehicle = 4;
                }
            }
        }
        else
        {
            // Any level outside 1 to 9 gets a cap of 4 at every distance. This includes 0, which
            // PlayerPrefs.GetInt returns when "Level" is unset.
            if (lanenumber == 1)
            {
                L1CurrentVehicle = 4;
            }
            else if (lanenumber == 2)
            {
                L2CurrentVehicle = 4;
            }
            else if (lanenumber == 3)
            {
                L3CurrentVehicle = 4;
            }
            else if (lanenumber == 4)
            {
                L4CurrentVehicle = 4;
            }
            else if (lanenumber == 5)
            {
                L5CurrentVehicle = 4;
            }
        }
        // The integer overload of Random.Range excludes its upper bound, so Range(1, cap + 1)
        // returns 1 to cap. Example: a cap of 3 draws 1, 2 or 3, which reads list indices 0 to 2.
        // This is why lower caps keep later LaneData entries out of play.
        if (lanenumber == 1)
        {
            L1CurrentVehicle = Random.Range(1, L1CurrentVehicle + 1);
        }
        else if (lanenumber == 2)
        {
            L2CurrentVehicle = Random.Range(1, L2CurrentVehicle + 1);
        }
        else if (lanenumber == 3)
        {
            L3CurrentVehicle = Random.Range(1, L3CurrentVehicle + 1);
        }
        else if (lanenumber == 4)
        {
            L4CurrentVehicle = Random.Range(1, L4CurrentVehicle + 1);
        }
        else if (lanenumber == 5)
        {
            L5CurrentVehicle = Random.Range(1, L5CurrentVehicle + 1);
        }
        // The list index is the stored value minus one. ResetMe is given the same lane coordinates
        // used in Awake, so a reused object restarts from the top of its own lane.
        if (lanenumber == 1)
        {
            Lane1List[L1CurrentVehicle - 1].SetActive(true);
            Lane1List[L1CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(-4.2f, 15);
        }
        else if (lanenumber == 2)
        {
            Lane2List[L2CurrentVehicle - 1].SetActive(true);
            Lane2List[L2CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(-2.14f, 15);
        }
        else if (lanenumber == 3)
        {
            Lane3List[L3CurrentVehicle - 1].SetActive(true);
            Lane3List[L3CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(0, 15);
        }
        else if (lanenumber == 4)
        {
            Lane4List[L4CurrentVehicle - 1].SetActive(true);
            Lane4List[L4CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(2.14f, 15);
        }
        else if (lanenumber == 5)
        {
            Lane5List[L5CurrentVehicle - 1].SetActive(true);
            Lane5List[L5CurrentVehicle - 1].GetComponent<EnemyVehicle>().ResetMe(4.2f, 15);
        }
    }

    /// <summary>
    /// Called with a lane number when that lane's vehicle is done. It deactivates the vehicle
    /// recorded for the lane, updates the big-enemy PlayerPrefs flags, and then either refills the
    /// lane (a vehicle or a hurdle) or starts the big-enemy sequence.
    /// </summary>
    public void DestroyVehicle(int lanenumber)
    {
        // Relies on InsVehicle having set this lane's index earlier. The index still points to the
        // object activated last in this lane.
        if (lanenumber == 1)
        {
            Lane1List[L1CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 2)
        {
            Lane2List[L2CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 3)
        {
            Lane3List[L3CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 4)
        {
            Lane4List[L4CurrentVehicle - 1].SetActive(false);
        }
        else if (lanenumber == 5)
        {
            Lane5List[L5CurrentVehicle - 1].SetActive(false);
        }
        // Levels that are multiples of 3 are the ones where a big enemy can appear. Note that an
        // unset "Level" reads as 0, which also passes this check.
        if (PlayerPrefs.GetInt("Level") % 3 == 0)
        {
            if (!IsBigEnemyActivated)
            {
                // Setting the flag first makes this block run only once. IsEnemyActive is switched
                // to "Yes" only if the enemy has not been destroyed and is not already marked
                // active.
                IsBigEnemyActivated = true;
                if (PlayerPrefs.GetString("IsBigEnemyDestroyed").Equals("No"))
                {
                    if (PlayerPrefs.GetString("IsEnemyActive").Equals("No"))
                    {
                        PlayerPrefs.SetString("IsEnemyActive", "Yes");
                    }
                }
            }
        }
        else
        {
            // On all other levels, the destroyed marker is cleared on every call so it does not
            // carry over to the next big-enemy level.
            PlayerPrefs.SetString("IsBigEnemyDestroyed", "No");
        }
        // Normal lane refill happens if any one of these holds: the distance covered is 1000 or
        // less, the big enemy is marked destroyed, or no big enemy is marked active. Otherwise the
        // call falls through to the big-enemy branch.
        if (playui.RunTimeDistanceCover() <= 1000 || PlayerPrefs.GetString("IsBigEnemyDestroyed").Equals("Yes") || PlayerPrefs.GetString("IsEnemyActive").Equals("No"))
        {
            // Example: a roll of 0.93 is above 0.9, so instead of a vehicle the lane gets a hurdle
            // (or a vehicle if boost is on). On average, about one refill in ten takes this route.
            float RemainingGap = Random.value;
            if (RemainingGap <= 0.9f)
            {
                InsVehicle(lanenumber);
            }
            else
            {
                // Hurdles are never placed while boosting. In that case the lane is refilled with
                // a vehicle as usual.
                if (!GameManager.BoostIsOn)
                {
                    Debug.Log("What The " + RemainingGap);
                    if (GameManager.CurrentRoad == 1)
                    {
                        // The hurdle prefab is loaded by name from Resources to match
                        // GameManager.CurrentRoad (1, 2 or 3). It is placed in this lane's x
                        // column higher up than a vehicle spawn: on road 1 at y 50, 50, 50, 45 and
                        // 40 for lanes 1 to 5, and at y 40 on roads 2 and 3. For any other road
                        // value nothing is created. On this path no vehicle is spawned in the lane
                        // by this call.
                        if (lanenumber == 1)
                        {
                            Instantiate(Resources.Load("AsphaltHurdle"), new Vector3(-4.2f, 50), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 2)
                        {
                            Instantiate(Resources.Load("AsphaltHurdle"), new Vector3(-2.14f, 50), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 3)
                        {
                            Instantiate(Resources.Load("AsphaltHurdle"), new Vector3(0, 50), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 4)
                        {
                            Instantiate(Resources.Load("AsphaltHurdle"), new Vector3(2.14f, 45), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 5)
                        {
                            Instantiate(Resources.Load("AsphaltHurdle"), new Vector3(4.2f, 40), Quaternion.Euler(0, 0, 0));
                        }
                    }
                    else if (GameManager.CurrentRoad == 2)
                    {
                        if (lanenumber == 1)
                        {
                            Instantiate(Resources.Load("OffroadHurdle"), new Vector3(-4.2f, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 2)
                        {
                            Instantiate(Resources.Load("OffroadHurdle"), new Vector3(-2.14f, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 3)
                        {
                            Instantiate(Resources.Load("OffroadHurdle"), new Vector3(0, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 4)
                        {
                            Instantiate(Resources.Load("OffroadHurdle"), new Vector3(2.14f, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 5)
                        {
                            Instantiate(Resources.Load("OffroadHurdle"), new Vector3(4.2f, 40), Quaternion.Euler(0, 0, 0));
                        }
                    }
                    else if (GameManager.CurrentRoad == 3)
                    {
                        if (lanenumber == 1)
                        {
                            Instantiate(Resources.Load("SnowHurdle"), new Vector3(-4.2f, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 2)
                        {
                            Instantiate(Resources.Load("SnowHurdle"), new Vector3(-2.14f, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 3)
                        {
                            Instantiate(Resources.Load("SnowHurdle"), new Vector3(0, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 4)
                        {
                            Instantiate(Resources.Load("SnowHurdle"), new Vector3(2.14f, 40), Quaternion.Euler(0, 0, 0));
                        }
                        else if (lanenumber == 5)
                        {
                            Instantiate(Resources.Load("SnowHurdle"), new Vector3(4.2f, 40), Quaternion.Euler(0, 0, 0));
                        }
                    }
                }
                else
                {
                    InsVehicle(lanenumber);
                }
            }
        }
        else
        {
            // Big-enemy branch. While not boosting, the lane is not refilled here. It shows the
            // warning and schedules the enemy instead. While boosting, the lane just gets another
            // vehicle.
            if (!GameManager.BoostIsOn)
            {
                if (PlayerPrefs.GetString("IsEnemyActive").Equals("Yes"))
                {
                    // Once the warning panel is active, later calls from other lanes skip this
                    // block, so only one ActiveBigEnemy call is scheduled per warning.
                    if (!playui.IncomingDanger.activeInHierarchy)
                    {
                        // ActiveBigEnemy runs 3 seconds later, giving the warning panel time to
                        // show first. Invoke takes the method name as a string, so renaming
                        // ActiveBigEnemy breaks it silently.
                        Invoke("ActiveBigEnemy", 3f);

                        // Each case shows the warning only if that enemy object is not already
                        // active. The label text joins a display name with the matching level
                        // value from PlayerPrefs.
                        if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank1"))
                        {
                            if (!BigEnemyTank1.activeInHierarchy)
                            {
                                OnBigEnemyImage("Tank1");
                                playui.IncomingDangerEnemyLevelText.text = "Battle Tank Level " + PlayerPrefs.GetInt("Tank1Level").ToString();
                                playui.IncomingDanger.SetActive(true);
                            }
                        }
                        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank2"))
                        {
                            if (!BigEnemyTank2.activeInHierarchy)
                            {
                                OnBigEnemyImage("Tank2");
                                playui.IncomingDangerEnemyLevelText.text = "Fighting Tank Level " + PlayerPrefs.GetInt("Tank2Level").ToString();
                                playui.IncomingDanger.SetActive(true);
                            }
                        }
                        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Helicopter"))
                        {
                            // The PlayerPrefs value here is "Helicopter" but OnBigEnemyImage
                            // expects "Heli", so the two strings must be kept in step separately.
                            if (!BigEnemyHeli.activeInHierarchy)
                            {
                                OnBigEnemyImage("Heli");
                                playui.IncomingDangerEnemyLevelText.text = "Chooper Level " + PlayerPrefs.GetInt("HelicopterLevel").ToString();
                                playui.IncomingDanger.SetActive(true);
                            }
                        }
                        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Van"))
                        {
                            if (!BigEnemyVan.activeInHierarchy)
                            {
                                OnBigEnemyImage("Van");
                                playui.IncomingDangerEnemyLevelText.text = "Military Van Level " + PlayerPrefs.GetInt("VanLevel").ToString();
                                playui.IncomingDanger.SetActive(true);
                            }
                        }
                        // These three lines run whenever the warning block is entered, even if no
                        // enemy case matched. They stop the distance counter and hide the distance
                        // and coin UI while the big enemy is pending.
                        playui.StopCountingDistance = true;
                        playui.DistanceCoverText.enabled = false;
                        playui.PlayCoinImageObj.SetActive(false);
                    }
                }
            }
            else
            {
                InsVehicle(lanenumber);
            }
        }

    }
    /// <summary>
    /// Reads "CurrentBigEnemy" again when it fires, so the value current at that moment decides
    /// which object is activated. Each activeInHierarchy check stops an already-running enemy from
    /// being switched on twice.
    /// </summary>
    private void ActiveBigEnemy()
    {
        if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank1"))
        {
            if (!BigEnemyTank1.activeInHierarchy)
            {
                BigEnemyTank1.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Tank2"))
        {
            if (!BigEnemyTank2.activeInHierarchy)
            {
                BigEnemyTank2.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Helicopter"))
        {
            if (!BigEnemyHeli.activeInHierarchy)
            {
                BigEnemyHeli.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetString("CurrentBigEnemy").Equals("Van"))
        {
            if (!BigEnemyVan.activeInHierarchy)
            {
                BigEnemyVan.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Shows exactly one of PlayUi's four warning images and hides the rest. An unmatched name
    /// leaves all four unchanged.
    /// </summary>
    private void OnBigEnemyImage(string bigenemy)
    {
        if (bigenemy.Equals("Tank1"))
        {
            playui.Tank1.SetActive(true);
            playui.Tank2.SetActive(false);
            playui.Heli.SetActive(false);
            playui.Van.SetActive(false);
        }
        else if (bigenemy.Equals("Tank2"))
        {
            playui.Tank1.SetActive(false);
            playui.Tank2.SetActive(true);
            playui.Heli.SetActive(false);
            playui.Van.SetActive(false);
        }
        else if (bigenemy.Equals("Heli"))
        {
            playui.Tank1.SetActive(false);
            playui.Tank2.SetActive(false);
            playui.Heli.SetActive(true);
            playui.Van.SetActive(false);
        }
        else if (bigenemy.Equals("Van"))
        {
            playui.Tank1.SetActive(false);
            playui.Tank2.SetActive(false);
            playui.Heli.SetActive(false);
            playui.Van.SetActive(true);
        }
    }
    /// <summary>
    /// Sets the static boost flag first, so DestroyVehicle calls made during the loop already see
    /// boost as on. Then it calls Boosting on every pooled vehicle in all five lanes, active or
    /// not.
    /// </summary>
    public void SpeedingUp()
    {
        GameManager.BoostIsOn = true;
        foreach (GameObject gameobject in Lane1List)
        {
            gameobject.GetComponent<EnemyVehicle>().Boosting();
        }
        foreach (GameObject gameobject in Lane2List)
        {
            gameobject.GetComponent<EnemyVehicle>().Boosting();
        }
        foreach (GameObject gameobject in Lane3List)
        {
            gameobject.GetComponent<EnemyVehicle>().Boosting();
        }
        foreach (GameObject gameobject in Lane4List)
        {
            gameobject.GetComponent<EnemyVehicle>().Boosting();
        }
        foreach (GameObject gameobject in Lane5List)
        {
            gameobject.GetComponent<EnemyVehicle>().Boosting();
        }
    }
    /// <summary>
    /// Clears the boost flag and calls NotBoosting on every pooled vehicle. Each lane passes the
    /// same x and y 15 it uses for ResetMe, so the vehicles are given their own lane's coordinates.
    /// </summary>
    public void SpeedingNormal()
    {
        GameManager.BoostIsOn = false;
        foreach (GameObject gameobject in Lane1List)
        {
            gameobject.GetComponent<EnemyVehicle>().NotBoosting(-4.2f, 15);
        }
        foreach (GameObject gameobject in Lane2List)
        {
            gameobject.GetComponent<EnemyVehicle>().NotBoosting(-2.14f, 15);
        }
        foreach (GameObject gameobject in Lane3List)
        {
            gameobject.GetComponent<EnemyVehicle>().NotBoosting(0, 15);
        }
        foreach (GameObject gameobject in Lane4List)
        {
            gameobject.GetComponent<EnemyVehicle>().NotBoosting(2.14f, 15);
        }
        foreach (GameObject gameobject in Lane5List)
        {
            gameobject.GetComponent<EnemyVehicle>().NotBoosting(4.2f, 15);
        }
    }
}
