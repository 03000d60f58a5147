/// <summary>
/// Names of the scenes the game loads; MapController reloads the map scene as "Level".
/// </summary>
public static class Scenes
{
    public const string MAP = "Level";
}
