/*
 * Spawn marker data: zombie prefab index, entry style, mirroring, and the next marker with its
 * delay.
 */
using UnityEngine;

/**不是怪物信息，是任务信息*/

public class zombieinfo : MonoBehaviour {

	public bool isjingxiang;

    public float zombieStayTime = 4f;
    public float zombieMoveTime = 2.0f;

	public float nexttime;
	public int zombietype;
	public Transform nextzombie;
	public bool isFanqi;
}
