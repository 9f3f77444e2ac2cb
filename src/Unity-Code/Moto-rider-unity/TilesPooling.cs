/*
 * Builds an endless road from a fixed set of tiles. Start gives every tile the sprite for
 * GameManager.CurrentRoad and copies the tiles into a list in array order. Each RearrangeTiles
 * call, triggered from RemoveTile, moves the front tile in the list to just above the current last
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class TilesPooling : MonoBehaviour
{
    public Sprite AsphaltSprite;
    public Sprite OffroadSprite;
    public Sprite SnowSprite;

    public GameObject[] TilesToPool;

    /// <summary>
    /// Kept in road order: the front entry is the next tile to recycle and the last entry is the
    /// highest.
    /// </summary>
    List<GameObject> PooledTiles;

    void Start()
    {
        if (GameManager.CurrentRoad == 1)
        {
            foreach (GameObject Tile in TilesToPool)
            {
                Tile.GetComponent<SpriteRenderer>().sprite = AsphaltSprite;
            }
        }
        else if (GameManager.CurrentRoad == 2)
        {
            foreach (GameObject Tile in TilesToPool)
            {
                Tile.GetComponent<SpriteRenderer>().sprite = OffroadSprite;
            }
        }
        else if (GameManager.CurrentRoad == 3)
        {
            foreach (GameObject Tile in TilesToPool)
            {
                Tile.GetComponent<SpriteRenderer>().sprite = SnowSprite;
            }
        }

        PooledTiles = new List<GameObject>();
        for (int i = 0; i < TilesToPool.Length; i++)
        {
            PooledTiles.Add(TilesToPool[i]);
        }
    }

    public void RearrangeTiles()
    {
        GameObject Tile = PooledTiles[0];
        PooledTiles.RemoveAt(0);
        PooledTiles.Add(Tile);

        // Tiles sit 19.15 units apart, so if the last tile is at y 10, the recycled one moves to y
        // 29.15 with the same x. This needs TilesToPool ordered bottom to top and holding at least
        // two tiles.
        PooledTiles[PooledTiles.Count - 1].transform.position = new Vector2(PooledTiles[PooledTiles.Count - 2].transform.position.x, PooledTiles[PooledTiles.Count - 2].transform.position.y + (19.15f));

    }
}
