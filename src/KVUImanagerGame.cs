/*
 * Turns on multi-touch input once, when this component starts.
 */
using UnityEngine;

public class KVUImanagerGame : MonoBehaviour {


	void Start () {
		 Input.multiTouchEnabled = true;
	}

	void Update () {
	
	}
}
