/// <summary>
/// Direction names shared by input, movement and the car display.
/// </summary>
public static class CarDirections
{
    public const string UP = "Up";
    public const string RIGHT = "Right";
    public const string DOWN = "Down";
    public const string LEFT = "Left";
}
