using UnityEngine;

public class daoba : MonoBehaviour {
	void Start () {
		// The knife mark lives for one second.
		Destroy(gameObject, 1f);
	}
	// Update is called once per frame
	void Update () {
	}
}
