/*
 * Moves a CharacterController from the left on-screen joystick. The EasyJoystick handlers turn the
 * stick into horizontal and vertical steps of -1, 0 or 1. Update converts those to local-space
 * motion, adding jump and gravity from GlobalMgr, then clears the input. Motion runs only in the
 * four play states and only while turnStart is true.
 */
using UnityEngine;


public class JoyStickLeftSpt : MonoBehaviour {

	
	private GlobalMgr globalMgrScript;
	
	
	public float speed;
	public float vertical;
	public float horizontal;
	public bool isJump;
	
	public Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	
	
	/// <summary>
	/// Handlers are added to static EasyJoystick events, so OnDisable and OnDestroy must remove
	/// them to stop callbacks to an inactive object.
	/// </summary>
	void OnEnable() {
		EasyJoystick.On_JoystickMove += new EasyJoystick.JoystickMoveHandler(On_JoystickMove);
		EasyJoystick.On_JoystickMoveEnd += new EasyJoystick.JoystickMoveEndHandler(On_JoystickMoveEnd);
	}
	
	void OnDisable() {
		EasyJoystick.On_JoystickMove -= new EasyJoystick.JoystickMoveHandler(On_JoystickMove);
		EasyJoystick.On_JoystickMoveEnd -= new EasyJoystick.JoystickMoveEndHandler(On_JoystickMoveEnd);
	}
	
	void OnDestroy() {
		EasyJoystick.On_JoystickMove -= new EasyJoystick.JoystickMoveHandler(On_JoystickMove);
		EasyJoystick.On_JoystickMoveEnd -= new EasyJoystick.JoystickMoveEndHandler(On_JoystickMoveEnd);
	}
	
	// Use this for initialization
	void Start () {
	
		globalMgrScript = GameObject.Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();
		
		// This is only the initial value; Update replaces it with speedPlayer on every active
		// frame.
		speed = globalMgrScript.DEFALT_SPEED;
		controller = GetComponent<CharacterController>();
	}
	// Update is called once per frame
	void Update () {
		if( globalMgrScript.m_GameState!=GlobalMgr.EnumGameState.EnumGameState_Start_VS_AI &&
		   globalMgrScript.m_GameState!=GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_MISSION &&
		   globalMgrScript.m_GameState!=GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_FREE &&
		   globalMgrScript.m_GameState!=GlobalMgr.EnumGameState.EnumGameState_Start_LAN){

			return;
		}
		if(!globalMgrScript.turnStart){
			return;
		}
		speed = globalMgrScript.speedPlayer;


		// Horizontal velocity and jump are set only on the ground. In the air, moveDirection keeps
		// its last x and z, and only y keeps falling.
		if (controller.isGrounded) {
			moveDirection = new Vector3(horizontal, 0, vertical);
			moveDirection = transform.TransformDirection( moveDirection);
			moveDirection *= speed;
			if( isJump==true){
				moveDirection.y = globalMgrScript.jumpSpeedPlayer;
			}
		}
		// Gravity accumulates on y; with gravityPlayer 20 and deltaTime 0.02, y drops by 0.4 each
		// frame. Move then takes velocity times deltaTime as the displacement.
		moveDirection.y -= globalMgrScript.gravityPlayer * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);

		// Clearing input every frame means the player keeps moving only while move events keep
		// arriving.
		this.ResetControlValue();

	}
	
	void On_JoystickMove(MovingJoystick move) {
		// Events arrive for every joystick; only the one named JoystickLeft drives movement.
		if (move.joystickName == "JoystickLeft") {
			// There is a 0.3 dead zone with no proportional range: an axis of 0.25 gives 0, 0.5
			// gives 1 and -0.8 gives -1.
			if (move.joystickAxis.x < -0.3){
				horizontal = -1;
			}
			else if( move.joystickAxis.x > 0.3){
				horizontal = 1;
			}else{
				horizontal = 0;
			}
			
			if (move.joystickAxis.y < -0.3){
				vertical = -1;
			}
			else if( move.joystickAxis.y > 0.3){
				vertical = 1;
			}else{
				vertical = 0;
			}
		}
	}



	void On_JoystickMoveEnd(MovingJoystick move) {
		this.ResetControlValue();
	}

	public void ResetControlValue(){
		vertical = 0;
		horizontal = 0;


	}

}
