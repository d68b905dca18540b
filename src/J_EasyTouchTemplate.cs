using System;

using UnityEngine;

/// <summary>
/// Empty touch handler starting point; Main does nothing, adds no behaviour.
/// </summary>
[Serializable]
public class J_EasyTouchTemplate : MonoBehaviour
{
    
    public void Main()
    {
    }
}
