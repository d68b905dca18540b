using UnityEngine;

/// <summary>
/// Hands AiPerson's destination to the steering agent. AiPerson raises m_bNavRequestCompleted to
/// ask for a new route; each request is sent once, and the flag rises again on arrival.
/// </summary>
[RequireComponent (typeof (SteeringAgentComponent))]
public class Interaction_Foo : MonoBehaviour {
	public SteeringAgentComponent m_SteeringAgentComponent;
	public bool m_bNavRequestCompleted = true;
	public float ArrivalDistance;
	public Vector3 destPos;

	void Awake () {
		m_SteeringAgentComponent = GetComponent<SteeringAgentComponent>();
		m_SteeringAgentComponent.Arrived += OnArrived;
		destPos = transform.position;
	}

	void Update () {
		if (m_bNavRequestCompleted)
		{
			m_SteeringAgentComponent.SteerTo(destPos, ArrivalDistance);
			m_bNavRequestCompleted = false;
		}
	}

	void OnArrived () {
		m_bNavRequestCompleted = true;
	}
}
