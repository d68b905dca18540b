using UnityEngine;

public class CollisionCheck : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls this once when a collision with this object begins.
	/// </summary>
	void OnCollisionEnter(Collision col){

		if (col.gameObject.tag == "wall") {
		}

		
	}

}
