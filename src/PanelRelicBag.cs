/*
 * Runs the end-of-fight summary panel. Awake collects the eight relic slots and picks the endless
 * or stage layout and the share picture. Start either shows a timed result for stage 9 or fills
 * the relic grid through InitRelics, where the star count grows with owned and new relics. Both
 * paths start MoveWin, which spawns the win effects and then calls Act. Act slides the buttons in,
 * and TweenEnd clears the static isTween flag that Awake set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelRelicBag : MonoBehaviour
{
    [SerializeField]
    private Star5Comp star5Comp;
    [SerializeField]
    private GameObject timerComp;
    [SerializeField]
    private Text txt_L;
    [SerializeField]
    private Text txt_R;
    [SerializeField]
    private Text txt_gold;
    [SerializeField]
    private Text txt_spar;
    [SerializeField]
    private PlayBtn playBtn;
    [SerializeField]
    private Image shareImg;
    [SerializeField]
    private GameObject shareImage;
    [SerializeField]
    private GameObject rectObj;
    /// <summary>
    /// Icon components of child slots "rect1" to "rect8", filled once in Awake.
    /// </summary>
    private List<ICO_LOAD> listIco;

    private PanelRelicBag_VO vo;

    private User_relics userReilcs;
    private List<Base_relics> baseRelics;
    /// <summary>
    /// Relic slot icons. InitRelics indexes baseRelics and userReilcs.relics by the same position,
    /// so both need at least this many entries.
    /// </summary>
    public ICO_LOAD[] reliceIamge;
    public Text[] text;
    public GameObject buttonUI;
    public GameObject gameWin;
    public GameObject WinObj;

    [SerializeField]
    private GameObject EndLessComp;

    private GameObject Yguang;
    public GameObject pauseUI;
    public static bool isTween = false;

    void Awake()
    {
        // Stays true until TweenEnd or OnDestroy resets it.
        isTween = true;
        TeachManager.finshMission(TeachManager.BtnGoFight, false);
        if (listIco == null)
        {
            listIco = new List<ICO_LOAD>();
            Transform bbb;
            // Slots are named from 1, so i runs 1 to 8. Each slot's "new" marker starts hidden,
            // and InitRelics turns it on only for relics first gained in this fight.
            for (int i = 1; i < 9; i++)
            {
                bbb = rectObj.transform.FindChild("rect" + i).transform;
                Transform aaa = rectObj.transform.FindChild("rect" + i).transform.FindChild("new");
                listIco.Add(bbb.gameObject.GetComponent<ICO_LOAD>());
                aaa.gameObject.SetActive(false);
            }
        }
        timerComp.gameObject.SetActive(false);
        rectObj.gameObject.SetActive(false);
        // Endless mode shows the wave summary instead of stars and the play button.
        if (GameGlobal.mode == GameMode.All)
        {
            star5Comp.gameObject.SetActive(false);
            EndLessComp.SetActive(true);
            EndLessComp.GetComponent<SummaryEndLess>().setInfo(GameGlobal.topWave);
            playBtn.gameObject.SetActive(false);
        }
        else
        {
            EndLessComp.SetActive(false);
            MainSelectCopy.updataNextCopy();
            User_copy copy = DataPort.copy.GetSection(1000 + MainSelectCopy.CurrOldCopyNum);
            // When the third share field parses to 0, the spar share picture is used and the stage
            // is marked in copyShare, which is indexed from 0 while stage numbers start at 1.
            if (int.Parse(copy.shareArr[2]) == 0)
            {
                shareImg.sprite = Func.getResourcesImage("icon/copy/shareSpar");
                MainSelectCopy.copyShare[MainSelectCopy.CurrOldCopyNum - 1] = 1;
            }
            else
            {
                shareImg.sprite = Func.getResourcesImage("icon/screenshot/" + (1000 + MainSelectCopy.CurrOldCopyNum));
            }
        }
    }

    void Start()
    {
        int copy = MainSelectCopy.CurrOldCopyNum;
        // Stage 9 outside endless mode is scored by play time instead of relics.
        if (copy == 9 && GameGlobal.mode != GameMode.All)
        {
            // game_time is divided by 1000, and the result is then split into minutes and seconds.
            int playtime = (int)(GameGlobal.game_time / 1000);
            timerComp.gameObject.SetActive(true);
            rectObj.gameObject.SetActive(false);
            star5Comp.setNum(2, getLastFightStarNum(playtime) * 2, 5);

            // playtime / 60 is already integer division, so Floor changes nothing. For example,
            // 125 gives m = 2 and n = 5, shown as "02" and "05".
            double m = System.Math.Floor((double)(playtime / 60));
            double n = playtime % 60;
            string c = m + "";
            string d = n + "";
            if (m < 10) c = "0" + m;
            if (n < 10) d = "0" + n;
            txt_L.text = c;
            txt_R.text = d;

            // Called directly so the gold and spar texts are filled before the first frame.
            Update();
            StartCoroutine("MoveWin");
        }
        else
        {
            timerComp.gameObject.SetActive(false);
            rectObj.gameObject.SetActive(true);

            if (GameGlobal.mode == GameMode.All)
            {
                // Endless mode reads the relic table and ownership stored under copy 100.
                baseRelics = Singleton.Instance.DBH.SelectDB<Base_relics>("base_relics", "copy = 100");
                userReilcs = DataPort.relics.GetUserRelicsCopy(100);
            }
            else
            {
                baseRelics = Singleton.Instance.DBH.SelectDB<Base_relics>("base_relics", "copy = " + copy);
                userReilcs = DataPort.relics.GetUserRelicsCopy(copy);
            }
            InitRelics();
        }
    }

    /// <summary>
    /// Maps seconds to a star index: 2 to 120 gives 5, 121 to 180 gives 4, 181 to 300 gives 3, 301
    /// to 600 gives 2, above 600 gives 1, and 1 or less gives 0. For example, 150 seconds gives 4,
    /// which Start doubles to 8.
    /// </summary>
    private int getLastFightStarNum(int playtime)
    {
        int index = 0;

        if (playtime > 1 && playtime <= 120)
        {
            index = 5;
        }
        else if (playtime > 120 && playtime <= 180)
        {
            index = 4;
        }
        else if (playtime > 180 && playtime <= 300)
        {
            index = 3;
        }
        else if (playtime > 300 && playtime <= 600)
        {
            index = 2;
        }
        else if (playtime > 600)
        {
            index = 1;
        }

        return index;
    }

    private void upDataUI(PanelRelicBag_VO _vo)
    {
        vo = _vo;
        User_copy copy = DataPort.copy.GetSection(MainSelectCopy.CurrOldCopyNum + 1000);
        // The star count is the number of relics for the stage plus a base of 2.
        int relicsNum = DataPort.relics.GetRelicsNum(MainSelectCopy.CurrOldCopyNum) + 2;
        star5Comp.setNum(vo.starType, relicsNum);
    }

    void Update()
    {
        txt_gold.text = Func.NumAddUint((long)GameGlobal.coinScore);
        txt_spar.text = Func.NumAddUint(GameGlobal.diamondCount);

        // The win glow spawned in MoveWin is kept at the camera's x while it exists. DeletYang
        // clears it.
        if (Yguang)
        {
            float x = Camera.main.transform.position.x;
            Yguang.transform.position = new Vector3(x, 0, 1);
        }
    }

    private void InitRelics()
    {
        // This is the MoveWin start for the relic path. Start begins it itself only on the timed
        // path.
        StartCoroutine("MoveWin");
        int i;
        int len = reliceIamge.Length;
        // The star count starts at a base of 2 and gains one for each relic owned before this
        // fight.
        int num = 2;
        for (i = 0; i < len; i++)
        {
            reliceIamge[i].GetComponent<ICO_LOAD>().loadTexture(Func.getResourcesImage("icon/relics/" + baseRelics[i].urlPic));
            // A stored value of "0" means not owned, so the icon is darkened.
            if (int.Parse(userReilcs.relics[i]) == 0)
            {
                reliceIamge[i].GetComponent<ICO_LOAD>().setColor(ICO_LOAD.ColorAN);
            }
            else
            {
                num++;
            }
        }

        // relicsList holds the relic ids gained in this fight. Each one's slot is found through
        // relicsId in the database row, and its icon is brightened again.
        len = GameGlobal.relicsList.Count;
        Base_relics _vo;
        string strR = "";
        for (i = 0; i < len; i++)
        {
            _vo = Singleton.Instance.DBH.SelectFirstDB<Base_relics>("base_relics", "id = " + GameGlobal.relicsList[i]);
            reliceIamge[_vo.relicsId].GetComponent<ICO_LOAD>().setColor(new Color(1, 1, 1));
            // Only relics not owned before count, and strR keeps a repeated id from being counted
            // twice. The check matches whole entries of the comma list, so id 1 is not confused
            // with "12".
            if (int.Parse(userReilcs.relics[_vo.relicsId]) == 0 && !("," + strR + ",").Contains("," + GameGlobal.relicsList[i] + ","))
            {
                if (strR == "")
                {
                    strR = GameGlobal.relicsList[i] + "";
                }
                else
                {
                    strR += "," + GameGlobal.relicsList[i];
                }

                num++;

                // Slot children are named from 1, so relicsId 0 maps to "rect1".
                Transform aaa = rectObj.transform.FindChild("rect" + (_vo.relicsId + 1)).transform.FindChild("new");
                aaa.gameObject.SetActive(true);
            }
        }


        // Endless mode hides the star component, so the count is only applied otherwise.
        if (GameGlobal.mode != GameMode.All)
        {
            star5Comp.setNum(2, num);
        }
    }

    /// <summary>
    /// Counts stored entries that parse to exactly 1. A value that does not parse as a number
    /// throws.
    /// </summary>
    private int isGetRelics(User_relics userReilcs)
    {
        int len = userReilcs.relics.Length;
        int have = 0;
        for (int i = 0; i < len; i++)
        {
            if (int.Parse(userReilcs.relics[i]) == 1)
            {
                have++;
            }
        }
        return have;
    }

    /// <summary>
    /// 二级游戏结算
    /// </summary>
    /// <param name="coin">In关卡获得的对碎片</param>
    /// <param name="diamonds">In关卡获得的钻石</param>
    /// <param name="Ccoin">累计获得的对碎片</param>
    /// <param name="Cdiamonds">累计获得的钻石</param>
    public void DataCalculation(string coin, string diamonds, string Ccoin, string Cdiamonds)
    {
        // Needs at least four entries in text.
        this.text[0].text = coin;
        this.text[1].text = diamonds;
        this.text[2].text = Ccoin;
        this.text[3].text = Cdiamonds;
    }

    private void Act()
    {
        // Moves buttonUI to local y 8 over one second, then calls TweenEnd on this object.
        Hashtable ht = new Hashtable();
        ht.Add("time", 1);
        ht.Add("islocal", true);
        ht.Add("y", 8);
        ht.Add("oncomplete", "TweenEnd");
        ht.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(this.buttonUI, ht);
        // Cancels every pending Invoke on this behaviour, including the one that started Act.
        CancelInvoke();
    }

    private void TweenEnd()
    {
        if (MainSelectCopy.COPY_Num == 2)
        {
            TeachManager.doMission(TeachManager.BtnGoFight2, playBtn.transform.Find("playType1").gameObject, this.gameObject);
        }

        // Clears the flag that Awake set, marking the summary animation as finished.
        isTween = false;

        if (GameGlobal.mode != GameMode.All)
        {
            shareImage.SetActive(true);
        }
    }

    /// <summary>
    /// The win effects are skipped for an endless run. The two endless flags are then reset, so a
    /// later summary plays the effects again.
    /// </summary>
    IEnumerator MoveWin()
    {
        if (!FightData.IsEndLess)
        {
            GameObject win = (GameObject)GameObject.Instantiate(gameWin);
        }
        yield return new WaitForSeconds(0.3f);
        if (!FightData.IsEndLess)
        {
            // The glow is placed at the game camera's x, and Update keeps it there afterwards.
            float Wx = Camera.main.GetComponent<GameMainControl>().Cx;
            Yguang = (GameObject)GameObject.Instantiate(WinObj, new Vector3(Wx, 0, 1), Quaternion.identity);
        }
        FightData.IsEndLess = false;
        FightData.IsEndLessbuff8 = false;
        Invoke("Act", 0.3f);
    }

    public void DeletYang()
    {
        // Nulling the field stops Update from moving the destroyed object. A collection is then
        // forced.
        Destroy(Yguang);
        Yguang = null;
        System.GC.Collect();
    }

    public void setShareImage()
    {
        shareImage.SetActive(false);
    }

    public void ClickPause()
    {
        // A time scale of 0 also holds WaitForSeconds and Invoke delays until the scale is raised
        // again.
        Time.timeScale = 0;
        GameObject pause = (GameObject)GameObject.Instantiate(pauseUI);
        pause.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        // Makes sure a panel closed before its tween ended does not leave isTween set.
        isTween = false;
    }
}

/// <summary>
/// Default display values. upDataUI reads only starType from it.
/// </summary>
public class PanelRelicBag_VO
{
    public int starType = 2;
    public int starNum = 5;
    public int gold = 12345;
    public int spar = 12;
}
