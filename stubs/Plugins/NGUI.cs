// Stand-in for the NGUI UI library: only the members the game's scripts call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public int width, height;
	public Pivot pivot = Pivot.Center;
}

public class UISprite : UIWidget { }
public class UILabel : UIWidget { public string text = ""; }
public class UI2DSprite : UIWidget { }
public class UIPanel : MonoBehaviour { }
public class AnimatedAlpha : MonoBehaviour { public float alpha = 1; }

public class UICamera : MonoBehaviour
{
	// No NGUI widget is hit by a tap here: stays default, so collider is null.
	public static RaycastHit lastHit;
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
}

public class TweenTransform : MonoBehaviour
{
	public Vector3 from;
	public Transform to;
	public float duration;
	float elapsed;
	bool running;

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		TweenTransform tw = go.GetComponent<TweenTransform>();
		if (tw == null) tw = go.AddComponent<TweenTransform>();
		tw.from = go.transform.position;
		tw.to = to;
		tw.duration = duration;
		tw.elapsed = 0;
		tw.running = true;
		return tw;
	}

	void Update()
	{
		if (!running || to == null) return;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		Vector3 target = to.position;
		transform.position = t >= 1 ? target : Vector3.Lerp(from, target, t);
		if (t >= 1) running = false;
	}
}
