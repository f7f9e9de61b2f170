using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// Location identified by LocationID, the primary key.
/// </summary>
public class Location
{
	/// <summary>
	/// AdjacentLocations starts empty so neighbours can be added without a null check.
	/// </summary>
	public Location()
	{
		AdjacentLocations = new List<Location>();
	}

	/// <summary>
	/// Gets or sets the location ID.
	/// </summary>
	/// <value>The location I.</value>
	[PrimaryKey()]
	public int LocationID {get;set;}

	/// <summary>
	/// Gets or sets the name of the location.
	/// </summary>
	/// <value>The name of the location.</value>
	public string LocationName {get;set;}

	/// <summary>
	/// Gets or sets the adjacent locations.
	/// </summary>
	/// <value>The adjacent locations.</value>
    public List<Location> AdjacentLocations {get;set;}
}
