using System;

using UnityEngine;

/// <summary>
/// Empty joystick handler starting point; Main does nothing, adds no behaviour.
/// </summary>
[Serializable]
public class J_EasyJoystickTemplate : MonoBehaviour
{	
    
    public void Main()
    {
    }
}
