/*
 * Boost effect that follows the player. It speeds up enemy traffic while it lasts, then flies off
 * and is destroyed.
 */
using UnityEngine;

public class Boost : MonoBehaviour
{
    private Transform target;
    private bool islerp;
    private bool OffCol;
    void Awake()
    {
        EnemyVehiclePooling.instance.SpeedingUp();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        // Ends the boost after a number of seconds equal to the stored upgrade level.
        Invoke("Des", PlayerPrefs.GetInt("CurrentBoostPickupUpgrade"));
    }

    /// <summary>
    /// Also called by BigEnemy. It restores normal traffic speed and starts the exit animation, and
    /// the object is destroyed 2 seconds later.
    /// </summary>
    public void Des() {
        EnemyVehiclePooling.instance.SpeedingNormal();
        islerp = true;
        Destroy(gameObject, 2);
    }
    // Update is called once per frame
    void Update()
    {
        if (!islerp)
        {
            transform.position = target.position;
        }
        else
        {
            // Lerping by a fixed share each frame eases the scale toward 1.8 and the position
            // toward (0, 30).
            transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(1.8f, 1.8f), 0.1f);
            transform.position = Vector2.Lerp(transform.position, new Vector2(0, 30), 0.01f);
            // The collider is turned off once, the first time the boost rises to y 2.5.
            if (!OffCol)
            {
                if (transform.position.y>=2.5f)
                {
                    OffCol = true;
                    GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
    }
}
