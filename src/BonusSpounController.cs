using UnityEngine;

/// <summary>
/// The level's bonus spawner object; LevelLogic keeps it as SpounBonus and calls nothing on it.
/// </summary>
public class BonusSpounController : MonoBehaviour
{
}
