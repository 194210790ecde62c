/*
 * Drives a creature with an idle clip and two attack clips, swapping the visible arm meshes and
 * bones for each. play_2 and play_3 schedule a return to idle once their clip ends, and play_4
 * spawns a live chicken copy.
 */
using UnityEngine;

public class guaiwu12 : MonoBehaviour {
	public GameObject left_1;
	public GameObject left_2;
	public GameObject left_3;
	public GameObject chicken_1;
	public GameObject chicken_2;
	public GameObject left_1bone;
	public GameObject left_2bone;
	public GameObject chicken_bone;
	public GameObject a_life_chicken;
	public Transform chicken_point;
	public Transform chicken_parent;
	
	// Use this for initialization
	void Start () {
		play_1();
	}
	public void play_1(){
		animation.Play("idle");		
		left_1.SetActive(true);
		left_2.SetActive(true);
		left_1bone.SetActive(true);		
		left_3.SetActive(false);
		left_2bone.SetActive(false);
	}
	public void play_2(){
		animation.Play("attack1");
		left_1.SetActive(false);
		left_2.SetActive(false);
		left_1bone.SetActive(false);		
		left_3.SetActive(true);
		left_2bone.SetActive(true);		
		
		Invoke("play_1",animation["attack1"].length);
	}
	/// <summary>
	/// Besides the arm swap, this hides both chicken meshes and their bone, and play_1 does not
	/// show them again.
	/// </summary>
	public void play_3(){
		animation.Play("attack2");
		left_1.SetActive(false);
		left_2.SetActive(false);
		left_1bone.SetActive(false);	
		chicken_1.SetActive(false);
		chicken_2.SetActive(false);
		chicken_bone.SetActive(false);
		left_3.SetActive(true);
		left_2bone.SetActive(true);		
		
		Invoke("play_1",animation["attack2"].length);
	}
	public void play_4(){
		// Spawns a copy of a_life_chicken at chicken_point's position and rotation, parents it
		// under chicken_parent and activates it; no clip is played here.
		GameObject feibiao = (GameObject)Instantiate(a_life_chicken, chicken_point.position, chicken_point.rotation);
			
		feibiao.transform.parent = chicken_parent;			
		feibiao.SetActive(true);
		
		chicken_1.SetActive(false);
		chicken_2.SetActive(false);
		chicken_bone.SetActive(false);
		
	}
}
