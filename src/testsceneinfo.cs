using UnityEngine;

public class testsceneinfo : MonoBehaviour {
	public GameObject testScene;
	// Use this for initialization
	void Start () {
		// Start overwrites any Inspector assignment with this object.
		testScene = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
