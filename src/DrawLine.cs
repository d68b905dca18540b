/*
 * Draws one world-space segment from pos1 to pos2 with a LineRenderer it adds in Start. Endpoints
 * are re-read every frame, so other code moves the line by setting those fields.
 */
using UnityEngine;
public class DrawLine : MonoBehaviour{
	public LineRenderer lineRenderer;
	public Vector3 pos1;
	public Vector3 pos2;
	public Color  c1 = Color.yellow;
	public Color c2 = Color.red;
	public int lengthOfLineRenderer = 2;

	void Start() {
		lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		// Starts in c2, red by default, the same colour SetColorRed restores.
		lineRenderer.SetColors(c2, c2);
		lineRenderer.SetWidth(0.2f,0.2f);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
		lineRenderer.useWorldSpace = true;
	}
	
	void Update() {
		lineRenderer.SetPosition(0, pos1);
		lineRenderer.SetPosition(1, pos2);
	}
	
	public void SetColorGreen(){
		lineRenderer.SetColors(c1, c1);
	}
	
	public void SetColorRed(){
		lineRenderer.SetColors(c2, c2);
	}
}
