/*
 * Runs the achievement panel. It shows the user's spar count and keeps it current through
 * DataPort.user.onValueChanged, unsubscribing in OnDestroy. Start wires a TableView whose row
 * count is the number of level-1 base achievements, each row 126 high. Rows reuse dequeued cells
 * or instantiate new ones wired to moveSpar. moveSpar spawns a Diamonds prefab at the claimed
 * cell's screen point for the gem fly animation.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ControllerAchieve : MonoBehaviour {
	public AchieveCell cell;
	public GameObject addParent;
	public Text sparText;
	public TableView tbView;
	private GameObject[] sparArr;
	void Awake () {
		// The first value is written raw; later updates go through Func.NumAddUint.
		this.sparText.text = string.Empty + DataPort.user.data.spar;
		DataPort.user.onValueChanged += changeUserMoney;
	}

	void changeUserMoney (User obj)
	{
		this.sparText.text = string.Empty + Func.NumAddUint(obj.spar);
	}

    void Start()
    {
        tbView.delegateNumberOfCells = (TableView t) =>
        {
            List<Base_achieve> arrBaseAchieve = Singleton.Instance.DBH.SelectDB<Base_achieve>("base_achieve", "lv = 1", "");

            return arrBaseAchieve.Count;
        };
        tbView.delegateSizeOfIndex = (TableView t, int i) =>
        {
            return 126;
        };
        tbView.delegateTransformOfIndex = (TableView t, int i) =>
        {
            RectTransform rt = t.DequeueReusabelCell();
            AchieveCell item;
            if (rt == null)
            {
                item = Instantiate(cell);
                item.callBackMove = moveSpar;
                rt = item.GetComponent<RectTransform>();
            }
            else
            {
                item = rt.GetComponent<AchieveCell>();
            }

            // The row count comes from the level-1 table while the content comes from the i-th
            // user achievement, so the two lists must line up by index.
            item.UserAchieve = DataPort.achieve.GetUserAchieveIndex(i);
            item.setPro();
            return rt;
        };
        tbView.ReloadData();
    }

	public void moveSpar(Vector3 v3)
	{
		GameObject go = Resources.Load<GameObject>("Diamonds");
	    GameObject go2 = GameObject.Instantiate(go) as GameObject;
		go2.transform.SetParent(this.transform);
		go2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(v3.x,v3.y,v3.z));
		go2.gameObject.SetActive(false);
		go2.GetComponent<MoveSpar> ().moveGetSpar (-179f,453f);
	}

	public void CloseUI()
	{
		this.gameObject.SetActive(true);
		if (SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
		}
		Destroy(this.gameObject);
		if (FirstBG.single)
		{
			FirstBG.single.hideOrShowPanel(true);
		}
		Resources.UnloadUnusedAssets ();
	}
	public void hidePanel()
	{
		if (FirstBG.single)
		{
			FirstBG.single.hideOrShowPanel(false);
		}
	}

	void OnDestroy()
	{
		DataPort.user.onValueChanged -= changeUserMoney;
	}
}
