/*
 * Each frame, reads the Vertical axis, sets the Animator's speed and direction floats, and moves
 * the object along z.
 */
using UnityEngine;

public class walk : MonoBehaviour {
	Animator anim;

	void Awake (){
		anim = GetComponent<Animator> ();
	}

	void Update () {
		var vUp = Input.GetAxis ("Vertical");
		anim.SetFloat ("speed", Mathf.Abs(vUp*2));
		anim.SetFloat ("direction", vUp*2);
		var pos = transform.position;
		pos.z += vUp *2 / 100;
		transform.position = pos;

	}
}
