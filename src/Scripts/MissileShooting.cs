/*
 * Drops missiles on the player at intervals that shorten as distance covered grows. A coroutine
 * waits, then, unless a boost is on, shows a warning that follows the player's x for about half a
 * second. It then spawns a ground marker and a missile above the player's final x, and removes the
 * warning. The coroutine starts by itself only when the tutorial preference reads "No"; otherwise
 * StartShootingMissile must be called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MissileShooting : MonoBehaviour {

	private GameObject Player;
	private PlayUi    playui;
	
	private int   	  MissileFireRate = 10;

	void Start () {
	
	// Assigned before the coroutine starts because FireMissile reads playui before its first
	// yield.
	playui = (PlayUi)    FindObjectOfType(typeof(PlayUi));

	if(PlayerPrefs.GetString("IsPlayTutorial").Equals("No"))
	StartCoroutine("FireMissile");

	Player = GameObject.FindGameObjectWithTag ("Player");

	}
	
    public void StartShootingMissile()
    {
        StartCoroutine("FireMissile");
    }
	IEnumerator FireMissile()
	{
		while (true)
		{
			if(playui.RunTimeDistanceCover() <= 1000f)
			{
				// Waits eight seconds up to 1000 distance, then one second less for each further
				// 500, down to four seconds past 2500.
				yield return new WaitForSeconds(MissileFireRate - 2);
			}
			else if(playui.RunTimeDistanceCover() <= 1500f)
			{
				yield return new WaitForSeconds(MissileFireRate - 1 - 2);
			}
			else if(playui.RunTimeDistanceCover() <= 2000f)
			{
				yield return new WaitForSeconds(MissileFireRate - 2 - 2);
			}
			else if(playui.RunTimeDistanceCover() <= 2500f)
			{
				yield return new WaitForSeconds(MissileFireRate - 3 - 2);
			}
			else
			{
				yield return new WaitForSeconds(MissileFireRate - 4 - 2);
			}
			
			

            if(!GameManager.BoostIsOn)
            {
			GameObject warning = (GameObject) Instantiate(Resources.Load("MissileWarning"), new Vector3(Player.transform.position.x, 7f, 0f), Quaternion.Euler(0f,0f,0f));

			float followplayer = 1f;
			while(followplayer >= 0f)
			{
            
               yield return new WaitForSeconds(0.05f);
               
               warning.transform.position = new Vector3(Player.transform.position.x, 7f, 0f);

               followplayer = followplayer - 0.1f;
			}

               warning.transform.position = new Vector3(Player.transform.position.x, 7f, 0f);
			
			Instantiate(Resources.Load("MissileLine"), new Vector3(Player.transform.position.x, 0f, 0f), Quaternion.Euler(0f,0f,0f));
			Instantiate(Resources.Load("Missile"), new Vector3(Player.transform.position.x, 15f, 0f), Quaternion.Euler(0f,0f,0f));

			Destroy(warning);
			}
			}
	}
}
