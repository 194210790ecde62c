using UnityEngine;

public class UIshanshuo : MonoBehaviour {
	public float shanshuoTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scale pulses between 1.0 and 1.2 on X and Y; shanshuoTime sets the angular speed, so
		// 2π/shanshuoTime seconds per pulse.
		transform.localScale = new Vector3(0.1f * Mathf.Sin(Time.time * shanshuoTime)+1.1f,0.1f * Mathf.Sin(Time.time * shanshuoTime)+1.1f,1);
	}
}
