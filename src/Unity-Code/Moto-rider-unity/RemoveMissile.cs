/*
 * Destroys any object tagged Missile that enters this trigger.
 */
using UnityEngine;

public class RemoveMissile : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Missile"))
            Destroy(other.gameObject);
    }
}
