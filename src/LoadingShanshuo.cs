/*
 * Pulses the attached AnimatedAlpha between 0 and 1, roughly twice a second.
 */
using UnityEngine;


public class LoadingShanshuo : MonoBehaviour {


	void Start () {
	
	}

	void Update () {

        GetComponent<AnimatedAlpha>().alpha = (Mathf.Sin(Time.time * 12f) + 1) / 2;
	}
}
