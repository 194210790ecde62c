/*
 * Holds a bullet's penetration count, 1 unless set in the inspector.
 */
using UnityEngine;

public class BulletPenetration : MonoBehaviour {

	public int penetrateValue = 1;

}
