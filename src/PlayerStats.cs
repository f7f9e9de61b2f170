using SimpleSQL;

/// <summary>
/// PlayerID is an auto-incremented primary key, so inserts take their ID from the database.
/// </summary>
public class PlayerStats
{
	public PlayerStats()
	{
	}

	/// <summary>
	/// Gets or sets the player ID.
	/// </summary>
	/// <value>The player I.</value>
	[PrimaryKey()]
	[AutoIncrement()]
	public int PlayerID {get;set;}

	/// <summary>
	/// Gets or sets the name of the player.
	/// </summary>
	/// <value>The name of the player.</value>
	public string PlayerName {get;set;}

	/// <summary>
	/// Gets or sets the total kills.
	/// </summary>
	/// <value>The total kills.</value>
	public int TotalKills {get;set;}

	/// <summary>
	/// Gets or sets the points.
	/// </summary>
	/// <value>The points.</value>
	public int Points {get;set;}
}
