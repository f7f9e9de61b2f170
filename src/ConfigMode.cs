/*
 * Defines the level configuration model (the F_ classes), the runtime drop results (the RT_
 * classes) and a static parser that builds waves of enemies from delimited strings. GameDataPraser
 * splits a wave string on ',' into enemy records, and each record on '|' into fields. Field 2 is
 * split on '_' into spawn positions. Field 3 is split on '&' into chests, each chest on '$' and
 * ':', and its item list on '/' and '_'. At runtime F_Chest.SelectItem passes the chest's rate
 * check, then either tests every item independently or picks exactly one by cumulative rate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 物品
/// </summary>
public class F_Item {
	public string id;
	public int num;
	public int rate;
	
	public F_Item(string id, int num, int rate) {
		this.id = id;
		this.num = num;
		this.rate = rate;
	}


	/// <summary>
	/// Returns an RT_Item only when GameUtils.Rate(rate) is true and null otherwise, so callers
	/// must check for null.
	/// </summary>
	public RT_Item SelectItme() {
		if(GameUtils.Rate(rate)) {
			return new RT_Item(id, num);
		}

		return null;
	}
}

/// <summary>
/// 各种宝箱
/// </summary>
public class F_Chest {
	public string id;
	public List<F_Item> items;
	public SelectType selectType;
	public int rate;
	
	public F_Chest(string id, SelectType type, int rate) {
		this.id = id;
		this.selectType = type;
		this.rate = rate;
	}

	/// <summary>
	/// Returns null when the chest's own rate check fails. In Multple mode the RT_Chest is created
	/// only when the first item succeeds, so if every item fails the result stays null rather than
	/// an empty chest. In One mode, once the chest check passes, a chest holding exactly one item
	/// is returned.
	/// </summary>
	public RT_Chest SelectItem() {
		RT_Chest rt = null;
		
		if(GameUtils.Rate(this.rate)) {
			switch(selectType) {
			case SelectType.Multple :
				Debuger.Log("select some items");
				foreach(var item in this.items) {
					RT_Item it = item.SelectItme();
					if(it != null) {
						if(rt == null) {
							rt = new RT_Chest(this.id);
						}
						if(rt.items == null) {
							rt.items = new List<RT_Item>();
						}
						rt.items.Add(it);
					}
				}
				break;
			case SelectType.One :
				rt = new RT_Chest(this.id);
				rt.items = new List<RT_Item>();
				rt.items.Add(this.SelectItemOne());
				break;
			}
		}
		
		return rt;
	}

	/// <summary>
	/// Walks cumulative rate bands. For example, with rates 30, 50, 20 and a roll of 65, the total
	/// becomes 30 (65 is larger), then 80 (65 &lt;= 80), so the second item is chosen. The loop
	/// stops before the last item, which is the fallback whenever no earlier band covers the roll.
	/// Its own rate is therefore never read. The list must hold at least one item, or the fallback
	/// index is -1 and indexing throws.
	/// </summary>
	private RT_Item SelectItemOne() {

		int pencent = GameUtils.RatePercent();
		int totle = 0;
		
		for(int i = 0; i < items.Count-1; ++i) {
			totle += items[i].rate; // 一次加上一个几率 当某区间大于随机数 则掉落
			if(pencent <= totle) {
				return new RT_Item(items[i].id, items[i].num);
			}
		}
		
		return new RT_Item(items[items.Count-1].id, items[items.Count-1].num);
	}
}

/// <summary>
/// 各种生成位置
/// </summary>
public class F_Position {
	/// <summary>
	/// 0 : 正常,
	/// 1 : 摔倒,
	/// 2 : 两边悬停,
	/// 3 : 左边摔倒,
	/// 4 : 右边摔倒
	/// </summary>
	public int pos;
	public int num;
	
	public F_Position(int pos, int num) {
		this.pos = pos;
		this.num = num;
	}
}

/// <summary>
/// 敌人数据
/// </summary>
public class F_EnemyData {
	public string id;
	public int num;
	public List<F_Position> positions;
	public List<F_Chest> chests;
	public float blood_coef;
	public float loop;
	public bool is_boss;
	public bool is_stay;
	public int crash;
	public int tomb;

	/// <summary>
	/// True for any nonzero loop value, including negative ones.
	/// </summary>
	public bool is_loop {
		get {
			return this.loop != 0;
		}
	}
}

// 怪物波数数据
public class F_WaveData {
	public List<F_EnemyData> enemys;
}

// 一关数据
public class F_LevelData {
	public List<F_WaveData> waves;
}


/// <summary>
/// 运行是物品
/// </summary>
public class RT_Item {
	public string id;
	public int num;

	public RT_Item(string id, int num) {
		this.id = id;
		this.num = num;
	}
}

/// <summary>
/// 运行时  怪物身上的宝箱
/// </summary>
public class RT_Chest { 
	public string id;
	public List<RT_Item> items;

	public RT_Chest(string id) {
		this.id = id;
	}
}


/// <summary>
/// 运行是的怪物信息
/// </summary>
public class RT_Enemy {
	public float hp;
	public List<RT_Chest>  chests;
	public bool isStay;
}


public static class GameDataPraser {


	/// <summary>
	/// Returns null for a null argument; otherwise parses bf.data the same way BaseFightStr does.
	/// </summary>
	public static F_WaveData BaseFight(Base_fight bf) {
		if (bf == null) {
			return null;
		}
		F_WaveData lvData = new F_WaveData ();
		string[] enemys = bf.data.Split (',');
		foreach (string eny in enemys) {
			Enemy (eny, lvData);
		}
		
		return lvData;
	}

	/// <summary>
	/// Has no null check, so a null string throws on Split.
	/// </summary>
	public static F_WaveData BaseFightStr(string bfstr) {
		F_WaveData wd = new F_WaveData ();

		string[] enemys = bfstr.Split (',');
		foreach (string eny in enemys) {
			Enemy (eny, wd);
		}

		return wd;
	}
	/// <summary>
	/// Enemy the specified enemy and wd.
	/// id, num, pos stage1, chest stage2, bloodnum stage3, loop
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	/// <param name="wd">Wd.</param>
	private static void Enemy(string enemy, F_WaveData wd) {

		// Field order is 0 id, 1 count, 2 positions, 3 chests, 4 blood_coef, 5 loop, 6 is_boss, 7
		// is_stay, 8 crash and 9 tomb. A record needs at least ten fields or indexing throws.
		// Numeric fields throw FormatException on non-numeric text.
		string[] enemyIns = enemy.Split ('|');
		if (wd.enemys == null) {
			wd.enemys = new List<F_EnemyData> ();
		}
		F_EnemyData ed = new F_EnemyData ();
		ed.id = enemyIns [0];
		ed.num = Convert.ToInt32 (enemyIns [1]);
		ed.blood_coef = (float)Convert.ToDouble (enemyIns [4]);
		ed.loop = (float)Convert.ToDouble (enemyIns [5]);
		// Any text other than exactly "0" counts as true, here and for is_stay.
		ed.is_boss = enemyIns [6] == "0" ? false : true;
		ed.is_stay = enemyIns [7] == "0" ? false : true;
		ed.crash = Convert.ToInt32 (enemyIns [8]);
		ed.tomb = Convert.ToInt32 (enemyIns [9]);

		wd.enemys.Add (ed);
		Position (ed.num, enemyIns [2], ed);

		// A chest entry of exactly "0" is skipped inside Chest, which is how a record says it has
		// no chests.
		string[] chests = enemyIns [3].Split ('&');
		
		foreach (string ter in chests) {
			Chest (ter, ed);
		}
	}
	/// <summary>
	/// Position the specified pos and wd.
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="positions">Pos.</param>
	/// <param name="wd">Wd.</param>
	private static void Position(int num, string positions, F_EnemyData wd) {
		// Splits num evenly over the positions and hands the remainder out one at a time to random
		// positions. For example, num 7 with "0_1_3" gives 2 each, and 1 extra goes to a random
		// index. Random.Range with int arguments excludes the upper bound, so every index
		// 0..Length-1 can be picked. The indexing assumes wd.positions was empty before this call,
		// which holds for a fresh F_EnemyData.
		string[] posArray = positions.Split('_');
		int enemynum = num / posArray.Length;
		int less = num % posArray.Length;

		if (wd.positions == null) {
			wd.positions = new List<F_Position>();
		}

		foreach(string p in posArray) {
			wd.positions.Add(new F_Position(Convert.ToInt32(p), enemynum));
		}

		for(; less > 0; less--) {
			wd.positions[UnityEngine.Random.Range(0, posArray.Length)].num += 1;
		}
		
	}

	/// <summary>
	/// Only "0" selects One; any other text selects Multple.
	/// </summary>
	private static SelectType GetSelectType(string str) {
		if (str == "0") {
			return SelectType.One;
		} else {
			return SelectType.Multple;
		}
	}

	/// <summary>
	/// The expected shape is "chestId:item/item$selectType$rate". For example,
	/// "c1:a_1_50/b_2_50$0$100" gives chest c1 in One mode with rate 100 and two items.
	/// </summary>
	private static void Chest(string chest, F_EnemyData wd) {

		if (chest == "0") {
			return;
		}

		if (wd.chests == null) {
			wd.chests = new List<F_Chest>();
		}

		string[] cArray = chest.Split('$');
		string[] chestAndItem = cArray[0].Split(':');
		string[] items = chestAndItem[1].Split('/');
		F_Chest co = new F_Chest(chestAndItem[0], GetSelectType(cArray[1]), Convert.ToInt32(cArray[2]));
		wd.chests.Add(co);
		foreach(var i in items) {
			Item(i, co);
		}
	}

	/// <summary>
	/// Each item is "id_num_rate"; fewer than three parts throws.
	/// </summary>
	private static void Item(string item, F_Chest co) {
		string[] cArray = item.Split('_');
		if (co.items == null) {
			co.items = new List<F_Item>();
		}
		co.items.Add(new F_Item(cArray[0], Convert.ToInt32(cArray[1]), Convert.ToInt32(cArray[2])));  //(item, num, prob)
	}
	
	/// <summary>
	/// Only logs bc.Wave and builds no data.
	/// </summary>
	static public void BaseCopy(Base_copy bc)
	{
		 Debuger.Log( bc.Wave);
	}
}
