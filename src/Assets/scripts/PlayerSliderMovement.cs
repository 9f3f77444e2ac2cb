/*
 * Turns a UI slider into both the steering control and the trigger for the player. While a finger
 * is down, each slider change goes to PlayerManager as a movement delta, and repeating invokes
 * spawn pooled bullets around the player's position. OnDown starts fire loops chosen from upgrade
 * settings that Start reads once, and OnUp cancels the same loops, so Start must run first and the
 * two handlers must stay paired. Time runs at full speed while pressed and at 0.4 when released,
 * and BulletShootsCo briefly sets BulletShoots to 2, which each volley reads on every tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
/// <summary>
/// Needs a Slider and an AudioSource on the same GameObject, since Start reads both with
/// GetComponent.
/// </summary>
public class PlayerSliderMovement : MonoBehaviour {

    private Slider PlayerMovementSlider;
    private PlayerManager playermanager;
    private Animator ChildCarAnimator;
    private float origion;
    /// <summary>
    /// Last movement delta handed to PlayerManager.PlayerPosition.
    /// </summary>
    private float sender;
    /// <summary>
    /// Slider value at the previous movement step; each OnChe measures the move from here.
    /// </summary>
    private float old;
    /// <summary>
    /// Gates OnChe so that slider changes move the player only between OnDown and OnUp.
    /// </summary>
    private bool touched;
    private bool next;
    private AudioSource FireAudio;
    public AudioClip BulletClip;
    public AudioClip MachinegunClip;
    /// <summary>
    /// Stops a second OnDown without an OnUp from stacking another set of repeating invokes.
    /// </summary>
    private bool IsPressed;
    private bool IsSideWeaponUnlocked = false;
    private bool IsTopGunUnLocked = false;
    private bool IsDrone = false;
    private Transform dronefordronebulletposition;
    public bool slow;
    /// <summary>
    /// Seconds of game time that BulletShootsCo keeps doubled volleys on; Start overwrites it from
    /// the upgrade level.
    /// </summary>
    float doublebulletstime = 4;
    /// <summary>
    /// 1 for normal volleys, 2 while doubled; in the volley methods any other value fires only the
    /// side guns.
    /// </summary>
    int BulletShoots = 1;
    /// <summary>
    /// Main weapon tier, stored as the upgrade level minus one; OnDown maps 1–4 to DoubleFiring and
    /// 5–10 to FourFiring.
    /// </summary>
    int CurrentWeapon = 1;

    void Start () {
        PlayerMovementSlider = GetComponent<Slider>();
        // The slider range is symmetric around zero. PlayerPrefs.GetFloat returns 0 for a missing
        // key, which gives a range of 0..0 and a slider that cannot move.
        PlayerMovementSlider.minValue = -PlayerPrefs.GetFloat("Sensitivity");
        PlayerMovementSlider.maxValue = PlayerPrefs.GetFloat("Sensitivity");
        PlayerMovementSlider.value = 0;

        // PlayerManager must exist in the scene, and the car animator is taken from its children.
        playermanager = (PlayerManager)FindObjectOfType(typeof(PlayerManager));
        ChildCarAnimator = playermanager.gameObject.GetComponentInChildren<Animator>();

        FireAudio = GetComponent<AudioSource>();
        // The drone transform is looked up only when a drone is equipped; DroneFiring reads it and
        // is scheduled only when IsDrone is true.
        if (PlayerPrefs.GetInt("CurrentDrone") != 0)
        {
            dronefordronebulletposition = GameObject.FindGameObjectWithTag("Drone").transform;
            IsDrone = true;
        }
        else
        {
            IsDrone = false;
        }
        // A stored level of 6 gives tier 5 and FourFiring. A missing key gives -1, which matches
        // no branch in OnDown, so no main gun fires.
        CurrentWeapon = PlayerPrefs.GetInt("CurrentMainWeaponUpgrade") - 1;
        // Only the exact string "Yes" unlocks the side guns; any other value leaves them off.
        if (PlayerPrefs.GetString("IsSideWeaponUpgraded").Equals("Yes"))
        {
            IsSideWeaponUnlocked = true;
        }
        if (PlayerPrefs.GetString("IsTopGunUpgraded").Equals("Yes"))
        {
            IsTopGunUnLocked = true;
        }
        // An upgrade level of 1 gives 3 seconds of doubled bullets.
        doublebulletstime = PlayerPrefs.GetInt("CurrentDoubleBulletsPickupUpgrade") + 2;
    }

   

    public void OnDown()
    {
        // Restores normal speed as soon as the player touches, undoing the 0.4 slow motion that
        // OnUp sets.
        Time.timeScale = 1;
        if (!IsPressed)
        {
            IsPressed = true;
            touched = true;

            // Both baselines reset to the current value, so the first OnChe delta is measured from
            // where the finger went down rather than from the last release.
            old = PlayerMovementSlider.value;
            origion = PlayerMovementSlider.value;
            ChildCarAnimator.SetBool("IsTapped", true);
            if (CurrentWeapon == 1 || CurrentWeapon == 2 || CurrentWeapon == 3 || CurrentWeapon == 4)
            {
                // At timeScale 1 this fires about ten volleys a second; InvokeRepeating runs on
                // scaled time, so the intervals stretch whenever timeScale drops.
                InvokeRepeating("DoubleFiring", 0.1f, 0.1f);
            }else if (CurrentWeapon == 5 || CurrentWeapon == 6|| CurrentWeapon == 7)
            {
                // Tiers 5–7 and 8–10 both use FourFiring. OnUp repeats this same split, so a new
                // tier must be added to both methods or its invoke is never cancelled.
                InvokeRepeating("FourFiring", 0.1f, 0.1f);
            }else if (CurrentWeapon == 8 || CurrentWeapon == 9 || CurrentWeapon == 10)
            {
                InvokeRepeating("FourFiring", 0.1f, 0.1f);
            }
            if (IsTopGunUnLocked)
            {
                // The first machine-gun shot comes one second after the press, then one every two
                // seconds.
                InvokeRepeating("MachineGunFiring", 1f, 2f);
            }

            if (IsDrone)
            {
                // The drone fires twice a second while the finger is held.
                InvokeRepeating("DroneFiring", 0.1f, 0.5f);
            }
            FireAudio.clip = BulletClip;
            FireAudio.Play();
        }
    }

    public void OnUp()
    {
        // Releasing drops the game to 40% speed, so everything on scaled time slows down until the
        // next touch.
        Time.timeScale = 0.4f;
        // touched is cleared before the clamp below; if changing the slider value triggers OnChe,
        // that call sees touched as false and moves nothing.
        touched = false;
        next = true;
        IsPressed = false;

        origion = PlayerMovementSlider.value;
        // With Sensitivity 6, letting go at 5.1 snaps the slider to 4.2, and old follows so the
        // next drag starts from the snapped value. With Sensitivity at or below 4.2 the slider
        // never passes this limit.
        if (PlayerMovementSlider.value > 4.2f)
        {
            float value = 4.2f;
            PlayerMovementSlider.value = value;
            old = value;
        }
        else if (PlayerMovementSlider.value < -4.2f)
        {
            float value = -4.2f;
            PlayerMovementSlider.value = value;
            old = value;
        }

        // SetBool is skipped when the animator's object is inactive.
        if (ChildCarAnimator.gameObject.activeInHierarchy)
        {
            ChildCarAnimator.SetBool("IsTapped", false);
        }
        // Cancels by the same tiers OnDown used. CancelInvoke on a method that was never scheduled
        // has no effect, so an OnUp without a matching OnDown changes nothing here.
        if (CurrentWeapon == 1 || CurrentWeapon == 2 || CurrentWeapon == 3  || CurrentWeapon == 4 )
        {
            CancelInvoke(nameof(DoubleFiring));
        }
        else if (CurrentWeapon == 5 || CurrentWeapon == 6 || CurrentWeapon == 7)
        {
            CancelInvoke(nameof(FourFiring));
        }
        else if (CurrentWeapon == 8 || CurrentWeapon == 9 || CurrentWeapon == 10)
        {
            CancelInvoke(nameof(FourFiring));
        }
        if (IsTopGunUnLocked)
        {
            CancelInvoke(nameof(MachineGunFiring));
        }
        if (IsDrone)
        {
            CancelInvoke(nameof(DroneFiring));
        }
        FireAudio.Stop();


    }

    public void OnChe()
    {
        // Moves are relative: with old at 0.5 and the slider at 1.2, the player gets 0.7, and old
        // becomes 1.2 for the next change.
        if (touched)
        {
            float value = PlayerMovementSlider.value;
            sender = value - old;
            playermanager.PlayerPosition(sender);
            old = PlayerMovementSlider.value;
        }
    }

    /// <summary>
    /// Takes one bullet from the regular pool and places it at pos with rotation q; when the pool
    /// returns null, the shot is dropped.
    /// </summary>
    private void ins(Vector2 pos, Quaternion q)
    {
        GameObject obj = BulletPooling.instance.GetRegulerBulletToPooled();
        if (obj == null)
        {

        }
        else
        {
            obj.transform.position = new Vector2(pos.x, pos.y);
            obj.transform.rotation = q;
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Fires four regular bullets in one call: a mirrored pair at ±0.75 tilted ±4 degrees, and two
    /// near-center shots 2.2 and 2.1 above the player. Unlike the other volleys, it has no pool
    /// precheck.
    /// </summary>
    private void FiringPD()
    {
       
        
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.75f, playermanager.gameObject.transform.position.y + 1.5f), Quaternion.Euler(0, 0, -4));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.75f, playermanager.gameObject.transform.position.y + 1.5f), Quaternion.Euler(0, 0, 4));

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.15f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.15f, playermanager.gameObject.transform.position.y + 2.1f), Quaternion.Euler(0, 0, 0));
        





    }

    /// <summary>
    /// Fires a three-bullet spread normally and four bullets while doubled, plus the ±4-degree side
    /// pair when that is unlocked.
    /// </summary>
    private void TrippleFiring()
    {
       
        // If the pool returns null here, the whole volley is skipped; otherwise each ins call
        // requests its own bullet and may still get none.
        GameObject obj = BulletPooling.instance.GetRegulerBulletToPooled();
        if (obj == null)
        {
            return;
        }

        // Single mode lays out a wedge: one bullet 2.3 up at the center and one 0.4 to each side
        // at 1.8.
        if (BulletShoots == 1)
        {


            ins(new Vector2(playermanager.gameObject.transform.position.x, playermanager.gameObject.transform.position.y + 2.3f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.4f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.4f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));
        }
        else if (BulletShoots == 2)
        {
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.45f, playermanager.gameObject.transform.position.y +1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));
        }

       
       if (IsSideWeaponUnlocked)
        {
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.75f, playermanager.gameObject.transform.position.y + 1.5f), Quaternion.Euler(0, 0, -4));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.75f, playermanager.gameObject.transform.position.y + 1.5f), Quaternion.Euler(0, 0, 4));



        }



    }
    /// <summary>
    /// Volley for tiers 1–4: two front bullets 0.35 either side of center, widening to four while
    /// doubled, plus the side guns.
    /// </summary>
    private void DoubleFiring()
    {
       
        // Same pool precheck as the other volleys; a null result skips the whole volley.
        GameObject obj = BulletPooling.instance.GetRegulerBulletToPooled();
        if (obj == null)
        {
            return;
        }


        if (BulletShoots == 1)
        {
            //front
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.35f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

           ins(new Vector2(playermanager.gameObject.transform.position.x - 0.35f, playermanager.gameObject.transform.position.y + 2.1f), Quaternion.Euler(0, 0, 0));

           
            
        }
        else if (BulletShoots == 2)
        {
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

        }
        // This side pair sits lower, at 0.8 up, and tilts ±6 degrees instead of the ±4 used by
        // Firing and TrippleFiring. The right bullet gets the negative angle and the left the
        // positive, so the two mirror each other.
        if (IsSideWeaponUnlocked)
        {
           //side
            
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.75f, playermanager.gameObject.transform.position.y + 0.8f), Quaternion.Euler(0, 0, -6));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.75f, playermanager.gameObject.transform.position.y + 0.8f), Quaternion.Euler(0, 0, 6));

        }




    }
    /// <summary>
    /// Volley for tiers 5–10. Both BulletShoots branches place the same four bullets, so a
    /// double-bullets pickup does not change this volley.
    /// </summary>
    private void FourFiring()
    {
       
        GameObject obj = BulletPooling.instance.GetRegulerBulletToPooled();
        if (obj == null)
        {
            return;
        }


        if (BulletShoots == 1)
        {
            //front
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));
        }
        else if (BulletShoots == 2)
        {
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.45f, playermanager.gameObject.transform.position.y + 1.8f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.2f, playermanager.gameObject.transform.position.y + 2.2f), Quaternion.Euler(0, 0, 0));

        }
       
        if (IsSideWeaponUnlocked)
        {
            //side

            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.75f, playermanager.gameObject.transform.position.y + 0.8f), Quaternion.Euler(0, 0, -6));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.75f, playermanager.gameObject.transform.position.y + 0.8f), Quaternion.Euler(0, 0, 6));

        }




    }

    /// <summary>
    /// Smallest volley: one center bullet 2.1 up, or two bullets 0.35 either side while doubled,
    /// plus the ±4-degree side pair.
    /// </summary>
    private void Firing()
    {
       
        GameObject obj = BulletPooling.instance.GetRegulerBulletToPooled();
        if (obj == null)
        {
            return;
        }

        if (BulletShoots == 1)
        {
            ins(new Vector2((playermanager.gameObject.transform.position.x), playermanager.gameObject.transform.position.y + 2.1f), Quaternion.Euler(0, 0, 0));
        }
        else if (BulletShoots == 2)
        {
            ins(new Vector2((playermanager.gameObject.transform.position.x + 0.35f), (playermanager.gameObject.transform.position.y + 2.1f)), Quaternion.Euler(0, 0, 0));

            ins(new Vector2((playermanager.gameObject.transform.position.x - 0.35f), (playermanager.gameObject.transform.position.y + 2.1f)), Quaternion.Euler(0, 0, 0));
        }
        
        if (IsSideWeaponUnlocked)
        {
            ins(new Vector2(playermanager.gameObject.transform.position.x + 0.75f, playermanager.gameObject.transform.position.y + 1.5f), Quaternion.Euler(0, 0, -4));

            ins(new Vector2(playermanager.gameObject.transform.position.x - 0.75f, playermanager.gameObject.transform.position.y + 1.5f), Quaternion.Euler(0, 0, 4));

        }

    }

    /// <summary>
    /// Uses the separate machine-gun pool and sets only the position, 2.2 above the player's
    /// center; the rotation stays whatever the pooled object already has.
    /// </summary>
    private void MachineGunFiring()
    {

        GameObject obj = BulletPooling.instance.GetMachineGunBulletToPooled();
        if (obj == null)
        {

        }
        else
        {
            obj.transform.position = new Vector2((playermanager.gameObject.transform.position.x), playermanager.gameObject.transform.position.y + 2.2f);
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Spawns one unit above the drone transform found in Start, so it must run only when IsDrone
    /// is true, which OnDown ensures.
    /// </summary>
    private void DroneFiring()
    {

        GameObject obj = BulletPooling.instance.GetDroneBulletToPooled();
        if (obj == null)
        {

        }
        else
        {
            obj.transform.position = new Vector2((dronefordronebulletposition.position.x), dronefordronebulletposition.position.y + 1f);
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Doubles the volleys for doublebulletstime seconds, then restores single volleys; as an
    /// IEnumerator coroutine, it has to be started with StartCoroutine.
    /// </summary>
    public IEnumerator BulletShootsCo()
    {
        BulletShoots = 2;
        // WaitForSeconds uses scaled time, so at timeScale 0.4 a 3-second window lasts 7.5 real
        // seconds.
        yield return new WaitForSeconds(doublebulletstime);
        BulletShoots = 1;
    }
}
