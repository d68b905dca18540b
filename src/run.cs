using UnityEngine;

/// <summary>
/// The run animation: drives the animator from the two axes, as walk does.
/// </summary>
public class run : MonoBehaviour {
	public float horizontal;
	public float vertical;
	Animator anim;

	void Awake (){
		anim = GetComponent<Animator> ();
	}

	void Update () {
		anim.SetFloat ("speed", Mathf.Abs(vertical*2));
		anim.SetFloat ("direction", horizontal*2);
	}
}
