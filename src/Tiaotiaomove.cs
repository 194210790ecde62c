/*
 * Positions and sizes a UISprite marker from moveCam's local y.
 */
using UnityEngine;

public class Tiaotiaomove : MonoBehaviour {
	
	public Transform moveCam;
	void Update () {
		if(moveCam.localPosition.y <= 2260 && moveCam.localPosition.y >= 1740){
			GetComponent<UISprite>().pivot = UISprite.Pivot.Center;
			// Linear map: y 1740 gives -101, y 2260 gives 520*0.3895068-101, about 101.5.
			transform.localPosition = new Vector3(-1.5f,(moveCam.localPosition.y - 1740)*0.3895068f-101,0);
			GetComponent<UISprite>().height = 45;
		}else if(moveCam.localPosition.y > 2260){
			GetComponent<UISprite>().pivot = UISprite.Pivot.Top;
			transform.localPosition = new Vector3(-1.5f,101+23.5f,0);
			// Pinned at the top edge, the sprite shrinks as y rises: 100 past 2260 gives
			// (int)(22.5+0.5) = 23.
			GetComponent<UISprite>().height =(int) (45/(1+0.01f*(moveCam.localPosition.y - 2260))+0.5f);
		}else{
			GetComponent<UISprite>().pivot = UISprite.Pivot.Bottom;
			transform.localPosition = new Vector3(-1.5f,-101-23.5f,0);
			// Mirror of the upper branch, pinned at the bottom edge.
			GetComponent<UISprite>().height = (int)(45/(1+0.01f*(1740-moveCam.localPosition.y))+0.5f);
		}
	}
}
