/*
 * Destroys its object 0.2 seconds after Start begins, using a coroutine Start.
 */
using UnityEngine;
using System.Collections;

public class tracer : MonoBehaviour {
	
	IEnumerator Start () {
		yield return new WaitForSeconds (0.2f);
		Destroy(gameObject);
	}
	
	void Update () {
	
	}
}
