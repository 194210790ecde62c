/*
 * Plays a throwing attack. After the attack clip's length, play_3 returns to idle and hides the
 * thrown object and its bone.
 */
using UnityEngine;

public class guaiwu2 : MonoBehaviour {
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
