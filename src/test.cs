using UnityEngine;

public class test : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// This needs a clip named "walk" on the first Animation found, searching this object
		// first.
		this.gameObject.GetComponentInChildren<Animation>().Play("walk");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
