/*
 * Destroys the object once all of its child transforms are gone, checking every frame.
 */
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	void Update () {
		if(transform.childCount == 0)
		{
			Destroy(gameObject);
		}
	}
}
