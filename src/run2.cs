using UnityEngine;

/// <summary>
/// The run movement: moves the transform from the two axes along its own facing, at walk's pace.
/// </summary>
public class run2 : MonoBehaviour {
	public float horizontal;
	public float vertical;

	void Update () {
		transform.position += transform.TransformDirection(new Vector3(horizontal, 0, vertical)) * 2 / 100;
	}
}
