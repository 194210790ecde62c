/*
 * Plays a throwing attack. Once the clip's length has passed, play_3 goes back to idle and hides
 * the thrown object and its bone.
 */
using UnityEngine;

public class guaiwu7 : MonoBehaviour {
	public GameObject throwthing;
	public GameObject throwthing_bone;
	// Use this for initialization
	void Start () {
		play_1();
	}
	
	public void play_1(){
		animation.Play("idle");		
	}
	public void play_2(){
		animation.Play("attack1");
		
		Invoke("play_3",animation["attack1"].length);
		
	}
	
	public void play_3(){
		animation.Play("idle");
		throwthing.SetActive(false);
		throwthing_bone.SetActive(false);
	}
	
}
