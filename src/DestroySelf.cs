/*
 * Spawns the next prefab if set, destroys each named object plus itself, or destroys itself after
 * delay seconds.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {
	public string[] names;

	public GameObject next;
	public float delay;
	
	public void getNext()
	{
		if(next){
			Instantiate(next);
		}
	}
	public void DestroyAll()
	{
		
		for(int i=0;i<names.Length;i++)
		{
			Destroy(GameObject.Find(names[i]));
		}
		Destroy(gameObject);
	
	}
	public void Destroyself()
	{
		Destroy(gameObject,delay);
	}

}
