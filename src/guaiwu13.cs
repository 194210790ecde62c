/*
 * Plays idle, and on play_2 an attack that reverts to idle after a fixed 0.7 seconds.
 */
using UnityEngine;

public class guaiwu13 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		play_1();
	}
	
	public void play_1(){
		animation.Play("idle");		
	}
	public void play_2(){
		animation.Play("attack1");
	
		
		Invoke("play_1",0.7f);
	}
}
