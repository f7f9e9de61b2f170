/*
 * Plain serialized fields for one bar's texts, button settings and price, with no behaviour.
 */
using UnityEngine;

public class ITEM_BAR_VO : MonoBehaviour {
    public string name;
    public string info;
    public string urlIco;
    public int btnBuyType;
    public int btnBgType;
    public int btnNewType;
    public string btnTitle;
    public int btnMoney;
}
