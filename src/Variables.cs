/// <summary>
/// Values shared across scenes for this run only.
/// </summary>
public static class Variables
{
    public static bool ObjectsRegistered;

    /// <summary>
    /// 1-based level being played.
    /// </summary>
    public static int current_level = 1;

    public static bool LevelComplete;
    public static bool LevelFail;
}
