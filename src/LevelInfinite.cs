/*
 * Generates an endless run of waves. Init starts the wave counter at -1 and calls NextWave, and
 * each NextWave call advances the counter, shows the 1-based wave number in the UI and passes a
 * newly built wave to RunWave. Every tenth wave has one random boss, and every other wave has five
 * of one random enemy type.
 */
using UnityEngine;
using System.Collections.Generic;

#region 无尽关卡配置，计算关卡数组
public class LevelInfinite : LevelCreater {
	int[] enemyid = {1001, 1002, 1003, 2001, 2002, 2003, 3001, 3002, 3003, 4001, 4002, 4003, 5001, 5002, 5003, 5004, 6001, 6002, 6003, 6004, 7001, 7002, 7003, 7004, 8001, 8002, 8003, 8004};
	int[] bossid = {1004, 2004, 3004, 4004, 5005, 6005, 7005, 8005};

    void Start() {
        InitEnemyBuf();
        Init(string.Empty);
    }

    public override void Init(string level_id) {
		// Starting at -1 means the increment in NextWave makes the first wave 0.
		curWave = -1;
		if(GameGlobal.fui!=null)
			GameGlobal.fui.GetWaveMax(0);
        NextWave();
    }

    public override void NextWave() {
        curWave++;
		if(GameGlobal.fui!=null)
			GameGlobal.fui.SetCrrentTimes(curWave + 1);
		RunWave(MakeWaveData());
    }

    public override void AddEnemy(GameObject enemy) {
        base.AddEnemy(enemy);
    }

    public override void DecEnemy(GameObject enemy) {
        base.DecEnemy(enemy);
    }

    F_WaveData MakeWaveData() {
		F_WaveData wd = new F_WaveData();
		wd.enemys = new List<F_EnemyData>();
		// Integer division makes enemy health step up every ten waves. Waves 1–9 (curWave 0–8)
		// give count 0 and bloodScale 1, wave 10 gives 2.5, and wave 20 gives 4.
		int count = (curWave+1)/10;
		float bloodScale = 1 + 1.5f * count;
		// Random.Range with int bounds excludes the upper bound, so the index covers the whole
		// array.
		if((curWave + 1) % 10 != 0) wd.enemys.Add(MakeEnemyData(enemyid[Random.Range(0,enemyid.Length)].ToString(), 5, bloodScale, false));
		else wd.enemys.Add(MakeBossData(bossid[Random.Range(0,bossid.Length)].ToString(), 1, bloodScale));
		return wd;
    }

	F_EnemyData MakeBossData(string id, int num, float bloodScale) {
		return MakeEnemyData(id, num, bloodScale, true);
	}

    F_EnemyData MakeEnemyData(string id, int num, float bloodScale, bool isBoss) {
		F_EnemyData ed = new F_EnemyData();
		ed.id = id;
		ed.num = num;
		ed.blood_coef = bloodScale;
		ed.loop = 0;
		ed.is_stay = false;
		ed.positions = new List<F_Position>();
		AddPos(ed, num);        	
		ed.chests = null;
		ed.crash = 0;
		ed.tomb = 0;
		ed.is_boss = isBoss;
		Debug.Log("Make Enemy Data : blood "+bloodScale+", "+ed.blood_coef);
		return ed;
    }

    void AddPos(F_EnemyData ed, int num) {
        ed.positions.Add(new F_Position(0, num));
    }
}
#endregion
