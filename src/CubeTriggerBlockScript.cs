/*
 * Tracks which blocks hold the ball. An object tagged ball entering this trigger adds this block's
 * name to the global manager's aryBallInBlock, and leaving removes it, so the list names the
 * blocks the ball is currently in.
 */
using UnityEngine;

public class CubeTriggerBlockScript : MonoBehaviour {
	
	Camera m_camera;
	GameObject m_ball;
	private GameObject globalMgr;
	private GlobalMgr globalMgrScript;
	
	void Start () {
		
		m_ball = GameObject.FindGameObjectWithTag("ball");
		m_camera = GetComponentInChildren<Camera>();
		globalMgr = GameObject.Find ("GameObjectGlobalMgr");
		// Found by exact object name in Start, so the trigger handlers depend on that object
		// existing in the scene.
		globalMgrScript = GameObject.Find ("GameObjectGlobalMgr").GetComponent<GlobalMgr>();

	}
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "ball") {
			// I know ball exists in this block
 			globalMgrScript.aryBallInBlock.Add(this.name);
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "ball") {
			// I know ball left from this block
			globalMgrScript.aryBallInBlock.Remove(this.name);

		}
	}
}
