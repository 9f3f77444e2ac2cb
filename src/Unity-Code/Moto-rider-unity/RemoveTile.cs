/*
 * Each tile that reaches this trigger makes TilesPooling move its front tile to the top of the
 * road.
 */
using UnityEngine;

public class RemoveTile : MonoBehaviour
{
    public TilesPooling tilespooling;

    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Tile"))
            tilespooling.RearrangeTiles();
    }
}
