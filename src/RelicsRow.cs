/*
 * One row of the relics screen for a single copy: the title from base_copy, an owned-over-total
 * count, eight RelicsCell icons and a row of stars. The cells are created on the first setPro and
 * reused on later calls, so a recycled row only refreshes them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RelicsRow : MonoBehaviour
{
    public RelicsCell cell;

    public GameObject addParent;

    public Text txtTitle;

    public Text txtNum;

    public GameObject[] stars;

    private User_relics userRelics;

    private Base_copy baseCopy;

    /// <summary>
    /// Kept across setPro calls so a reused row fills its existing eight cells instead of adding
    /// more.
    /// </summary>
    private List<RelicsCell> relicsCells = new List<RelicsCell>();

    public User_relics UserRelics
    {
        get
        {
            return this.userRelics;
        }
        set
        {
            this.userRelics = value;
        }
    }

    public void setPro()
    {
        // Copy 100 maps to base_copy id 10001 and any other copy to 1000 plus the copy, for
        // example 3 gives 1003.
        int id = (this.userRelics.copy != 100) ? (1000 + this.userRelics.copy) : 10001;
        this.baseCopy = Singleton.Instance.DBH.SelectFirstDB<Base_copy>("base_copy", "id = " + id);
        int curRelicsNum = DataPort.relics.getCurRelicsNum(this.userRelics.id);
        this.txtNum.text = string.Concat(new object[]
        {
            curRelicsNum,
            "/",
            this.userRelics.relics.Length
        });
        this.txtTitle.text = this.baseCopy.name;
        int num = 8;
        List<Base_relics> list = Singleton.Instance.DBH.SelectDB<Base_relics>("base_relics", "copy = " + this.userRelics.copy);
        // Exactly eight cells are filled, so both the base_relics list and the user's relics array
        // need at least eight entries.
        for (int i = 0; i < num; i++)
        {
            // New cells are made only until there are eight; they are added in order, so index i
            // matches the cell for relic i.
            if (this.relicsCells.Count < 8)
            {
                RelicsCell relicsCell = UnityEngine.Object.Instantiate<RelicsCell>(this.cell);
                relicsCell.transform.SetParent(this.addParent.transform, false);
                this.relicsCells.Add(relicsCell);
            }
            this.relicsCells[i].BaseRelicse = list[i];
            // Each relics entry is a numeric string parsed into the cell's open state.
            this.relicsCells[i].isOpen = int.Parse(this.userRelics.relics[i]);
            this.relicsCells[i].setPro();
        }
        num = this.stars.Length;
        for (int i = 0; i < num; i++)
        {
            // Each star stands for two relics: full width once curRelicsNum reaches 2(i+1), half
            // width when one short, otherwise zero. With 5 owned, stars 0 and 1 are full, star 2
            // is half and star 3 is empty.
            int num2 = (i + 1) * 2;
            if (curRelicsNum - num2 >= 0)
            {
                this.stars[i].GetComponent<RectTransform>().sizeDelta = new Vector2(77.6f, 75f);
            }
            else if (curRelicsNum - num2 == -1)
            {
                this.stars[i].GetComponent<RectTransform>().sizeDelta = new Vector2(38.8f, 75f);
            }
            else
            {
                this.stars[i].GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 75f);
            }
        }
    }

    private void OnDestroy()
    {
        this.relicsCells = null;
    }
}
