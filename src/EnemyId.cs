/// <summary>
/// Enemy ids compared with AI_Base.EnemyId().
/// </summary>
public static class EnemyId
{
	public const int DragonBoss = 9001;
}
