/// <summary>
/// Where the player stands, as kept in AI_Control.IsRL: -1 left, 1 right, -6 far left, 6 far right.
/// </summary>
public enum playerPos
{
	initialize = 0,
	Left = -1,
	Right = 1,
	FarLeft = -6,
	FarRight = 6,
}
