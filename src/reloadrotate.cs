using UnityEngine;

public class reloadrotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// The angle is per frame, not per second, so at 60 fps it spins 90°/s.
	gameObject.transform.Rotate(0, 0, 1.5f);
	}
}
