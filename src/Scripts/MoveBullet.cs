/*
 * Moves the bullet each physics step along its own up axis at BulletSpeed units per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class MoveBullet : MonoBehaviour {

	private Rigidbody2D rb2d;

	public float BulletSpeed = 15.0f;

	// Use this for initialization
	void Start () {


	}
	
	void FixedUpdate () {
		transform.Translate (Vector2.up*Time.deltaTime*BulletSpeed, Space.Self);

	}
}
