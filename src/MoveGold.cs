using UnityEngine;

/// <summary>
/// Reward gold effect: flies to the gold counter at local (x, y) as MoveSpar flies to the gem counter.
/// </summary>
public class MoveGold : MoveSpar
{
	public void moveGetGold(float x, float y)
	{
		moveGetSpar(x, y);
	}
}
