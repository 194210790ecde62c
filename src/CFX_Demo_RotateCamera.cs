/*
 * Orbits the object around rotationCenter on the world up axis at speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	/// <summary>
	/// This is static, so one flag pauses or resumes every instance together.
	/// </summary>
	public static bool rotating = true;
	public Transform rotationCenter;
	public float speed = 30.0f;

	void Update() {
		if(rotating)
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
