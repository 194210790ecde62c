/*
 * Per-piece data for SceneManager: box marker count (box1 to boxN), mission order, and animation
 * objects.
 */
using UnityEngine;

public class sceneinfo : MonoBehaviour {

	public GameObject[] sceneDonghua;
	public GameObject[] sceneEndDonghua; // monkey第二种（左右选择的）动画结束引导
	public GameObject sceneObject; // 场景小物件
	public int boxNums = 1;
    public int[] missionList;
}
