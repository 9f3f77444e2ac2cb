/*
 * Moves a coin toward the object tagged CoinUpPos. When it reaches it, the coin adds to the play
 * coin count and destroys itself.
 */
using UnityEngine;

public class CoinMoveTowards : MonoBehaviour
{
    private GameObject target;
   
    public float speed;

    PlayUi playui;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("CoinUpPos");
        playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
    }

    // Update is called once per frame
    void Update()
    {


        // A speed of 10 moves the coin at most 10 units per second, and MoveTowards does not
        // overshoot the target.
        float step = speed * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target.transform.position, step);





    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only contact with the target counts. Other triggers are ignored.
        if (other.CompareTag("CoinUpPos"))
        {
            playui.UpdatePlayCoins();
            Destroy(gameObject);
        }
    }
}
