/*
 * Steers a thrown knife toward the player each frame and decides what happens on contact. Start
 * plays a looping flight sound and destroys the knife after 10 seconds at most. It is also removed
 * on reaching the player or once it is more than 60 degrees off the player's facing direction.
 * When the knife is shot, ApplyDamage stops its flight and knocks it away.
 */
using UnityEngine;

public class Flyknife : MonoBehaviour {

	public GameObject daoba ;
	public GameObject knifehit  ;
	private Vector2 p;
	private Vector3 collisionp;
	private Vector3 cosPoint;
	private Vector3 knifeP;
	
	public GameObject player;

	public Camera cam;
	bool isFly = true;

	public AudioClip[] collisonsound;



	void Start()
	{
		Destroy (gameObject, 10f);
		isFly = true;

		audio.clip = collisonsound [1];
		audio.loop = true;
		audio.volume = 1;
		audio.Play ();
	}

	// Update is called once per frame
	void Update () {
		
		//飞刀飞到人物面前消失，或飞远了消失
		if ((Vector3.Distance (transform.position, player.transform.position) < 0.05f)) {
			Destroy (gameObject);
		}
		if (isFly) {
			transform.LookAt(player.transform.position);
			transform.Translate(Vector3.forward *playerstate.zombieKnifeSpeed* Time.deltaTime);
		}
		if(Vector3.Angle(-transform.forward,player.transform.forward)>60 )
		{
			Destroy(gameObject);
		}

	
	}

	void OnCollisionEnter(Collision collision)
	{
	//飞刀扎在墙上
		if (collision.collider.name == "Cube1") {
			// While a tip is already shown under PanelTips or the shield counter is above zero,
			// the knife just drops and is removed in 0.5 s, dealing no damage.
			if((GameObject.Find("UI Root (2D)/Anchor/PanelTips").transform.childCount>0)||playerstate.withoutHurtedShield>0)
			{
				Destroy(gameObject,0.5f);
				isFly=false;
				rigidbody.useGravity = true;
				return;
			}
			collisionp = transform.localPosition;
			p = cam.WorldToScreenPoint (collisionp);
			// Makes the screen centre (0,0); for example, on an 800x480 screen a point at
			// (500,300) becomes (100,60).
			p = new Vector2(p.x -Screen.width/2, p.y -Screen.height/2 );
			
			if (daoba)
			{
				GameObject child = NGUITools.AddChild(GameObject.Find("UI Root (2D)/Anchor/PanelTips"), daoba);
				child.transform.localPosition = new Vector3(p.x, p.y, 0);
			}
			// The payload is damage 1, a flag, and the hit position, which the receiving
			// ApplyDamage reads at index 2.
			object[] arr = new object[3]{1, true,collision.transform.position};
			collision.collider.SendMessageUpwards("ApplyDamage", arr, SendMessageOptions.DontRequireReceiver);

			Destroy(gameObject);
		} 
		//飞刀撞到人时只有碎片特效
		else if (collision.collider.name == "Cube2") {
	
			Destroy(gameObject);
		}
		else
		{
			isFly = false;
			rigidbody.useGravity = true;
			Destroy(gameObject,0.5f);		
		}
	
	}

	void ApplyDamage(object[] arr)
	{
		isFly = false;
		rigidbody.useGravity = true;
		Vector3 tempPos=(Vector3)arr [2];
		audio.clip = collisonsound [0];
		audio.loop = false;
		audio.volume = 1;
		audio.Play ();
		// This sets the global gravity, so it affects every rigidbody in the scene, not only this
		// knife.
		Physics.gravity = new Vector3(0,-10,0);
		// The integer overload of Random.Range excludes the maximum, so x is 5 to 9 and y and z
		// are -10 to 9, before scaling by 1000.
		Vector3 temp = new Vector3(Random.Range(5,10),Random.Range(-10,10),Random.Range(-10,10));
		rigidbody.AddForceAtPosition(temp*1000,tempPos);		//飞刀弹出的效果
		Instantiate( knifehit,transform.position,knifehit.transform.rotation);
	}
}
