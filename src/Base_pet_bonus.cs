using UnityEngine;
using SimpleSQL;

/// <summary>
/// Row of the pet bonus table: the bonus a pet (iid) has from level openLv on. showType picks
/// the value shown: 0 damge, 1 speed, other magicNum.
/// </summary>
public class Base_pet_bonus {
    public Base_pet_bonus() {

    }

    public int iid { get; set; }
    public int openLv { get; set; }
    public string name { get; set; }
    public int showType { get; set; }
    public float damge { get; set; }
    public float speed { get; set; }
    public int magicNum { get; set; }

}
