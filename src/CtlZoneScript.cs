using UnityEngine;
using System.Collections;

public class CtlZoneScript : MonoBehaviour {

	public GameObject[] aryCubeTriggerBlock;
	public GameObject objBestWaitingPos; // assigned by Unity Inspector
	public ArrayList listCubeTriggerBlock = new ArrayList();

	public Vector3 bestWaitingPos;

	// Use this for initialization
	void Start () {

		// init cube trigger block array list
		for (int i = 0; i < aryCubeTriggerBlock.Length; i++) {
			// Only names are stored; a null array entry throws here.
			listCubeTriggerBlock.Add(aryCubeTriggerBlock[i].name);
		}


		// init best waiting position for next ball
		bestWaitingPos = objBestWaitingPos.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		// Re-read every frame so moving the marker object moves the waiting spot.
		bestWaitingPos = objBestWaitingPos.transform.position;

	}
}
