// Stand-in for the iTween tweening library: only moveTo with "x", "y" and "time", on the local position.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, dest;
	float time, start;
	bool running;

	// A new move on the same object replaces the running one (the component is reused).
	public static void moveTo(GameObject target, Hashtable args)
	{
		iTween tw = target.GetComponent<iTween>();
		if (tw == null) tw = target.AddComponent<iTween>();
		Vector3 p = target.transform.localPosition;
		tw.from = p;
		tw.dest = new Vector3(args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : p.x,
		                      args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : p.y, p.z);
		tw.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tw.start = Time.realtimeSinceStartup;
		tw.running = true;
	}

	void Update()
	{
		if (!running) return;
		// Real time, so that menus still slide in while the game is paused (timeScale 0).
		float t = time > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - start) / time) : 1;
		float z = transform.localPosition.z;
		transform.localPosition = new Vector3(from.x + (dest.x - from.x) * t, from.y + (dest.y - from.y) * t, z);
		if (t >= 1) running = false;
	}
}
