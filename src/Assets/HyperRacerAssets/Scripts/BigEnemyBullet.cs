/*
 * Moves the enemy bullet along its own up axis at BulletSpeed units per second.
 */
using UnityEngine;

public class BigEnemyBullet : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float BulletSpeed = 15f;
    void Awake()
    {
    }

    void FixedUpdate()
    {
        transform.Translate(Vector2.up * Time.deltaTime * BulletSpeed, Space.Self);
    }
}
