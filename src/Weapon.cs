using SimpleSQL;

/// <summary>
/// WeaponTypeDescription matches the alias in SimpleTable's joined query, so a row from that query
/// can fill this class.
/// </summary>
public class Weapon
{
    /// <summary>
    /// WeaponTypeID is the key joined to WeaponType; WeaponID is the primary key.
    /// </summary>
    public Weapon() {}
    /// <summary>
    /// Gets or sets the weapon ID.
    /// </summary>
    /// <value>The weapon I.</value>
    [PrimaryKey()]
	public int WeaponID {get;set;}

    /// <summary>
    /// Gets or sets the name of the weapon.
    /// </summary>
    /// <value>The name of the weapon.</value>
    public string WeaponName {get;set;}

    /// <summary>
    /// Gets or sets the damage.
    /// </summary>
    /// <value>The damage.</value>
    public float Damage {get;set;}

    /// <summary>
    /// Gets or sets the cost.
    /// </summary>
    /// <value>The cost.</value>
    public float Cost {get;set;}

    /// <summary>
    /// Gets or sets the weight.
    /// </summary>
    /// <value>The weight.</value>
    public float Weight {get;set;}

    /// <summary>
    /// Gets or sets the type of the weapon.
    /// </summary>
    /// <value>The type of the weapon.</value>
    public int WeaponTypeID {get;set;}

    /// <summary>
    /// Gets or sets the weapon type description.
    /// </summary>
    /// <value>The weapon type description.</value>
    public string WeaponTypeDescription {get;set;}
}
