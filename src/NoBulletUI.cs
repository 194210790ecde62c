/*
 * Flashes two objects, keeping one active at a time, swapping every 0.125 seconds.
 */
using UnityEngine;

public class NoBulletUI : MonoBehaviour {

	public GameObject noBullet1;
	public GameObject noBullet2;

	void Update () {
		// Fractional part of Time.time*4: the first half of each quarter second shows noBullet1.
		float time = (Time.time * 4) - (int)(Time.time * 4);
		if (time < 0.5f) {
			noBullet1.SetActive(true);
			noBullet2.SetActive(false);
				} else {
			noBullet1.SetActive(false);	
			noBullet2.SetActive(true);
		}
	}
}
