/*
 * Publishes itself in the static self at Start, then one second later sets local x by screen
 * height: 133 above 490, 75 below 470, else 110.4678.
 */
using UnityEngine;

public class Screenforsmoothcamera : MonoBehaviour {
	public static Screenforsmoothcamera self;
	

	void Start () {
		self = this;
		Invoke("changeposition",1f);

	
	}
	
	public void changeposition(){

		if(Screen.height>490)
			transform.localPosition = new Vector3(133,2259,0);
		else if(Screen.height<470)
		   transform.localPosition = new Vector3(70+5,2259,0);
		else
			transform.localPosition = new Vector3(110.4678f,2259,0);

	}

}
