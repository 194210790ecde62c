/*
 * Holds back every particle system on this object and its children for one frame, then turns
 * emission on and plays them.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	private ParticleSystem[] systems;

	void Awake()
	{
		// The systems are cached here so that WaitFrame acts on the same set that was muted.
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem s in systems)
		{
			s.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
		yield return null;
		foreach(ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			ps.Play(true);
		}
	}
}
