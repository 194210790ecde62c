/*
 * After more than 0.3 s, checks each frame whether the object's up axis is nearly perpendicular to
 * the line from the camera. When it is, the object hands its local rotation to nextInbox,
 * activates it and deactivates itself.
 */
using UnityEngine;

public class InBoxSkill : MonoBehaviour {
	public Transform maincam ;
	public GameObject nextInbox;
	public Vector3 inboxToCam;
	private bool iswaitforchange = false;
	private float delaytime = 0f;
	// Use this for initialization
	void Start () {
		iswaitforchange = true;
	}
	
	// Update is called once per frame
	void Update () {
		inboxToCam = transform.position - maincam.position;
		// At one unit or more from the camera, the 0.2 limit means an angle of about 78 to 102
		// degrees.
		inboxToCam = Vector3.ClampMagnitude(inboxToCam,1f);
		delaytime += Time.deltaTime;
		if(delaytime>0.3f && Mathf.Abs(Vector3.Dot(transform.up,inboxToCam)) <= 0.2f)
		{			
			nextInbox.SetActive(true);
			nextInbox.transform.localRotation = transform.localRotation;
			gameObject.SetActive(false);
			iswaitforchange = true;
			delaytime = 0;
		}


	}
}
