/// <summary>
/// Simply attach to player and gets control when player health is 0.
/// </summary>

using UnityEngine;

public class DeathEffects : MonoBehaviour {



	void Update () {

        // The playerdead flag makes ZeroBlood run once instead of every frame while health stays
        // at zero.
        if (playerstate.health <= 0 && GameManager.playerdead==false)
        {
            GameManager.playerdead = true;
            GameManager.self.ZeroBlood();
        }



	}
}
