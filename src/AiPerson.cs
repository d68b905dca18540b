/*
 * Drives one computer-controlled player each frame, choosing a state from EnumState and then
 * moving toward a point or pushing the ball. Update acts only while GlobalMgr reports
 * EnumGameState_Start_VS_AI and turnStart; otherwise it just marks the navigation request
 * completed. While the ball is outside this player's control zone, the player walks to the zone's
 * best waiting position and then faces the ball. Once the ball is inside, the EnumPlayPosShouMen
 * player runs the save states and the others run QianQiu, then GoToShenMenPoint_RunTo, then
 * ShenMen. A strike tilts the child camera through RandomRotationY and returns, strikes on the
 * next frame, and then calls ResetRotationY, so each strike takes at least two frames.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Interaction_Foo))]
public class AiPerson : MonoBehaviour
{
	/// <summary>
	/// Declaration order matters: Update treats every state strictly between EnumStateWaitingMin
	/// and EnumStateWaitingMax as a waiting state. When the ball leaves the zone, any state outside
	/// that range is reset to EnumStateWaiting.
	/// </summary>
	public enum EnumState
	{
		EnumStateWaitingMin,
		
		EnumStateWaiting,
		EnumStateWaitingGoToBestPos,
		EnumStateWaitingAtBestPos,
		
		EnumStateWaitingMax,
		
		EnumStateSaveMin,
		
		EnumStateSave,
		EnumStateSaveGoToSavePos,
		EnumStateSaveAtSavePos,
		EnumStateSaveHit,
		
		EnumStateSaveMax,
		
		EnumStateQianQiu,
		EnumStateChuanQiu,
		EnumStateJiuQiu,
		EnumStateDuanQiu,
		EnumStateYunQiu,
		
		EnumStateSkillTiao,
		EnumStateSkillXi,
		EnumStateSkillJiaSu,
		
		EnumStateLookAt,
		EnumStateGoToShenMenPoint_RunTo,
		EnumStateShenMen,
	}
	private EnumState State;

	public enum EnumPlayPos
	{
		EnumPlayPosQianFeng,
		EnumPlayPosHouWei,
		EnumPlayPosShouMen
	}
	/// <summary>
	/// EnumPlayPosShouMen switches to the save states, may jump, and strikes with a fixed force of
	/// 1000. EnumPlayPosQianFeng strikes harder when the ball is near the enemy goal.
	/// </summary>
	public EnumPlayPos PlayPos;

	public GameObject myCtlZone;
	private CtlZoneScript myCtlZoneScript;
	/// <summary>
	/// Holds block names from CtlZoneScript, which IsBallInMyCtlZone compares with
	/// GlobalMgr.aryBallInBlock.
	/// </summary>
	ArrayList ctlZone = new ArrayList();

	private Vector3 bestWaitingPos;
	
	private Camera m_camera;
	private GameObject m_ball;
	private GameObject globalMgr;
	private GlobalMgr globalMgrScript;
	private Skill SkillMgrScript;
	private RayCastTest RayCastTestScript;
	private run m_runDongHua;
	private run2 m_runTransform;

	private float lastLookAtBallTime = 0.0f;
	
	/// <summary>
	/// With 5, QianQiu hands over at 7 units, ShenMen uses hitType 1 beyond 7, and wall contact
	/// pushes the ball within 5.
	/// </summary>
	float distance_hit = 5.0f;
	float cdLookAtBallTime = 3.0f;

	/// <summary>
	/// Set once the camera has been tilted for a pending strike and cleared by ResetRotationY after
	/// the strike.
	/// </summary>
	private bool flagRandomY = false;

	private Interaction_Foo simplePathInteraction;
	public float replanInterval = 1f;
	public float replanIntervalRandom = 2f;
	public float aiMaxSpeed = 5f;
	float ShouMenRange = 5f;
	/// <summary>
	/// How far behind the ball, on the side away from the enemy goal, the player stands before
	/// striking.
	/// </summary>
	float dis_ShenMenPoint_Qiu = 4.5f;
	
	public GameObject m_goalMine;
	public GameObject m_goalEnermy;

	float replanLastTime;

	/// <summary>
	/// GetSavePos overwrites this at the start of every active frame.
	/// </summary>
	private Vector3 m_savePos = new Vector3();
	public Vector3 myLastPos = new Vector3();

	private int CntHitType0 = 0;
	private int CntHitType1 = 0;
	private int CntHitAll = 0;

	void Awake()
	{
		simplePathInteraction = GetComponent<Interaction_Foo>();
	}

	void Start()
	{
		State = EnumState.EnumStateWaiting;
		m_ball = GameObject.FindGameObjectWithTag ("ball");
		m_camera = this.GetComponentInChildren<Camera> ();
		globalMgr = GameObject.Find ("GameObjectGlobalMgr");
		// Start needs objects named GameObjectGlobalMgr and GameObjectSkillMgr in the scene; if
		// either is missing, GameObject.Find returns null and the GetComponent call throws.
		globalMgrScript = GameObject.Find ("GameObjectGlobalMgr").GetComponent<GlobalMgr> ();
		SkillMgrScript = GameObject.Find ("GameObjectSkillMgr").GetComponent<Skill> ();
		RayCastTestScript = this.GetComponentInChildren<RayCastTest> ();
		m_runDongHua = this.gameObject.GetComponentInChildren<run>();
		m_runTransform = this.gameObject.GetComponentInChildren<run2>();
		simplePathInteraction.m_SteeringAgentComponent.m_maxSpeed = aiMaxSpeed;
		
		myCtlZoneScript = myCtlZone.GetComponentInChildren<CtlZoneScript> ();
		ctlZone = myCtlZoneScript.listCubeTriggerBlock;
		foreach (string block in ctlZone) {
		}
		bestWaitingPos = myCtlZoneScript.bestWaitingPos;
		myLastPos = this.gameObject.transform.position;
	}
	
	void Update()
	{
		if(globalMgrScript.m_GameState!=GlobalMgr.EnumGameState.EnumGameState_Start_VS_AI)
		{
			simplePathInteraction.m_bNavRequestCompleted = true;
			return;
		}
		if(!globalMgrScript.turnStart)
		{
			simplePathInteraction.m_bNavRequestCompleted = true;
			return;
		}
		// The next due time gets an extra random 0.1 to replanIntervalRandom seconds, so with the
		// defaults the gap is 1.1 to 3 seconds.
		if (Time.time > replanLastTime + replanInterval)
		{
			simplePathInteraction.m_bNavRequestCompleted = true;
			replanLastTime = Time.time + Random.Range(0.1f, replanIntervalRandom);
		}
		

		
		AnimatePlay();
		// This runs before the state logic so the save states use this frame's ball position.
		GetSavePos ();
		if (!IsBallInMyCtlZone ()) {
			//正常待机状态
			bestWaitingPos = myCtlZoneScript.bestWaitingPos;
			if(State<EnumState.EnumStateWaitingMin||State>EnumState.EnumStateWaitingMax)
			{
				State = EnumState.EnumStateWaiting;
			}
			// EnumStateWaiting lasts a single frame before walking starts.
			if (State == EnumState.EnumStateWaiting) {
				State = EnumState.EnumStateWaitingGoToBestPos;
			} else if (State == EnumState.EnumStateWaitingGoToBestPos) {
				if( IsAtBestWaitingPos() )
				{
					State = EnumState.EnumStateWaitingAtBestPos;
				}
				else
				{
					SimplePathRunTo(bestWaitingPos);
				}
			} else if (State == EnumState.EnumStateWaitingAtBestPos) {
				simplePathInteraction.m_bNavRequestCompleted = true;
				// Keeping the player's own y limits the rotation to yaw, so the player never tilts
				// toward a raised ball.
				this.gameObject.transform.LookAt(new Vector3(m_ball.transform.position.x,this.gameObject.transform.position.y,m_ball.transform.position.z), Vector3.up);
			}
		} 
		else 
		{
			// Entering the zone from any waiting state picks a branch by PlayPos. Any other state
			// carries on unchanged.
			if (State == EnumState.EnumStateWaiting ||
			    State == EnumState.EnumStateWaitingGoToBestPos || 
			    State == EnumState.EnumStateWaitingAtBestPos) {
				this.gameObject.transform.LookAt(new Vector3(m_ball.transform.position.x,this.gameObject.transform.position.y,m_ball.transform.position.z), Vector3.up);
				if (PlayPos == EnumPlayPos.EnumPlayPosShouMen) {
					State = EnumState.EnumStateSaveGoToSavePos;
				} else {
					State = EnumState.EnumStateQianQiu;
				}
			}
			else if( State == EnumState.EnumStateSaveGoToSavePos)
			{
				AIJump();
				Vector3 v3_self_withoutY = new Vector3 (this.gameObject.transform.position.x, 0, this.gameObject.transform.position.z);
				// This check ignores height. Getting within 3 units horizontally counts as
				// arriving.
				if(Vector3.Distance(v3_self_withoutY,m_savePos)<3.0f)
				{
					State = EnumState.EnumStateSaveAtSavePos;
				}
				else 
				{
					simplePathInteraction.ArrivalDistance = 0.0f;
					SimplePathRunTo(m_savePos);
				}
			}
			else if( State == EnumState.EnumStateSaveAtSavePos)
			{
				AIJump();
				Vector3 v3_ball_withoutY = new Vector3 (m_ball.transform.position.x, 0, m_ball.transform.position.z);
				Vector3 v3_self_withoutY = new Vector3 (this.gameObject.transform.position.x, 0, this.gameObject.transform.position.z);
				// If the ball is more than 5 units away horizontally, the player goes back to
				// following the save spot.
				if(Vector3.Distance(v3_self_withoutY,v3_ball_withoutY)>ShouMenRange)
				{
					State = EnumState.EnumStateSaveGoToSavePos;
				}
				else
				{
					//原地等球
					if(!flagRandomY)
					{
						// The first frame in range only tilts the camera; the strike happens on a
						// later frame.
						RandomRotationY ();
						return;
					}
					this.gameObject.transform.LookAt(new Vector3(m_ball.transform.position.x,this.gameObject.transform.position.y,m_ball.transform.position.z), Vector3.up);
					// Unlike the check above, this distance includes height, so a high ball
					// directly overhead is not struck.
					if(Vector3.Distance(this.gameObject.transform.position,m_ball.transform.position)<=ShouMenRange)
					{
						int force = Random.Range(2000, 4000);
						// Camera forward combines the body's yaw with the upward tilt from
						// RandomRotationY, so the push lifts the ball.
						m_ball.GetComponent<Rigidbody>().AddForce(m_camera.transform.forward.normalized * force);
						State = EnumState.EnumStateSaveGoToSavePos;
						ResetRotationY ();
					}
				}
			}
			else if(State==EnumState.EnumStateQianQiu)
			{
				if(Vector3.Distance(this.gameObject.transform.position,m_ball.transform.position) < distance_hit+2.0f)
				{
					State = EnumState.EnumStateGoToShenMenPoint_RunTo;
				}
				else 
				{
					simplePathInteraction.ArrivalDistance = 0.0f;
					// Aiming at the ball's ground projection keeps the destination at y 0.
					SimplePathRunTo(new Vector3(m_ball.transform.position.x,0.0f,m_ball.transform.position.z));
				}
			}
			else if(State==EnumState.EnumStateGoToShenMenPoint_RunTo)
			{
				Vector3 v3_Enermy_withoutY = new Vector3 (m_goalEnermy.transform.position.x, 0, m_goalEnermy.transform.position.z);
				Vector3 v3_ball_withoutY = new Vector3 (m_ball.transform.position.x, 0, m_ball.transform.position.z);
				Vector3 v3_self_withoutY = new Vector3 (this.gameObject.transform.position.x, 0, this.gameObject.transform.position.z);
				// Example: enemy goal at (0,0,50) and ball at (0,0,10) give the direction
				// (0,0,-1), so the point is (0,0,5.5), just behind the ball.
				Vector3 v3_ShenMenPoint = v3_ball_withoutY + Vector3.Normalize(v3_ball_withoutY - v3_Enermy_withoutY) * dis_ShenMenPoint_Qiu;
				Debug.DrawLine (v3_Enermy_withoutY, v3_ShenMenPoint);
				// The test measures distance to the ball, not to the point, so the strike can
				// start before the point is reached.
				if(Vector3.Distance(v3_ball_withoutY,v3_self_withoutY) > dis_ShenMenPoint_Qiu)
				{
					simplePathInteraction.ArrivalDistance = 0.0f;
					SimplePathRunTo(v3_ShenMenPoint);
				}
				else
				{
					State = EnumState.EnumStateShenMen;
				}
			}
			else if(State==EnumState.EnumStateShenMen)
			{
				// A full 3D distance of up to 7 selects hitType 0; anything farther selects
				// hitType 1.
				int hitType = 0;
				if(Vector3.Distance(this.gameObject.transform.position,m_ball.transform.position) > distance_hit+2.0f)
				{
				    hitType = 1;
				}

				if(!flagRandomY)
				{
					RandomRotationY ();
					return;
				}
				this.gameObject.transform.LookAt(new Vector3(m_goalEnermy.transform.position.x,this.gameObject.transform.position.y,m_goalEnermy.transform.position.z), Vector3.up);

				// Random.Range with int arguments excludes the maximum, so this gives 3000 to 4999
				// for EnumPlayPosHouWei.
				int force = Random.Range(3000, 5000);
				if(PlayPos == EnumPlayPos.EnumPlayPosShouMen)
				{
					force = 1000;
				}
				else if(PlayPos == EnumPlayPos.EnumPlayPosQianFeng)
				{
					// Within 35 units of the enemy goal, an EnumPlayPosQianFeng player shoots with
					// 5000 to 5999; farther away it only taps the ball with 1000.
					if(Vector3.Distance(m_ball.transform.position,m_goalEnermy.transform.position) < 35.0f)
					{
						force = Random.Range(5000, 6000);
					}
					else
					{
						force = 1000;
					}
				}
				if(hitType == 0)
				{
					// The direction and contact point both come from RayCastTest fields, so the
					// result depends on what that component last recorded.
					m_ball.GetComponent<Rigidbody>().AddForceAtPosition(RayCastTestScript.hitDirection_Player2Ball.normalized * force , RayCastTestScript.hitPoint_Player2Ball);
					CntHitType0++;
				} 
				else if(hitType == 1)
				{
					// This pushes the ball straight from the player toward the enemy goal,
					// whatever the ball's own position.
					Vector3 v3 = Vector3.Normalize(m_goalEnermy.transform.position-this.transform.position);
					m_ball.GetComponent<Rigidbody>().AddForce(v3 * force);
					CntHitType1++;
				}
				CntHitAll++;
				// Going back to QianQiu restarts the chase, so play loops chase, position, strike.
				State = EnumState.EnumStateQianQiu;
				ResetRotationY ();
			}
		}

	}
	/// <summary>
	/// A negative local x rotation pitches the camera up. The pitch is 30 degrees for ShouMen, 10
	/// to 19 for QianFeng and 10 to 34 otherwise, while yaw is kept and roll is zeroed.
	/// </summary>
	void RandomRotationY()
	{
		if(!flagRandomY)
		{
			int angle = 0;
			if(PlayPos == EnumPlayPos.EnumPlayPosShouMen)
			{
				angle = 30;
			}
			else if(PlayPos == EnumPlayPos.EnumPlayPosQianFeng)
			{
				angle = Random.Range(10, 20);
			}
			else
			{
				angle = Random.Range(10, 35);
			}
			m_camera.transform.localEulerAngles = new Vector3 (-angle, m_camera.transform.localEulerAngles.y, 0);
			flagRandomY = true;
		}
	}
	void ResetRotationY()
	{
		flagRandomY = false;
		int angle = 0;
		m_camera.transform.localEulerAngles = new Vector3 (-angle, m_camera.transform.localEulerAngles.y, 0);
	}

	/// <summary>
	/// Movement only happens through the Interaction_Foo destination; this method also yaws the
	/// body toward the target straight away.
	/// </summary>
	void SimplePathRunTo(Vector3 cur_targetPos)
	{
		simplePathInteraction.destPos = cur_targetPos;
		this.gameObject.transform.LookAt(new Vector3(cur_targetPos.x,this.gameObject.transform.position.y,cur_targetPos.z), Vector3.up);
	}


	/// <summary>
	/// Converts the target direction into local space and feeds its normalized x and z to run and
	/// run2. For example, a target straight ahead gives horizontal 0 and vertical 1.
	/// </summary>
	void RunTo(Vector3 cur_targetPos)
	{
		//run强制面向我自己设计的
		Vector3 v3 = cur_targetPos - this.gameObject.transform.position;
		v3 = this.gameObject.transform.InverseTransformDirection (v3);
		Vector3 v3_normalized = Vector3.Normalize (v3);
		m_runDongHua.horizontal = v3_normalized.x;
		m_runDongHua.vertical = v3_normalized.z;
		m_runTransform.horizontal = v3_normalized.x;
		m_runTransform.vertical = v3_normalized.z;
		this.gameObject.transform.LookAt(new Vector3(cur_targetPos.x,this.gameObject.transform.position.y,cur_targetPos.z), Vector3.up);
	}
	
	/// <summary>
	/// Returns true if any block in aryBallInBlock matches a name in ctlZone; if either list is
	/// empty, it returns false.
	/// </summary>
	bool IsBallInMyCtlZone()
	{
		bool isInMyZone = false;
		foreach (string blockGlobal in globalMgrScript.aryBallInBlock) {
			foreach (string myblockname in ctlZone) {
				if (blockGlobal == myblockname) {
					isInMyZone = true;
					break;
				}
			}
		}
		return isInMyZone;
	}

	bool IsAtBestWaitingPos()
	{
		bool isAtBestPos = false;
		// Arriving within 1 unit in 3D counts as being at the waiting spot.
		if (Mathf.Abs (Vector3.Distance (this.transform.position, bestWaitingPos)) <= 1.0f) {
			isAtBestPos = true;
		}
		return isAtBestPos;
	}

	
	/// <summary>
	/// Casts a ray from the ball's ground projection along its horizontal velocity, up to
	/// distance_hit long with layer mask 1024. It returns true only if the hit is tagged "goal",
	/// and it also sets m_savePos as a side effect.
	/// </summary>
	bool IsBallGotoMyGoal()
	{
		Vector3 v3_ball_withoutY = new Vector3 (m_ball.transform.position.x, 0, m_ball.transform.position.z);
		Vector3 v3_ball_velocity_withoutY = new Vector3 (m_ball.GetComponent<Rigidbody> ().velocity.x, 0, m_ball.GetComponent<Rigidbody> ().velocity.z);
		Debug.DrawRay (v3_ball_withoutY, v3_ball_velocity_withoutY, Color.red);
		RaycastHit hit;
		bool isBallGotoMyGoal = Physics.Raycast (v3_ball_withoutY, v3_ball_velocity_withoutY, out hit, distance_hit, 1024);
		bool isBallHitMyGoal = false;
		if (isBallGotoMyGoal && hit.collider.gameObject.tag == "goal") {
			isBallHitMyGoal = true;
		}
		if(isBallGotoMyGoal)
		{
			// Any hit puts the save spot one unit from the player along z, on the side the ball is
			// moving toward.
			int forward = m_ball.GetComponent<Rigidbody>().velocity.z > 0 ? 1 : -1;
			m_savePos = new Vector3(this.gameObject.transform.position.x,0,this.gameObject.transform.position.z + forward);
		}
		else
		{
			m_savePos = bestWaitingPos;
		}
		return isBallHitMyGoal;
	}
	
	void GetSavePos()
	{
		int saveOffsetZ = 2;
		// The save spot is 2 units from the ball along z, toward the keeper's own goal: -z for
		// CubeGoalA and +z for any other goal.
		if (m_goalMine.name == "CubeGoalA") {
			m_savePos = new Vector3(m_ball.transform.position.x,0,m_ball.transform.position.z - saveOffsetZ);
		} else {
			m_savePos = new Vector3(m_ball.transform.position.x,0,m_ball.transform.position.z + saveOffsetZ);
		}
	}
	/// <summary>
	/// Only EnumStateWaiting and EnumStateWaitingAtBestPos count as idle; every other state plays
	/// the running animation.
	/// </summary>
	void AnimatePlay()
	{
		if (State == EnumState.EnumStateWaiting || State == EnumState.EnumStateWaitingAtBestPos) {
			m_runDongHua.vertical = 0.0f;
		} else {
			m_runDongHua.vertical = 1.0f;
		}
	}









	/// <summary>
	/// Only a ShouMen player that is grounded jumps, when the ball is above height 3, with an
	/// upward velocity of 10. This needs a Rigidbody on the same object.
	/// </summary>
	void AIJump()
	{
		if(PlayPos == EnumPlayPos.EnumPlayPosShouMen)
		{
			if(AIGround())
				{
					if (m_ball.transform.position.y > 3) {
						this.GetComponent<Rigidbody>().velocity = Vector3.up * 10;
					}
		        }
        }
	}
	
	/// <summary>
	/// Counting as grounded requires a height below 0.01, which assumes the ground lies at y 0.
	/// </summary>
	bool AIGround()
	{
		if (transform.position.y < 0.01)
			return true;
		return false;

	}
	
	/// <summary>
	/// On hitting a wall within 5 units of the ball, the player faces the ball and pushes it away
	/// from itself with force 1000.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="wall")
		{
			//用于QianQiu
			if(Vector3.Distance(this.transform.position,m_ball.transform.position)<distance_hit)
			{
				this.gameObject.transform.LookAt(new Vector3(m_ball.transform.position.x,this.gameObject.transform.position.y,m_ball.transform.position.z), Vector3.up);
				Vector3 v3 = Vector3.Normalize(m_ball.transform.position-this.transform.position);
				float force = 1000.0f;
				m_ball.GetComponent<Rigidbody>().AddForce(v3 * force);
			}
		}
	}
}
