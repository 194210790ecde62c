/*
 * Sizes an on-screen touch area from the screen resolution and keeps a move flag and touch that
 * all instances share.
 */
using UnityEngine;

public class DragCross : MonoBehaviour {

	public GameObject player;
	/// <summary>
	/// This is static, so reset clears it for every instance and any other script that reads it.
	/// </summary>
	public static bool move=false;

    public Vector2 purPosition;
    public Rect touchRect;
    public static Touch touch;
    public float p0 = 0f;
    public float p1 = 0f;
    public Camera wcamera;
    public float p2 = 0f;
    public float p3 = 0f;
    public GameObject hitpoint;
    int i = 0;


    void Start () { 
        // Integer division truncates; on a 1920×1080 screen this gives 640 by 154 pixels.
        touchRect.width = Screen.width / 3;
        touchRect.height = Screen.height / 7;

        transform.localPosition = Vector3.zero;

        // purPosition holds the rect's size, not its screen position.
        purPosition = new Vector2(touchRect.width, touchRect.height);

	}
	

	void Update ()
    {

    }
    void fire()
    {

    }
    void reset()
    {
        move = false;
    }
    void OnGUI()
    {

    }
}
