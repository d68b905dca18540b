/*
 * Rotates this object from the right on-screen joystick. The move handler stores a per-axis step
 * of plus or minus that frame's deltaTime, and Update applies it times the sensitivities. Yaw
 * sensitivity comes from GlobalMgr, and pitch is accumulated and clamped between minimumY and
 * maximumY. The step persists until the move-end event zeroes it, and axes selects which rotations
 * apply.
 */
using UnityEngine;

public class JoyStickRightSpt : MonoBehaviour {
	
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	
	private float sensitivityX = 100F;
	private float sensitivityY = 50F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = 1F;
	public float maximumY = 60F;
	
	/// <summary>
	/// Pitch is tracked here instead of read back, because localEulerAngles reports 0 to 360 and
	/// could not be clamped as a signed angle.
	/// </summary>
	private float rotationY = 0F;
	
	private float InputX = 0F ;
	private float InputY = 0F ;
	

	
	private GameObject globalMgr;
	private GlobalMgr globalMgrScript;
	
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
	
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
		GetComponent<Rigidbody>().freezeRotation = true;
		
		globalMgr = GameObject.Find("GameObjectGlobalMgr");
		globalMgrScript = GameObject.Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();
	}


	void Update ()
	{

		// Yaw sensitivity is refreshed every frame, even when idle, so changes apply at once;
		// pitch sensitivity stays 50.
		sensitivityX = globalMgrScript.SteeringSensitivity;


		if( InputX == 0F && InputY == 0F ) return;

		if (axes == RotationAxes.MouseXAndY)
		{
			float rotationX = transform.localEulerAngles.y + InputX * sensitivityX;
			
			rotationY += InputY * sensitivityY;
			// With InputY 0.02 and sensitivityY 50, rotationY rises 1 degree per frame and stops
			// at 60; it never drops below 1.
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			// Pitch goes onto x negated, and roll is forced to zero.
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
		}
		else if ( axes == RotationAxes.MouseX )
		{
			transform.Rotate(0, InputX * sensitivityX, 0);
		}
		else
		{
			rotationY += InputY * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
		}
	}
	
	void On_JoystickMove(MovingJoystick move) {
		if (move.joystickName == "JoystickRight") {
			
			if (move.joystickAxis.x < -0.3){
				// The stored step uses the deltaTime of the frame that raised the event, not the
				// frame that applies it.
				InputX = -1*Time.deltaTime;
			}
			else if( move.joystickAxis.x > 0.3){
				InputX = 1*Time.deltaTime;
			}else{
				InputX = 0;
			}
			
			if (move.joystickAxis.y < -0.3){
				InputY = -1*Time.deltaTime;
			}
			else if( move.joystickAxis.y > 0.3){
				InputY = 1*Time.deltaTime;
			}else{
				InputY = 0;
			}
		}
	
	}
	
	
	void On_JoystickMoveEnd(MovingJoystick move) {
		
		// Only this handler zeroes input, so the last step keeps rotating the object every frame
		// until the stick is released.
		InputX = 0;
		InputY = 0;
	
		
	}
	
	

	
}
