using UnityEngine;

/// <summary>
/// The player's damage receiver, on the player's root object. Knives (from Cube1), pop-up
/// zombies' deaths and shot bombs reach it; DeathEffects takes over at 0 health.
/// </summary>
public class PlayerHealth : MonoBehaviour {

	//arr: {damage, flag, hit position}
	public void ApplyDamage(object[] arr){
		// The invincibility shield takes every hit.
		if (playerstate.withoutHurtedShield > 0)
			return;
		playerstate.health -= (int)arr[0];
		GetComponent<PlayerControl>().PlayerShake();
	}
}
