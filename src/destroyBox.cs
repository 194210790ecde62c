using UnityEngine;

/// <summary>
/// SceneManager finds boxes to clear by this component.
/// </summary>
public class destroyBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void destroyself() {
		Destroy(gameObject);
	}
}
