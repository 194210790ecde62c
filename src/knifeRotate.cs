using UnityEngine;

public class knifeRotate : MonoBehaviour {
	public float kniferotateSpeed = 400f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 400° per second by default around X.
		transform.Rotate(kniferotateSpeed* Time.deltaTime,0,0);
	}
}
