/*
 * Per-mission settings SceneManager reads: wait before walking, turning speed and walking speed.
 */
using UnityEngine;

public class missioninfo : MonoBehaviour {

    public float waittime;
    [Range(0.1f,20f)]
    public float rotateSpeed = 1;
    public float playerSpeed = 0.8f;
}
