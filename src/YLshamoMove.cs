/*
 * Moves the object left at 0.5 units per second and returns it to (-395,-97,0) once its local x
 * reaches -1185.
 */
using UnityEngine;

public class YLshamoMove : MonoBehaviour {
	private Vector3 pastPosition=new Vector3(-395,-97,0);
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(-5* Time.deltaTime*0.1f, 0 , 0);
		if(transform.localPosition.x<=-1185){
			transform.localPosition=pastPosition;
		}
	}
}
