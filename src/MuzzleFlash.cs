/*
 * Sends Activate down the hierarchy, then fires one Emit on every legacy ParticleEmitter on this
 * object or its children.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour {
	
	void MuzzleFlash1 () {
		BroadcastMessage("Activate", SendMessageOptions.DontRequireReceiver);
		var particleEmitters = GetComponentsInChildren<ParticleEmitter>();
		foreach(var pe in particleEmitters) {
			pe.Emit();			
		}
	}	
}
