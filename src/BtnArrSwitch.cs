/*
 * Turns an array of GameObjects into a tab-like group: clicking one shows its "enabled" child and
 * hides its "disabled" child, does the reverse for all the others, and runs the matching entry of
 * a parallel action array. The constructor gives each object a Button, adding one if none exists,
 * with a listener that sends its index to onClickBtn. onClickBtn asks setBtnStatus first and runs
 * the action only when the selection really changed. cID holds the current index and is shared by
 * every method; filterIDs lists one-based IDs whose action runs without changing the selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BtnArrSwitch
{
    private GameObject[] btnArr;
    private Action[] actionArr;
    private int[] filterIDs;   //存储要过滤当前点击的按钮ID
    /// <summary>
    /// Zero-based index of the highlighted button. It stays -1 until the first successful
    /// selection, and while it is -1 selectAgain does nothing.
    /// </summary>
    private int cID  = -1;
    private int selectID = -1; //当前默认显示打开的ID

    public BtnArrSwitch( GameObject[] _btnArr, Action[] _actionArr, int[] _filter = null )
    {
        filterIDs = _filter;
        btnArr = _btnArr;
        actionArr = _actionArr;

        if (btnArr == null || actionArr == null)
            return;

        initEvent();
    }

    /// <summary>
    /// 初始化默认选中的按钮
    /// </summary>
    public void initSelect(int _selectID = 1)
    {
        if (btnArr == null || actionArr == null)
            return;
        if (_selectID < 0)
            _selectID = 0;
        // _selectID is one-based: it is clamped to 0..Length and then reduced by one, so 1 selects
        // index 0. A value of 0 or below becomes -1, and when no filter entry matches,
        // setBtnStatus rejects it while cID is still -1, so nothing is selected.
        if (_selectID > btnArr.Length)
            _selectID = btnArr.Length;

        selectID = _selectID -1;
        onClickBtn(selectID);
    }

    public int currID { get { return cID; } }



    private void initEvent()
    {
        for (int i = 0; i < btnArr.Length; i++)
        {
            Button btn = btnArr[i].gameObject.GetComponent<Button>();
            if (btn == null)
            {
                btn = btnArr[i].gameObject.AddComponent<Button>();
            }
            btnAddEvent(btn, i);
        }
    }

    private void btnAddEvent(Button _btn, int id)
    {
        // The lambda captures the parameter id, so each button keeps its own index. Capturing the
        // for-loop variable i in initEvent instead would give every listener the final value.
        _btn.onClick.AddListener(() => { onClickBtn(id); });
    }

    private void onClickBtn( int id )
    {
		// A false result means either a filtered ID, whose action setBtnStatus has already run, or
		// a repeat click on the current button. In both cases the action must not run again here.
		if ( !setBtnStatus( id ) ) return;
        actionArr[id]();
    }

	/// <summary>
	/// 设置按钮的状态
	/// </summary>
    public bool setBtnStatus( int id )
    {
        //过滤当前点击的按钮ID
        if (filterIDs != null)
        {
            // A filtered button runs its action and returns before any highlight change, so cID
            // stays on the previous tab.
            for (int i = 0; i < filterIDs.Length; i++)
            {
                if (id+1 == filterIDs[i])
                {
                    actionArr[id]();
                    return false;
                }
            }
        }
        // A click on the already highlighted button changes nothing and runs no action.
        if (cID == id)
            return false;
        for (int i = 0; i < btnArr.Length; i++)
        {
            // Each button needs children named exactly "disabled" and "enabled". Find returns null
            // when one is missing, and reading .gameObject from it then throws.
            GameObject disable = btnArr[i].transform.Find("disabled").gameObject;
            GameObject enable = btnArr[i].transform.Find("enabled").gameObject;
            if (id == i)
            {
                disable.SetActive(false);
                enable.SetActive(true);
            }
            else
            {
                disable.SetActive(true);
                enable.SetActive(false);
            }
        }
        cID = id;

		return true;
    }

    /// <summary>
    /// Reapplies the highlight for cID and runs its action again even though the selection has not
    /// changed. This skips both the filter and the repeat-click check in setBtnStatus.
    /// </summary>
    public void selectAgain()
    {
        if (cID == -1)
            return;
        for (int i = 0; i < btnArr.Length; i++)
        {
            GameObject disable = btnArr[i].transform.Find("disabled").gameObject;
            GameObject enable = btnArr[i].transform.Find("enabled").gameObject;
            if (cID == i)
            {
                disable.SetActive(false);
                enable.SetActive(true);
            }
            else
            {
                disable.SetActive(true);
                enable.SetActive(false);
            }
        }
        actionArr[cID]();
    }



    /// <summary>
    /// 移除监听
    /// </summary>
    public void onRemove()
    {
        // Relies on each object still having the Button that initEvent found or added.
        for (int i = 0; i < btnArr.Length; i++)
        {
            Button btn = btnArr[i].gameObject.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
        }
    }
}
