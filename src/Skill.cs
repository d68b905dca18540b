using UnityEngine;

/// <summary>
/// The component on GameObjectSkillMgr that RayCastTest and AiPerson fetch; the skills themselves are worked in RayCastTest.
/// </summary>
public class Skill : MonoBehaviour {
}
