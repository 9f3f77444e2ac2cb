/*
 * Pulls this object toward the object tagged Player by at most 0.5 world units each frame.
 */
using UnityEngine;

public class Attract : MonoBehaviour
{

    private Transform target;

    void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target.position, 0.5f);
    }
}
