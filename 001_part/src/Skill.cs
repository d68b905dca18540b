using UnityEngine;

/// <summary>
/// The component on GameObjectSkillMgr that RayCastTest and AiPerson fetch; it holds nothing yet.
/// </summary>
public class Skill : MonoBehaviour {
}
