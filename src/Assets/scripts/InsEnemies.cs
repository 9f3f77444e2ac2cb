using UnityEngine;

/// <summary>
/// Start is empty, so this component currently does nothing at runtime.
/// </summary>
public class InsEnemies : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
