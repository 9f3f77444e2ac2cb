using UnityEngine;

public class TileMovement : MonoBehaviour
{
    Rigidbody2D rb2d;

    float speed = 15f;

    // Use this for initialization
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // FixedUpdate is called once after a constant ammount of time
    void FixedUpdate()
    {
        // Set every physics step: down at 15 units/s, or 25 while boost is on.
        if (!GameManager.BoostIsOn)
            rb2d.velocity = Vector2.up * -speed;
        else
            rb2d.velocity = Vector2.up * -(speed + 10);
    }
}
