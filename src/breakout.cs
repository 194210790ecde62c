/*
 * Launches a fragment with random velocity and spin on spawn. In one case in four, when
 * Random.Range(0,4) returns 3, it also enables its collider and starts with drag 3, cleared after
 * 0.2 s.
 */
using UnityEngine;

public class breakout : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Random.Range(0,4)<3)
		{
		}
		else
		{
			gameObject.GetComponent<BoxCollider>().enabled = true;
			rigidbody.drag = 3;
			Invoke ("shouG",0.2f);
		}

		Invoke ("suilie", 0f);
	}

	void suilie()
	{
		// x and y fall within about ±1, and z within about ±3.3.
		rigidbody.velocity = new Vector3(Random.Range(-100,99)/100.0f,Random.Range(-100,99)/100.0f,Random.Range(-100,99)/30.0f);
		rigidbody.angularVelocity = new Vector3(Random.Range(-30,29)/10.0f,Random.Range(-30,29)/10.0f,Random.Range(-30,29)/10.0f);
	}

	void shouG()
	{
		rigidbody.drag = 0;

	}
}
