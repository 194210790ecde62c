/*
 * play_2 hides beijiuqian, shows beijiuhou, plays the optional sound on the parent's AudioSource
 * and the optional hongxin particles, marks the parent's ZombieDamageReceiver dead and sends
 * zombieStop upward. 0.9 seconds later, play_3 starts the blink in Update.
 */
using UnityEngine;

public class renzhi1 : MonoBehaviour {
	public GameObject beijiuqian;
	public GameObject beijiuhou; 
	
	public bool isbeijiu;
	private float destroytime;
	public ParticleSystem hongxin;
	public AudioClip besave;
	
	// Use this for initialization
	void Start () {
		play_1();
		isbeijiu = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isbeijiu){
			if(destroytime<1.2f){
				destroytime+=Time.deltaTime;
				// The sign of sin(30t) flips every pi/30 seconds, about 0.1 s, so beijiuhou blinks
				// roughly five times a second until 1.2 seconds have passed, then stays hidden.
				if(Mathf.Sin(30*Time.time)>0)
					beijiuhou.SetActive(false);
				else
					beijiuhou.SetActive(true);	
			}else{
				beijiuhou.SetActive(false);
			}
		}
			
	}
	
	public void play_1(){		
		beijiuqian.SetActive(true);
		beijiuhou.SetActive(false);
	}
	
	public void play_2(){
		Invoke("play_3",0.9f);
		beijiuhou.SetActive(true);
		beijiuqian.SetActive(false);
		if(besave != null){
			transform.parent.audio.clip = besave;
			transform.parent.audio.volume = 1f;
			transform.parent.audio.Play();
		}
		
		
		if (hongxin!=null) {
			hongxin.Play();//播放心形特效
		}
		
		transform.parent.GetComponent<ZombieDamageReceiver>().isDead = true;
		SendMessageUpwards("zombieStop", SendMessageOptions.DontRequireReceiver);
	}
	public void play_3(){
		destroytime = 0;
		isbeijiu = true;
		Destroy(beijiuhou.GetComponent("Animation"));
	}
	
}
