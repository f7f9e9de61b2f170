/// <summary>
/// Three movement directions, with Stop between Left and Right.
/// </summary>
public enum Dir
{
    Left,
    Stop,
    Right,
}
