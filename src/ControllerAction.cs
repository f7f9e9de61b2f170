/*
 * Builds the action shop list. Awake loads every base_cost_get row with type 1. Start sizes the
 * scroll content and instantiates one ActionCell per row, assigning its record. Closing destroys
 * the panel, and OnDestroy frees SystemOpen's current-open slot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UI;
using System;

public class ControllerAction : MonoBehaviour
{
    public GameObject cell;
    public GameObject addParent;

    public GameObject scrollVAll;

    public GameObject txt1;
    private List<Base_cost_get> bcg = new List<Base_cost_get>();
    void Awake()
    {
        bcg = Singleton.Instance.DBH.SelectDB<Base_cost_get>("base_cost_get", "type = 1", string.Empty);
    }
    void Start()
    {
        txt1.GetComponent<Text>().text = Language.Get("buyAction.1");
        int length = bcg.Count;

        // Content height is cell height times row count plus 50, e.g. 6 rows of 120 give 770. The
        // width is kept.
        float toH = cell.GetComponent<RectTransform>().rect.height * length + 50;
        float toW = scrollVAll.GetComponent<RectTransform>().rect.width;
        scrollVAll.GetComponent<RectTransform>().sizeDelta = new Vector2(toW, toH);
        GameObject ob;
        for (int i = 0; i < length; i++)
        {
            ob = UnityEngine.Object.Instantiate(cell) as GameObject;

            // Assigning the record runs setPro on the new cell before it is parented.
            ob.GetComponent<ActionCell>().BaseCostGet = bcg[i];
            // false keeps the cell's local layout values instead of its world position.
            ob.transform.SetParent(addParent.transform, false);
        }
        ob = null;
    }
    public void CloseUI()
    {
        if (SoundManage.single)
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }
    void OnDestroy()
    {
        // SystemOpen state is cleared only if this panel is the one registered as open.
        if (SystemOpen.currOpen == gameObject)
        {
            SystemOpen.currOpen = null;
            SystemOpen.isOpenType = SystemOpen.TYPE_NORMAL;
        }
    }
}
