/*
 * Integer codes that GameManager.State holds: running, paused, game over, success.
 */
using UnityEngine;

public class GameState {

	public static int Run = 0;
	public static int Pause = 1;
	public static int GameOver = 2;
	public static int Success = 3;


}
