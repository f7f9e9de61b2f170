using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the relics table. copy is the chapter (100 for the endless mode) and relicsId the
/// relic's slot in that chapter's User_relics.relics.
/// </summary>
public class Base_relics {
    public Base_relics() {

    }

    [PrimaryKey]
    public int id { get; set; }
    public int copy { get; set; }
    public int relicsId { get; set; }
    public string name { get; set; }
    public string property { get; set; }  // JSON
    public string urlPic { get; set; }

}
