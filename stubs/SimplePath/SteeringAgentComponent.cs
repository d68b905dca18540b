// Stand-in for the SimplePath path-finding asset's steering agent: the asset is not rebuilt here.
// The agent moves its object in a straight line toward the target it is given, at m_maxSpeed per
// second of game time, until within the arrival distance, then reports its arrival.
using System;
using UnityEngine;

public class SteeringAgentComponent : MonoBehaviour
{
    public float m_maxSpeed = 5f;
    public event Action Arrived;
    Vector3 target;
    float arrivalDistance;
    bool moving;

    public void SteerTo(Vector3 target, float arrivalDistance)
    {
        this.target = target;
        this.arrivalDistance = arrivalDistance;
        moving = true;
    }

    void Update()
    {
        if (!moving) return;
        var toTarget = target - transform.position;
        float step = m_maxSpeed * Time.deltaTime;
        transform.position += toTarget.magnitude <= step ? toTarget : toTarget.normalized * step;
        if (Vector3.Distance(transform.position, target) <= arrivalDistance)
        {
            moving = false;
            Arrived?.Invoke();
        }
    }
}
