/*
 * Relics screen: a TableView of RelicsRow rows, one per base_copy row other than id 1009, plus
 * totals for collected relics and bonus percentages. closeUI destroys the screen and sends the
 * updated relic state to the server when the user's isRelicsMsg flag is set.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ControllerRelicsN : MonoBehaviour
{
    public Text textNum;

    public Text[] textProperty;

    public Text[] textPropertyStr;

    public TableView tbView;

    public RelicsRow prefab;

    private static TableView.NumberOfCells mc;

    private static TableView.SizeOfIndex md;

    private void Start()
    {
    	// Captured by the row delegate below and indexed by row number.
    	List<Base_copy> baseCopy = Singleton.Instance.DBH.SelectDB<Base_copy>("base_copy", "id != 1009");
        this.tbView.delegateNumberOfCells = delegate(TableView t)
        {
            // The row count is fixed at 9, so baseCopy must hold at least nine rows.
            return 9;
        };
        this.tbView.delegateSizeOfIndex = delegate(TableView t, int i)
        {
            // Every row is 550 units tall.
            return 550f;
        };
        this.tbView.delegateTransformOfIndex = delegate(TableView t, int i)
        {
            // Reuses a recycled row when TableView has one, and creates a new prefab otherwise.
            RectTransform rectTransform = t.DequeueReusabelCell();
            RelicsRow relicsRow;
            if (rectTransform == null)
            {
                relicsRow = UnityEngine.Object.Instantiate<RelicsRow>(this.prefab);
                rectTransform = relicsRow.GetComponent<RectTransform>();
            }
            else
            {
                relicsRow = rectTransform.GetComponent<RelicsRow>();
            }
        	// EndLess rows map their id back to a copy number by subtracting 1000 (1003 gives 3);
        	// other rows use copy 100, which RelicsRow maps to base_copy id 10001.
        	if(baseCopy[i].EndLess == 1){
        		relicsRow.UserRelics = DataPort.relics.GetUserRelicsCopy ( baseCopy[i].id - 1000);
        	}else{
        		relicsRow.UserRelics = DataPort.relics.GetUserRelicsCopy (100);
        	}
            
            relicsRow.setPro();
            return rectTransform;
        };
        this.tbView.ReloadData(-1);
        int count = DataPort.relics.GetUserRelics().Count;
        // Each copy holds eight relics, so with 9 copies the total is shown out of 72.
        this.textNum.text = DataPort.relics.getRelicsAllNum() + "/" + 8 * count;
        string[] propertyStr = Func.propertyStr;
        string[] propertyNameStr = Func.propertyNameStr;
        JsonData relicsJsData = DataPort.relics.getRelicsJsData();
        int num = propertyStr.Length;
        int num2 = 0;
        for (int j = 0; j < num; j++)
        {
            // Four properties share one text block: j = 5 falls in block 1 as its second line, and
            // j divisible by 4 starts a block from empty.
            num2 = j / 4;
            // The stored value is multiplied by 100 and shown with a plus sign and a percent sign.
            this.textProperty[num2].text = ((j % 4 != 0) ? (this.textProperty[num2].text + "\n") : string.Empty) + "+" + float.Parse(relicsJsData[propertyStr[j]].ToString()) * 100f + "%";
            this.textPropertyStr[num2].text = ((j % 4 != 0) ? (this.textPropertyStr[num2].text + "\n") : string.Empty) + propertyNameStr[j];
        }
    }

    private void openRelics(JsonData obj)
    {
    }

    public void hidePanel()
    {
        if (FirstBG.single)
        {
            FirstBG.single.hideOrShowPanel(false);
        }
    }

    public void closeUI()
    {
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_BACK);
        }
        // Destroy is deferred to the end of the frame, so the server call and the unload below
        // still run.
        UnityEngine.Object.Destroy(base.gameObject);
        this.textNum = null;
        this.textProperty = null;
        this.textPropertyStr = null;
        if (DataPort.user.data.isRelicsMsg)
        {
            JsonData jsonData = new JsonData();
            jsonData["relicsStr"] = DataPort.relics.getUpdateRelics();
            // Sends the relic update string; the openRelics callback does nothing with the reply.
            SocketController.api("Relics.openRelics", jsonData, this.openRelics, false);
        }
        if (FirstBG.single)
        {
            FirstBG.single.hideOrShowPanel(true);
        }
        Resources.UnloadUnusedAssets();
    }
}
