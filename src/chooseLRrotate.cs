/*
 * The chooser board SceneManager spawns: it starts 5 units low, rises 0.1 per frame until 5 units
 * are climbed, and reports the player's side in isLeft.
 */
using UnityEngine;

public class chooseLRrotate : MonoBehaviour {
	public Transform player;
	public bool isLeft;
	private bool chooseActive = true;
	private float waittime;
	private float addY;
	// Use this for initialization
	void Start () {
		transform.Translate(0,-5f,0);
	}
	
	// Update is called once per frame
	void Update () {
		// Under 90 degrees between the two forward axes counts as right; SceneManager reads isLeft
		// when the choice is made.
		if (Vector3.Angle(player.forward, transform.forward) < 90) {
			isLeft = false;
		} else {
			isLeft = true;
		}
		if (chooseActive) {
			waittime += Time.deltaTime;
			transform.Translate(0,0.1f,0);
			addY +=0.1f;
			if (addY >= 5.0f) {
				chooseActive = false;
				waittime = 0;
			}
		}
	}
}
