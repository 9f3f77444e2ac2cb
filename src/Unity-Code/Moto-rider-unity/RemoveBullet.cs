/*
 * Returns bullets that touch this trigger to the shared BulletPooling, picking the return method
 * by tag: regular, machine-gun or drone. Objects with any other tag are ignored.
 */
using UnityEngine;

public class RemoveBullet : MonoBehaviour
{
    BulletPooling bulletpooling;

    void Start()
    {
        bulletpooling = (BulletPooling)FindObjectOfType(typeof(BulletPooling));
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("RBullet"))
            bulletpooling.DestroyRegulerBulletToPooled(other.gameObject);
        else if (other.CompareTag("MBullet"))
            bulletpooling.DestroyMachineGunBulletToPooled(other.gameObject);

        else if (other.CompareTag("DBullet"))
            bulletpooling.DestroyDroneBulletToPooled(other.gameObject);
    }
}
