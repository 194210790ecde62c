/*
 * Alternates idle and attack by playing named clips and showing either the attack arm or the idle
 * arm, each with its bone. play_2 schedules play_1 for when the attack clip ends.
 */
using UnityEngine;

public class guaiwu4 : MonoBehaviour {
	public GameObject attackArm;
	public GameObject attackArm_bone;
	public GameObject idleArm;
	public GameObject idleArm_bone;
	
	
	// Use this for initialization
	void Start () {
		play_1();
	}
	public void play_1(){
		animation.Play("idle");		
		attackArm.SetActive(false);
		attackArm_bone.SetActive(false);	
		idleArm.SetActive(true);
		idleArm_bone.SetActive(true);
	}
	public void play_2(){
		animation.Play("attack1");
		attackArm.SetActive(true);
		attackArm_bone.SetActive(true);
		idleArm.SetActive(false);
		idleArm_bone.SetActive(false);		
		
		Invoke("play_1",animation["attack1"].length);
	}
}
