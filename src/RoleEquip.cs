/*
 * Shows the equipped items of one hero. initUI destroys any previous cells, creates a
 * UserEquipCell for each non-zero equip slot, then sizes and moves the background using tables
 * indexed by the number of equipped items. curHeight returns the same height so
 * PropertyRoleController can size its scroll area.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//英雄装备
public class RoleEquip : MonoBehaviour
{
    public Text txtInfo;
    public GameObject cell;
    public GameObject addParent;
    public GameObject bgSize;
    public GameObject bgPoint;
    /// <summary>
    /// Count of non-zero slots from the last initUI; it indexes both tables, so it must stay within
    /// 0 to 3.
    /// </summary>
    public int equipNum = 0;

    private User_pet userPet;
    
    /// <summary>
    /// Background height for 0, 1, 2 or 3 equipped items; bgPointArr holds the matching y
    /// positions.
    /// </summary>
    private int[] bgSizeArr = new int[] {130, 240, 385, 524 };
    private int[] bgPointArr = new int[] {0,   -34, -179, -314 };

    private List<GameObject> userEquipCells = new List<GameObject>();

    public User_pet UserPet
    {
        get
        {
            return userPet;
        }

        set
        {
            userPet = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }

    public void initUI()
    {
        int count = userEquipCells.Count;
        for (int i = 0; i < count; i++)
        {
            // The old cells are destroyed and the list replaced, so a rebuild never mixes old and
            // new cells.
            Destroy(userEquipCells[i].gameObject);
        }
        userEquipCells = new List<GameObject>();

        count = userPet.equip.Length;
        equipNum = 0;
        GameObject goUserCell;
        for (int i = 0; i < count; i++)
        {
            // Slot entries are numeric strings, and "0" means the slot is empty; the slot index i
            // is passed on to the cell.
            if (int.Parse(userPet.equip[i]) != 0)
            {
                goUserCell = Instantiate(cell);
                goUserCell.GetComponent<UserEquipCell>().setPro(int.Parse(userPet.equip[i]), i);
                goUserCell.transform.SetParent(addParent.transform, false);

                equipNum++;
                userEquipCells.Add(goUserCell);
            }
        }
        
        // Re-enabled on each call because a previous call with no items may have hidden it.
        bgPoint.SetActive(true);
        if (equipNum == 0)
        {
            txtInfo.text = Language.Get("RoleEquip.1");
            bgPoint.SetActive(false);
        }
        else
        {
            txtInfo.text = string.Empty;
        }

        // The array value goes into the y coordinate.
        bgPoint.transform.localPosition = new Vector3(bgPoint.transform.localPosition.x, bgPointArr[equipNum], bgPoint.transform.localPosition.z);
        // For example 2 equipped items give a height of 385 and a y of -179.
        float allHight = bgSizeArr[equipNum];
        float width = bgSize.GetComponent<RectTransform>().rect.width;
        bgSize.GetComponent<RectTransform>().sizeDelta = new Vector2(width, allHight);
    }

    public int curHeight()
    {
        return bgSizeArr[equipNum];
    }
}
