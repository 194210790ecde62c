using UnityEngine;

public class suipianBox : MonoBehaviour {
	public AudioClip suilie;
	// Use this for initialization
	void Start () {
		if (suilie) {
			audio.clip = suilie;
			audio.volume = 1f;
			audio.Play();
		}
		// The shatter effect removes itself after 3 s.
		Destroy(gameObject,3f);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
