/// <summary>
/// Index into AudioManager.Clips for the medkit sound, a clip no other call uses.
/// </summary>
public static class AudiEnum
{
    public const int Medkit = 20;
}
