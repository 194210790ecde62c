using UnityEngine;

public class jiangshidong : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Starts clip "a" once on start; nothing else drives the animation.
		animation.Play("a");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
