/*
 * Runs the gold shop panel. Awake renames the object and loads the type 2 rows of base_cost_get.
 * Start creates one GoldCell per row under addParent and turns off the top bar's gold tip. On
 * close, toJava runs directly when TeachManager.finshMission returns false, and is otherwise only
 * handed to it as a callback. toJava destroys the panel, may point the tutorial at the pet button,
 * and unloads unused assets. OnDestroy clears SystemOpen.currOpen only when it is this panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerGold : MonoBehaviour
{
	public GameObject cell;
	public GameObject addParent;
	public UnityEngine.UI.Image imagePic;
	public GameObject txt1;

	private List<Base_cost_get> bcg = new List<Base_cost_get>();

	void Awake()
	{
		this.gameObject.name = "buyGold";
		this.bcg = Singleton.Instance.DBH.SelectDB<Base_cost_get>("base_cost_get", "type = 2", "");
	}	
	// Use this for initialization
	void Start ()
	{

        this.txt1.GetComponent<UnityEngine.UI.Text>().text = Language.Get("buyGold.1");
		int length = this.bcg.Count;
		for (int i = 0; i < length; i++)
		{
			GameObject go = GameObject.Instantiate(cell) as GameObject;
			go.GetComponent<GoldCell>().BaseCostGet = this.bcg[i];
			// Passing false keeps the prefab's local layout under the container.
			go.transform.SetParent(this.addParent.transform,false);
		}
		this.imagePic.sprite = Func.getResourcesImage("icon/cost/spar6");

        ContronllerTopBar topBar = GameObject.Find("topBar").GetComponent<ContronllerTopBar>();
        topBar.isShowGoldTip = false;
        topBar.goldTip.SetActive(topBar.isShowGoldTip);
	}
	
	public void CloseUI()
	{
		if (SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
		}
        if (!TeachManager.finshMission(TeachManager.BtnCloseGold, true, toJava))
        {
            this.toJava();
        }
	}
    private void toJava()
    {
        GameObject.Destroy(this.gameObject);

        if (TeachManager.isNextMy(TeachManager.BtnOpenPet) && FirstBG.single.PanelProterty)
        {
            GameObject btn = FirstBG.single.PanelProterty.gameObject.transform.Find("Scroll/Move/MiddleBarSprite/Button001 (2)/Button").gameObject;
            TeachManager.doMission(TeachManager.BtnOpenPet, btn);
        }
        Resources.UnloadUnusedAssets();
    }
    void OnDestroy()
	{
		if (SystemOpen.currOpen == this.gameObject)
		{
			SystemOpen.currOpen = null;
            SystemOpen.isOpenType = SystemOpen.TYPE_NORMAL;
		}
	}

	public void gotoBuyGems()
	{
		if (SoundManage.single)
		{
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		}
		// The panel is closed first, then the gem shop opens in CanvasUI2's container.
		this.CloseUI();
		SystemOpen.SelectType (SystemOpen.SystemType.BuyGems, GameObject.Find ("CanvasUI2").transform.FindChild ("container").gameObject);
		
	}
}
