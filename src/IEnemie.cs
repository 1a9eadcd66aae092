/// <summary>
/// Marks what the air strike can hit: LevelLogic.AirTargets holds these, and SpounPosition and
/// BasicEnemie add and remove themselves there.
/// </summary>
public interface IEnemie
{
}
