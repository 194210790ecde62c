// Stand-in for the NGUI UI library: only the members the game's scripts and the example's scenes use.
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

// On the UI root. A tap hits the enabled widget collider of the UI layer under it, in the 800x480
// UI space centred on the screen; lastHit is that hit (an empty one when none), and the widget hit
// gets OnClick. Scripts made before the ones that read lastHit update first, so it is set in time.
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	void Update()
	{
		if (!Input.GetMouseButtonDown(0)) return;
		Vector3 tap = transform.TransformPoint(new Vector3((Input.mousePosition.x - Screen.width / 2) * (800f / Screen.width), (Input.mousePosition.y - Screen.height / 2) * (480f / Screen.height), 0));
		lastHit = new RaycastHit();
		foreach (BoxCollider box in FindObjectsOfType<BoxCollider>())
		{
			if (!box.enabled || box.gameObject.layer != gameObject.layer || box.GetComponent<UIWidget>() == null) continue;
			Vector3 p = box.transform.InverseTransformPoint(tap) - box.center;
			if (Mathf.Abs(p.x) > box.size.x / 2 || Mathf.Abs(p.y) > box.size.y / 2) continue;
			lastHit.collider = box;
			lastHit.point = tap;
			box.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return;
		}
	}
}

// A button's click: sends functionName to target.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver); }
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
