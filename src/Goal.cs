/*
 * Counts ball entries into this trigger and reports them to the shared GlobalMgr. For party A
 * outside the practice states, each entry adds a hit, updates the maximum and grants experience.
 * Free practice ends at the second entry and shows the menu. Every other entry plays the goal
 * sound and starts a new turn.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	private Camera m_camera;
	private GameObject	m_ball;


	private GameObject globalMgr;
	private GlobalMgr globalMgrScript;

	/// <summary>
	/// Running total of ball entries for this goal. Nothing in this class resets it, so the
	/// free-practice check below compares against the lifetime count.
	/// </summary>
	public int CntBeHitIn = 0;

	public  AudioClip m_AudioClipGoal;
	
	public string strParty = "";
	// Use this for initialization
	void Start () {
		m_ball = GameObject.FindGameObjectWithTag ("ball");
		m_camera = GetComponentInChildren<Camera>();

		globalMgr = GameObject.Find("GameObjectGlobalMgr");
		globalMgrScript = GameObject.Find("GameObjectGlobalMgr").GetComponent<GlobalMgr>();


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		if( other.gameObject.tag=="ball"){
			CntBeHitIn++;

			// Only party "A" feeds the global hit and experience stats, and only outside both
			// practice states.
			if(strParty=="A" &&
			   globalMgrScript.m_GameState != GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_FREE  &&
			   globalMgrScript.m_GameState != GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_MISSION){

				globalMgrScript.SetCntHitIn(globalMgrScript.CntHitIn+1);
				// This passes this goal's own running total, not the global CntHitIn.
				globalMgrScript.SetCntHitInMax(CntBeHitIn);
				globalMgrScript.AddPlayerExp(1);
			}
			// The second entry in free practice stops play instead of restarting the turn, so no
			// goal sound plays. Any other count or state falls through to a new turn.
			if (globalMgrScript.m_GameState == GlobalMgr.EnumGameState.EnumGameState_Start_PRACTICE_FREE && CntBeHitIn == 2 ){
				globalMgrScript.m_GameState = GlobalMgr.EnumGameState.EnumGameState_Stop_CanStart;
				globalMgrScript.m_GameObjectGUIMgr.GetComponent<GUIMgr>().ShowMenu();//Do not quit game
			}else{
				GetComponent<AudioSource>().volume = globalMgrScript.audioOtherVolume;
				GetComponent<AudioSource>().clip = m_AudioClipGoal;
				GetComponent<AudioSource>().Play();
				// While turnStart is false, JoyStickLeftSpt.Update returns early, so movement
				// pauses until newTurnStart runs.
				globalMgrScript.turnStart = false;
				
				globalMgrScript.newTurnStart();
			}
			
		
		}
	
	}
}
