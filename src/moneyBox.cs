using UnityEngine;

public class moneyBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(transform.parent.gameObject,7f);
	}
	
	// Update is called once per frame
	void Update () {
		// Coins under a parent named "suipian" do not spin.
		if(gameObject.transform.parent.name !="suipian")
		transform.Rotate(new Vector3(0,0,Time.deltaTime*150));
	}
}
