/// <summary>
/// Indexes into AudioManager.Clips for the sounds the options popup names; each is a clip no
/// numbered call uses, within the 0 to 38 range the code already needs.
/// </summary>
public static class AudioTags
{
    public const int click = 17;
    public const int menu_click = 18;
    public const int menu_bg = 19;
    /// <summary>
    /// The loop LevelLogic starts when a level begins.
    /// </summary>
    public const int level_bg = 11;
}
