/*
 * At start, parses a fixed wave string with GameDataPraser.BaseFightStr. For each enemy's chests,
 * it calls SelectItem ten times and logs the items drawn, or a miss when it returns null. This
 * exercises chest drop selection once and does nothing per frame.
 */
using UnityEngine;

public class TestPresent : MonoBehaviour {

	// Use this for initialization
	void Start () {
        string dataStr = "1004|5|1_2_3_4|001:wp1_1_1$0$1|1|0|0,1003|5|1_2_3_4|001:wp1_1_1$0$50&004:wp2_1_20/wp3_1_50/wp4_1_30$0$20|1|0|0";
        F_WaveData fd = GameDataPraser.BaseFightStr(dataStr);
        foreach (var enemyData in fd.enemys)
        {
            Debuger.Log("-- enemy : " + enemyData.id);
            foreach (var chestData in enemyData.chests)
            {
                Debuger.Log("^^ chest " + chestData.id + " : " + chestData.items.Count);
                // Ten draws per chest show how often SelectItem gives nothing and which item
                // counts it picks.
                for (int i = 0; i < 10; i++)
                {
                    RT_Chest rtData = chestData.SelectItem();
                    if (rtData != null)
                    {
                        string rtst = "(" + i + ") runtime item [" + rtData.items.Count + "] ";
                        // Builds a single log line from each drawn item's count and id.
                        foreach (var rtItem in rtData.items)
                        {
                            rtst += "item [" + rtItem.num + "," + rtItem.id + "]";
                        }
                        Debuger.Log(rtst);
                    }
                    else
                    {
                        Debuger.Log("(" + i + ") no get item");
                    }
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
