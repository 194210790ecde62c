using UnityEngine;

public class addScore : MonoBehaviour {

	
	// Use this for initialization

	void Start () {
		// Tweens toward the sibling "moveto" over 0.8 s; the parent is destroyed at the same
		// moment the tween ends.
		TweenTransform.Begin(gameObject,0.8f,transform.parent.FindChild("moveto").transform);
		Destroy(transform.parent.gameObject,0.8f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
}
