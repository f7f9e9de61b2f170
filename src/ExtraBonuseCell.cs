/*
 * One row of a pet bonus list: shows the unlock level and name, a value picked by showType, and a
 * tick once the owner's level has reached the unlock level. Callers set BasePetBonus and curLv,
 * then call setPro.
 */
using UnityEngine;
using UnityEngine.UI;


//额外属性的cell
public class ExtraBonuseCell : MonoBehaviour
{
    public Text txtLv;
    public Text txtTile;
    public Text txtInfo;
    public Image imageTick;

    private Base_pet_bonus basePetBonus;
    /// <summary>
    /// Must be set before setPro, since it decides the tick.
    /// </summary>
    public int curLv;

    // Use this for initialization
    void Start()
    {

    }


    public Base_pet_bonus BasePetBonus
    {
        get
        {
            return basePetBonus;
        }

        set
        {
            basePetBonus = value;
        }
    }

    public void setPro()
    {
        txtLv.text = string.Empty+basePetBonus.openLv;
        txtTile.text = basePetBonus.name;
        // showType 0 shows damge as a percent (0.25 gives "25%"), 1 shows speed the same way, and
        // any other value shows magicNum unscaled.
        if (basePetBonus.showType == 0)
        {
            txtInfo.text = basePetBonus.damge * 100 + "%";
        } else if(basePetBonus.showType == 1)
        {
            txtInfo.text = string .Empty + basePetBonus.speed * 100 + "%";
        } else
        {
            txtInfo.text = string.Empty + basePetBonus.magicNum;
        }
        // The unlock level counts as reached when equal, for example openLv 10 with curLv 10 shows
        // the tick.
        if (basePetBonus.openLv <= curLv)
        {
            imageTick.gameObject.SetActive(true);
        }else
        {
            imageTick.gameObject.SetActive(false);
        }
    }
}
