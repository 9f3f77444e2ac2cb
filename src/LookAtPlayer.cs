/*
 * While IsFollowingPlayer is set, each LateUpdate tilts this object about z by 4 degrees per unit
 * of x gap to the Player-tagged object, so a gap of 2 units gives 8 degrees.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour {

	private GameObject player;
	[HideInInspector]
	public bool IsFollowingPlayer = true;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (IsFollowingPlayer) {
			transform.rotation = Quaternion.Euler (0, 0, (player.transform.position.x - transform.position.x) * 4);
		}
	}
}
