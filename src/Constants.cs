/// <summary>
/// Shared game settings. Only currentLevel can change, and the lobby resets it to 1. The durations
/// feed Time.time-based animations.
/// </summary>
public static class Constants
{
    public static int currentLevel = 1;
    public const int maxLevel = 2;

    public const int ROAD_SIZE = 64;
    public const int TILE_SIZE = 375;
    public const float SIGN_DURATION = 2.0f;
    public const float TURN_DURATION = 0.5f;
    public const float TRAVERSE_TILE_DURATION = 3.0f;

    public const bool DEBUG_MODE = false;
}
