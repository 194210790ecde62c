/*
 * Shows the left and right arm meshes that match each of three clips, toggling each mesh's bone
 * object the same way. Both attacks schedule play_1 to run when their clip ends.
 */
using UnityEngine;

public class guaiwu16 : MonoBehaviour {
	public GameObject left_1;
	public GameObject left_2;
	public GameObject right_1;
	public GameObject right_2;
	public GameObject left_1bone;
	public GameObject left_2bone;
	public GameObject right_1bone;
	public GameObject right_2bone;
	
	// Use this for initialization
	void Start () {
		play_1();
	}
	/// <summary>
	/// Idle shows the first mesh on each side and hides the second.
	/// </summary>
	public void play_1(){
		animation.Play("idle");		
		left_1.SetActive(true);
		right_1.SetActive(true);
		left_2.SetActive(false);
		right_2.SetActive(false);
		
		
		left_1bone.SetActive(true);
		right_1bone.SetActive(true);
		left_2bone.SetActive(false);
		right_2bone.SetActive(false);
	}
	/// <summary>
	/// attack1 pairs left_2 with right_1, so only the left arm changes.
	/// </summary>
	public void play_2(){
		animation.Play("attack1");
		left_2.SetActive(true);
		right_1.SetActive(true);
		right_2.SetActive(false);
		left_1.SetActive(false);
		
		left_2bone.SetActive(true);
		right_1bone.SetActive(true);
		right_2bone.SetActive(false);
		left_1bone.SetActive(false);
		
		Invoke("play_1",animation["attack1"].length);
	}
	/// <summary>
	/// attack2 shows the second mesh on both sides.
	/// </summary>
	public void play_3(){
		animation.Play("attack2");
		left_2.SetActive(true);
		right_2.SetActive(true);
		left_1.SetActive(false);
		right_1.SetActive(false);
		
		left_2bone.SetActive(true);
		right_2bone.SetActive(true);
		left_1bone.SetActive(false);
		right_1bone.SetActive(false);
		
		Invoke("play_1",animation["attack2"].length);
	}
}
