/*
 * Switches a creature between idle and a throwing attack by playing named clips and swapping which
 * arm meshes and bone objects are visible.
 */
using UnityEngine;

public class guaiwu11 : MonoBehaviour {
	public GameObject feibiao;
	public GameObject feibiao_bone;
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
		
		// The thrown object and its bone are hidden on attack, and play_1 never turns them back
		// on.
		feibiao.SetActive(false);
		feibiao_bone.SetActive(false);
		
		Invoke("play_1",animation["attack1"].length);
	}
}
