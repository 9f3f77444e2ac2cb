/*
 * Moves an obstacle straight down at Speed on each physics step. When it touches a RemoveVehicle
 * trigger, it speeds up offscreen and stops colliding. Half a second later it reports its lane to
 * EnemyVehiclePooling and destroys itself.
 */
using UnityEngine;

public class Hurdles : MonoBehaviour {

	private Rigidbody2D rb;
	public float Speed =-5f;
	public float BottomOffscreenSpeed = -7f;

	void Start () {
		rb = GetComponent<Rigidbody2D> ();
	}

	void FixedUpdate () {
		rb.velocity = Vector2.up * Speed;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("RemoveVehicle")) {
			Speed = BottomOffscreenSpeed;
			GetComponent<BoxCollider2D> ().enabled = false;
			if (!IsInvoking ("DestroyM")) {
				Invoke ("DestroyM", 0.5f);
			} else {
				CancelInvoke ("DestroyM");
				DestroyM ();
			}
		}
	}

	void DestroyM(){
		// Only the five exact lane x values are reported; any other x skips the pool call but
		// still destroys the object.
		if (transform.position.x == -4.2f) {
			EnemyVehiclePooling.instance.DestroyVehicle(1);
		} else if (transform.position.x == -2.14f) {
			EnemyVehiclePooling.instance.DestroyVehicle(2);
		} else if (transform.position.x == 0f) {
			EnemyVehiclePooling.instance.DestroyVehicle(3);
		} else if (transform.position.x == 2.14f) {
			EnemyVehiclePooling.instance.DestroyVehicle(4);
		} else if (transform.position.x == 4.2f) {
			EnemyVehiclePooling.instance.DestroyVehicle(5);
		}
		Destroy(gameObject);
	}
}
