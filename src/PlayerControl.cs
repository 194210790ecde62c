/*
 * Moves and turns the player toward a target pose held by SceneManager while playerstate reports
 * walking. It also plays a short camera shake animation.
 */
using UnityEngine;


public class PlayerControl : MonoBehaviour {


    public CharacterController pController;
    private Animation playerAnim;

    public float rotateSpeed = 1f;
    public Vector3 relativePos;
	public GameObject wCamera;
    public float WalkStep = 0f;

    private Quaternion targetRotation;
    private Vector3 moveStep;
	private PlayerState lastState;

    void Start()
    {

        pController = GetComponent<CharacterController>();
        playerAnim = wCamera.GetComponent<Animation>();
    }

    void Update()
    {

        //State/stage control
        if (GameManager.State != GameState.Run || GameManager.playerdead || !SceneManager.playermove)
            return;

        switch (playerstate.mPlayerState)
        {

            case PlayerState.Walk:
                PlayerWalk();
                break;

            case PlayerState.Stop:
                PlayerStop();
                break;



        }




    }

    void PlayerWalk() {
		// Slerping by rotateSpeed·dt covers a fixed fraction of the remaining angle each frame:
		// with 1 and 0.02 s, that is 2%, so the turn eases out.
		transform.rotation=Quaternion.Slerp(transform.rotation, SceneManager.playrotation, rotateSpeed*Time.deltaTime);
        
		relativePos = SceneManager.playpositin- transform.position;
       	// Normalizing makes the speed WalkStep units per second however far the target is. A zero
       	// offset gives no motion.
       	moveStep = relativePos.normalized * WalkStep;
        // CharacterController.Move applies collisions, so the player may stop short of the target.
        pController.Move(moveStep * Time.deltaTime);
    }

    public void PlayerShake() {
        playerAnim.Play("Walk3");
		playerAnim["Walk3"].speed=9f;
        // Invoke finds the method by its name as a string, so renaming PlayeranimStop breaks the
        // return to Walk0 after 0.3 s.
        Invoke("PlayeranimStop", 0.3f);
	}

    public void PlayeranimStop()
    {
		playerAnim.Play("Walk0");
    }

 
		
	void PlayerStop()
	{
		lastState= PlayerState.Stop;

	}

        
}
