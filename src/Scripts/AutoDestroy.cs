using UnityEngine;

public class AutoDestroy : MonoBehaviour {

    public float DestroyTime = 2f;


	// Use this for initialization
	void Start () {
        // Removes this whole GameObject DestroyTime seconds after Start.
        Destroy(gameObject,DestroyTime);
	}
	

}
