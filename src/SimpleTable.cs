/*
 * On start, runs one query joining each weapon to its type description, writes one line per weapon
 * into the assigned GUI text, then appends the name of the first weapon whose ID is above 4.
 */
using UnityEngine;
using SimpleSQL;

public class SimpleTable : MonoBehaviour 
{
    public SimpleSQLManager dbManager;
    public GUIText outputText;

    // Start is called before the first frame update
    void Start () 
    {
        SimpleDataTable weaponInfo = dbManager.QueryGeneric("SELECT W.WeaponID, W.WeaponName, W.Damage, W.Cost, W.Weight, W.WeaponTypeID, T.Description AS WeaponTypeDescription FROM Weapon W JOIN WeaponType T ON W.WeaponTypeID = T.WeaponTypeID ORDER BY W.WeaponID ");
		outputText.text = "Weapons\n\n";
		foreach(SimpleDataRow w in weaponInfo.rows)
		{
			// Numeric indexes follow the SELECT order: 1 is WeaponName, 3 is Cost and 6 is the
			// WeaponTypeDescription alias.
			outputText.text += "Name: '" + w[1].ToString() + "' Damage:" + w["Damage"].ToString() + " Cost:" + w[3].ToString() + " Weight:" + w["Weight"].ToString() + " Type:" + w[6] + "\n";
		}

		outputText.text += "\nFirst record where the WeaponID > 4: ";
		try	{
			outputText.text += dbManager.QueryGeneric("SELECT WeaponName FROM Weapon WHERE WeaponID > 4").rows[0][0].ToString() + "\n";
		}
		catch //Will fail if no records are found
		{
			outputText.text += "No record found\n";
		}        
    }
}
