/*
 * Holds the runtime records for enemy waves and the parser that fills them. MakeEnemyData splits a
 * wave string into enemy entries. Enemy reads each entry's '|' fields into an EnemyRuntimeData and
 * spreads the enemy count over its positions. Case rolls the chances of each drop case into the
 * case_items dictionary, keyed by the text before ':'.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class CaseItemRuntimeData
{
    public string case_id;
    public string id;
    public string name;
    public int num;

    public CaseItemRuntimeData(string id, string name, int num)
    {
        this.id = id;
        this.name = name;
        this.num = num;
    }
}

public class EnemyPositionData
{
    int pos;
    int num;

    public EnemyPositionData(int pos, int num)
    {
        this.pos = pos;
        this.num = num;
    }
}

public class EnemyRuntimeData
{
    public string id;

    public string name;

    public int num;

    public List<EnemyPositionData> poslist;

    public string positions;

    public float hp;

    public float loop_time = 3;//循环时间差

    public int coin_num;

    public bool is_loop;

    public bool is_boss;

    public bool is_item;

    public Dictionary<string, List<CaseItemRuntimeData>> case_items;

    public EnemyRuntimeData()
    {
    }
}

public class CreateItemData
{
    int id;
    string name;

    public CreateItemData()
    {
    }
}

public class CreateItemPackData
{
    int num;

    List<CreateItemData> items;

    public CreateItemPackData()
    {
    }
}

public static class CreateEnemyData
{
    /// <summary>
    /// The format is "key:id_count_chance/...$...$chance". list[2] is the chance of creating the
    /// dictionary. Each entry's third field is its drop chance and its second field its count.
    /// </summary>
    static void Case(string casestr, EnemyRuntimeData enemyData)
    {
        string[] list = casestr.Split('$');

        // Rate is rolled for every case, but the dictionary is only created once; after any case
        // passes this roll, later cases of the same enemy go on to roll their entries. If no roll
        // passes, case_items stays null even though is_item is true.
        if (GameUtils.Rate(Convert.ToInt32(list[2])) && (enemyData.case_items == null))
            enemyData.case_items = new Dictionary<string, List<CaseItemRuntimeData>>();

        if (enemyData.case_items == null)
            return;

        string[] list2 = list[0].Split(':');

        string[] list3 = list2[1].Split('/');

        foreach (string s in list3)
        {
            string[] list4 = s.Split('_');

            // Each entry is rolled on its own, and passing entries under the same key append to
            // one list.
            if (GameUtils.Rate(Convert.ToInt32(list4[2])))
            {
                if (!enemyData.case_items.ContainsKey(list2[0]))
                {
                    enemyData.case_items.Add(list2[0], new List<CaseItemRuntimeData>());
                }

                enemyData.case_items[list2[0]].Add(new CaseItemRuntimeData(list4[0], string.Empty, Convert.ToInt32(list4[1])));
            }
        }
    }



    static void Enemy(string enemystr, EnemyRuntimeData enemyData)
    {
        string[] list = enemystr.Split('|');

        enemyData.id = list[0];
        enemyData.num = Convert.ToInt32(list[1]);

        string[] pos = list[2].Split('_');

        enemyData.poslist = new List<EnemyPositionData>();

        // The count is split as evenly as possible, with the first positions taking the remainder:
        // 7 enemies over "1_4_9" gives 2 each with 1 left over, so position 1 gets 3 and positions
        // 4 and 9 get 2.
        int range = enemyData.num / pos.Length;
        int range1 = enemyData.num % pos.Length;

        enemyData.positions = list[2];

        foreach (string s in pos)
        {
            if (range1 > 0)
            {
                enemyData.poslist.Add(new EnemyPositionData(Convert.ToInt32(s), range + 1));
                range1--;
            }
            else
            {
                enemyData.poslist.Add(new EnemyPositionData(Convert.ToInt32(s), range));
            }
        }

        // A fourth field of "0" means no drops; otherwise it holds '&'-separated cases, each
        // passed to Case.
        if (list[3] != "0")
        {
            enemyData.is_item = true;

            string[] sss = list[3].Split('&');

            foreach (string s in sss)
            {
                Case(s, enemyData);
            }
        }
        else
        {
            enemyData.is_item = false;
        }

        // Fields 5 and 6 are the loop and boss flags; any value other than "0" counts as true.
        enemyData.is_loop = list[5] == "0" ? false : true;

        enemyData.is_boss = list[6] == "0" ? false : true;
    }

    static void Wave(string wavestr, List<EnemyRuntimeData> enemyData)
    {
        // Entries are separated by commas, and each becomes a new EnemyRuntimeData in order.
        string[] list = wavestr.Split(',');

        EnemyRuntimeData data;

        foreach (string s in list)
        {
            data = new EnemyRuntimeData();
            Enemy(s, data);
            enemyData.Add(data);
        }
    }

    public static List<EnemyRuntimeData> MakeEnemyData(string datastr)
    {
        Debuger.Log(("make string : " + datastr));
        List<EnemyRuntimeData> enemyData = new List<EnemyRuntimeData>();

        Wave(datastr, enemyData);

        return enemyData;
    }
}
