using UnityEngine;

public class shanshuo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A sawtooth that rises from 0 to just under 0.1 and repeats every second.
		transform.renderer.material.SetFloat("_Shininess", Time.time*0.1f%0.1f);
	}
}
