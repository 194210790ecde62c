/*
 * Walks a chicken sideways with its CharacterController and reverses it three times at random
 * moments, mirroring its x scale each time. It then blinks it and destroys it 1.5 s later. play_4
 * plays the jump animation and freezes movement for the clip's length.
 */
using UnityEngine;

public class chickenDamageReceiver : MonoBehaviour {
	public Transform player;

	private float chickenMoveTime1;
	private float chickenMoveTime2;
	private float chickenMoveTime3;

	private Animation chickenanim;
	private Vector3 chickenMoveStep;		//变向移动
	
	private bool beHurt = false;		//是否受击
	private bool isDestroying = false;	//是否消失
	public GameObject chickenChildern;

	public AudioClip chickengegege;		//鸡叫

	void Start () {
		audio.PlayOneShot(chickengegege);
		transform.LookAt(player.position);
		beHurt = false;
		isDestroying = false;
		//设置鸡的三段时间
		chickenMoveTime1 =  Random.Range(1,3);
		chickenMoveTime2 =  Random.Range(1,3);
		chickenMoveTime3 =  Random.Range(1,3);

		//获取鸡的动画
		chickenanim = chickenChildern.GetComponent<Animation>();
		chickenMoveStep = new Vector3(0,0,1);
		// This overrides the previous line; the chicken starts moving along -right.
		chickenMoveStep = - transform.right;
		// A first interval of 1 adds an extra flip now, so the chicken starts out moving along
		// +right.
		if(chickenMoveTime1 == 1)
		{
			changeMoveStep();
		}
		//变向
		Invoke("changeMoveStep",chickenMoveTime1);
		Invoke("changeMoveStep",chickenMoveTime1 + chickenMoveTime2);
		// Example: intervals 2, 1 and 2 flip at 2, 3 and 5 s and destroy at 7 s.
		Invoke("changeMoveStep",chickenMoveTime1 + chickenMoveTime2 + chickenMoveTime3);
		
		//销毁
		Invoke("chickenDestroy",chickenMoveTime1 + chickenMoveTime2 + chickenMoveTime3 + 2f);
	}

	//变向函数
	void changeMoveStep()
	{
		chickenMoveStep = - chickenMoveStep;
		transform.localScale = new Vector3(transform.localScale.x * -1 , transform.localScale.y , transform.localScale.z );

	}

	//销毁函数
	void chickenDestroy()
	{
		foreach (BoxCollider bc in GetComponentsInChildren<BoxCollider>()) 
		{
			bc.enabled = false;
		}

		chickenMoveStep = new Vector3(0,0,0);
		isDestroying = true;
		Destroy(gameObject,1.5f);
		// After this, chickenIdle skips playing through its null check.
		Destroy(chickenanim);
	}

	void Update () {
		if(isDestroying)
		{
			// The sign of sin(30t) changes about every 0.1 s, toggling visibility.
			if(Mathf.Sin(Time.time * 30) < 0)
			{
				chickenChildern.SetActive(false);
			}
			else
			{
				chickenChildern.SetActive(true);
			}
		}
		// Movement is frozen while hurt, but the blinking above keeps running.
		if(beHurt)
			return ;
		GetComponent<CharacterController>().Move(chickenMoveStep * Time.deltaTime);
	}

	void chickenIdle()
	{
		beHurt = false;
		if(chickenanim != null)
			chickenanim.Play("idle");
	}

	void play_4()
	{
		audio.PlayOneShot(chickengegege);
		beHurt = true;
		chickenanim.Play("jump");
		Invoke("chickenIdle",chickenanim["jump"].length);
	}
}
