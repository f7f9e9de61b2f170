/*
 * Shows a level-gated upgrade button in one of three states, chosen once in Start from the public
 * fields. The button is not yet open when userLv is below openLv, locked when isLock is set, and
 * open otherwise. Each state toggles which texts and icons are visible. The locked and open states
 * show the price from needMoney, the open state also shows the bonus from addNum, and the closed
 * state shows the required level. Because setInit runs only in Start, changing the fields later
 * does not update the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvBtn : MonoBehaviour
{

    [SerializeField]
    private Text txt_title;

    [SerializeField]
    private Text txt_add;

    [SerializeField]
    private Text txt_money;

    [SerializeField]
    private Text txt_noOpen;

    [SerializeField]
    private Text txt_btnLabel;

    [SerializeField]
    private Button btn;

    [SerializeField]
    private Image img_lock;

    [SerializeField]
    private Image img_gold;

    //需要的数量
    public int needMoney;
    public int addNum;
    // 说明文字
    public string title;
    public bool isCanOpen;
    public bool isLock;
    public int userGold;
    public int userShpar;
    //按钮要求的打开等级
    public int openLv = 1;

    /// <summary>
    /// 1是金钱按钮 2是钻石按钮
    /// </summary>
    private int moneyType = 1; 
    /// <summary>
    /// 要消耗多少大本钱
    /// </summary>
    private int moneyNeed = 1264;
    /// <summary>
    /// 现在的等级
    /// </summary>
    public int userLv = 1;

    void Start()
    {
        setInit();
    }

    public void OnClick()
    {
        print("qqqq");
    }
    

    /// <summary>
    /// Uses integer division before rounding, so 1500 shows "1.00K". The "M" range divides by
    /// 1000000, so 250000 shows "0.25M". Values of 1000000 or more return an empty string.
    /// </summary>
    private string addNum2()
    {
        string teplistStr = string.Empty;
        float pre = 0;
        if (addNum < 1000)
        {
            teplistStr = addNum + string.Empty;
        }
        else if (addNum >= 1000 && addNum < 10000)
        {
            pre = Mathf.Round(addNum / 1000);
            teplistStr = pre.ToString("0.00") + "K";
        }
        else if (addNum >= 10000 && addNum < 1000000)
        {
            pre = addNum / 1000000f;
            teplistStr = pre.ToString("0.00") + "M";
        }
        return teplistStr;
    }
    /// <summary>
    /// Formats needMoney with the same tiers as addNum2, so 5400 shows "5.00K" because 5400 / 1000
    /// is already the integer 5 before rounding.
    /// </summary>
    private string needMoney2()
    {
        string teplistStr = string.Empty;
        float pre = 0;
        if (needMoney < 1000)
        {
            teplistStr = needMoney + string.Empty;
        }
        else if (needMoney >= 1000 && needMoney < 10000)
        {
            pre = Mathf.Round(needMoney / 1000);
            teplistStr = pre.ToString("0.00") + "K";
        }
        else if (needMoney >= 10000 && needMoney < 1000000)
        {
            pre = needMoney / 1000000f;
            teplistStr = pre.ToString("0.00") + "M";
        }

        return teplistStr;
    }

    private void setInit()
    {
        // The level gate is checked before isLock, so a button below its open level shows the
        // closed state even when isLock is set.
        if (userLv < openLv)
        {
            setNoOpen();
        }
        else
        {
            if (isLock)
            {
                setLock();
            }
            else
            {
                setOpen();
            }
        }
    }

    /// <summary>
    /// The locked state keeps the button and price visible and adds the lock icon, but hides the
    /// bonus text that only the open state fills.
    /// </summary>
    private void setLock()
    {
        btn.gameObject.SetActive(true);
        txt_add.gameObject.SetActive(false);
        txt_money.gameObject.SetActive(true);
        txt_noOpen.gameObject.SetActive(false);
        txt_btnLabel.gameObject.SetActive(true);
        img_lock.gameObject.SetActive(true);
        img_gold.gameObject.SetActive(true);
        txt_btnLabel.text = Language.Get("LvBtn.1");
        txt_title.text = title;
        txt_money.text = needMoney2();
      
    }

    private void setOpen()
    {
        btn.gameObject.SetActive(true);
        txt_add.gameObject.SetActive(true);
        txt_money.gameObject.SetActive(true);
        txt_noOpen.gameObject.SetActive(false);
        txt_btnLabel.gameObject.SetActive(true);
        img_lock.gameObject.SetActive(false);
        img_gold.gameObject.SetActive(true);
        txt_btnLabel.text = Language.Get("LvBtn.2");
        txt_title.text = title;
        txt_money.text = needMoney2();
        txt_add.text = Language.Get("LvBtn.3") + " +" + addNum2();
    }

    /// <summary>
    /// The closed state hides the button and price entirely and shows the open level through a
    /// localised text.
    /// </summary>
    private void setNoOpen()
    {
        btn.gameObject.SetActive(false);
        txt_add.gameObject.SetActive(false);
        txt_money.gameObject.SetActive(false);
        txt_noOpen.gameObject.SetActive(true);
        txt_btnLabel.gameObject.SetActive(false);
        img_lock.gameObject.SetActive(true);
        img_gold.gameObject.SetActive(false);
        txt_title.text = title;
        txt_noOpen.text = Language.Get("LvBtn.4", openLv.ToString());
    }

}
