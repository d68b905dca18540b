using System;

using UnityEngine;

/// <summary>
/// Empty button handler starting point; Main does nothing, adds no behaviour.
/// </summary>
[Serializable]
public class J_EasyButtonTemplate : MonoBehaviour
{
    
    public void Main()
    {
    }
}
