/*
 * Runs an endless series of waves grouped into sections of ten. Each section's copy record, looked
 * up from sectionid, supplies its wave ids, one stat buff, and the hope and coin values. NextWave
 * advances curWave, loads a new section every tenth wave, and ends the game when no sections are
 * left. Wave ids are parsed into wave data one at a time and kept one ahead in a queue. The
 * multipliers in player_buffer scale the player, fairy and tower base stats from LevelDataInit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




public class LevelAllWave : LevelCreater
{
    // 參考資料
    public static int[] sectionid = 
    {
        10001,
        10002,
        10003,
        10004,
        10005,
        10006,
        10007,
        10008,        
        10009,
        10010,                        
	};

    /// <summary>
    /// Number of sections loaded so far, and the next index into sectionid; reaching its length
    /// means every section has been run.
    /// </summary>
    private int sectionCount = 0;
    private int sectionWave  = 0;
    /// <summary>
    /// Wave ids from loaded sections that are still waiting to be parsed, in record order.
    /// </summary>
    private Queue<string> sectionWaveIDs;
    /// <summary>
    /// Parsed waves ready to run; it normally holds the wave loaded ahead of the current one.
    /// </summary>
    private Queue<F_WaveData> waveDatas;

    private AddBuff player_buffer;

    void Start()
    {
        sectionWaveIDs = new Queue<string>();
        waveDatas      = new Queue<F_WaveData>();

        InitEnemyBuf();

        // 預測怪物ID, 快取資料,
        for ( int i=1; i<=9; ++i)
        {
            for (int j = 1; j <= 5; ++j)
            {
                // Requests ids 1001 to 9005 (i, "00", j) and discards the results, so the calls
                // only act on the enemy table.
                GameGlobal.db_base_enemy.GetItem(i + "00" + j);
            }
        }

        GameUtils.DelayRun(this, 0.5f, () => {
            Init(string.Empty);   
        });
    }

    private void UpdateAttackData()
    {
        Debuger.Log("default{" + LevelDataInit.playerDamage + ", " 
                               + LevelDataInit.playerThump + ", "
                               + LevelDataInit.playerThumpRatio + ", "
                               + LevelDataInit.fairyDamage + ", "
                               + LevelDataInit.fairyTime + ", "
                               + LevelDataInit.towerDamage + ", "
                               + LevelDataInit.towerTime + "}");
        #region -- player --
        {
            PlayerController player = GameUtils.GetPlayer();
            if (player != null)
            {
                // Each stat is its base value times its multiplier, so a 0.2 damage buff gives
                // player damage = base * 1.2.
                player.damage = LevelDataInit.playerDamage * player_buffer.player_damage;
                player.thump = LevelDataInit.playerThump * player_buffer.player_tdamage;
                player.thumpRate = LevelDataInit.playerThumpRatio * player_buffer.player_tpercent;
            }
        }
        #endregion
        #region -- fairy --
        {
            BulletCreater bc = GameUtils.GetFairy();
            if (bc != null)
            {
                bc.bulletDamage = LevelDataInit.fairyDamage * player_buffer.fairy_damage;
                // A speed buff shortens the fire interval: a 0.25 fairy speed buff gives fireTime
                // = base / 1.25 = 0.8 * base.
                bc.fireTime = LevelDataInit.fairyTime * (1.0f / player_buffer.fairy_speed);
        }
        }
        #endregion
        #region -- tower --
        {
            TowerScript tower = GameUtils.GetTower();
            if (tower != null)
            {
                tower.bc.bulletDamage = LevelDataInit.towerDamage * player_buffer.tower_damage;
                tower.bc.fireTime = LevelDataInit.towerTime * (1.0f / player_buffer.tower_speed);
            }
        }
        #endregion

        Debuger.Log("after buf{" + (LevelDataInit.playerDamage * player_buffer.player_damage) + ", "
                               + (LevelDataInit.playerThump * player_buffer.player_tdamage) + ", "
                               + (LevelDataInit.playerThumpRatio * player_buffer.player_tpercent) + ", "
                               + (LevelDataInit.fairyDamage * player_buffer.fairy_damage) + ", "
                               + (LevelDataInit.fairyTime * player_buffer.fairy_speed) + ", "
                               + (LevelDataInit.towerDamage * player_buffer.tower_damage) + ", "
                               + (LevelDataInit.towerTime * player_buffer.tower_speed) +"}");
    }

    private bool LoadCopyData()
    {
        // Returns false once every section has been loaded, which NextWave treats as the end of
        // the game.
        if (sectionCount >= sectionid.Length) {
            return false;
        }

        Debuger.Log("---------- Load Copy Data ---------");
        Base_copy data = FightEnemyData.GetBaseCopy(sectionid[sectionCount].ToString());
        string[] ids = data.Wave.Split(',');
        sectionCount++;
        foreach (string id in ids ) {
            sectionWaveIDs.Enqueue(id);
        }

        // "3,25" parses to id 3 and percent 0.25, and the UI gets the whole percent back, 25.
        BuffData buff = new BuffData(data.Buff);
        GameUtils.GetUIScript().Get_EndLessDate(buff.id, buff.percent * 100);
        // player attack buff !!!!
        player_buffer.Reset();
        // Multipliers are reset just before this, so buffs do not stack across sections; an id
        // that matches no case leaves every multiplier at 1.
        switch (buff.id)
        {
            case (int) BuffId.PlayerDamage:
                player_buffer.player_damage += buff.percent;
                break;
            case (int)BuffId.PlayerThumpRatio:
                player_buffer.player_tpercent += buff.percent;
                break;
            case (int)BuffId.PlayerThump:
                player_buffer.player_tdamage += buff.percent;
                break;
            case (int)BuffId.TowerDamage:
                player_buffer.tower_damage += buff.percent;
                break;
            case (int)BuffId.TowerSpeed:
                player_buffer.tower_speed += buff.percent;
                break;
            case (int)BuffId.FairyDamage:
                player_buffer.fairy_damage += buff.percent;
                break;
            case (int)BuffId.FairySpeed:
                player_buffer.fairy_speed += buff.percent;
                break;
            case (int)BuffId.Skill:
                player_buffer.skill_speed += buff.percent;
                break;
        }
        Debuger.Log("buffer : " + player_buffer.player_damage + ", "
                                 + player_buffer.player_tdamage + ", "
                                 + player_buffer.player_tpercent + ", "
                                 + player_buffer.fairy_damage + ", "
                                 + player_buffer.fairy_speed + ", "
                                 + player_buffer.tower_damage + ", "
                                 + player_buffer.tower_speed + ", ");
        // Stats are rebuilt from base values, which drops the previous section's buff.
        UpdateAttackData();
        // Coin value per drop is the section's gold output divided by its drop count.
        LevelDataInit.coin_value = data.GoldOut / data.goldNum;
        // The hope switch is decided here, once per section, against whatever realDamage holds
        // now.
        LevelDataInit.hope.SetHopeVlaue(data.hope);
        return true;
    }

    private F_WaveData GetWaveData(string id)
    {
        return GameDataPraser.BaseFight( FightEnemyData.GetBaseFight(id) );
    }


    private void LoadWaveData()
    {
        // Does nothing when no ids are queued; a null parse result is dropped and leaves waveDatas
        // unchanged.
        if (sectionWaveIDs.Count <= 0) {
            return;
        }

        F_WaveData data;
        string id = sectionWaveIDs.Dequeue();
        data = GetWaveData(id);
        Debug.Log("Load Wave["+ id +"] Data ");
        if (data == null) {
            return;
        }

        waveDatas.Enqueue(data);

        // Frees assets that are no longer referenced after each wave load.
        Resources.UnloadUnusedAssets();
    }



    override public void Init(string level_id)
    {
        // Starts at -1, so the first NextWave moves to wave 0 and loads the first section.
        curWave = -1;
        sectionCount = 0;
        sectionWave  = 0;
        if (GameGlobal.fui != null)
            GameGlobal.fui.GetWaveMax(0);
        NextWave();
    }

    override public void NextWave()
    {
        curWave++;
        LevelDataInit.hope.curWave = curWave;
        // topWave is 1-based; it is lowered again when no section is left, so it records the last
        // wave actually reached.
        GameGlobal.topWave = curWave + 1;

        float loadTime = 0.2f;
        // Waves 0, 10, 20 and so on start a new section; with ten sections, the call at wave 100
        // finds none and ends the game.
        if (curWave % 10 == 0)
        {
            if (!LoadCopyData())
            {
                Debuger.Log("All Wave runned !!!!!!");
                GameWinProcess();
                GameGlobal.topWave--;
                return;
            }
            // Loads the section's first wave now, so NextWaveProcess has data ready.
            LoadWaveData();

            // From the second section on, the wave counter effect plays before the wave starts;
            // the first section starts at once.
            if (curWave > 0)
            {
                //  wave 數字 滾動 特效 !!
                GameGlobal.fui.EndLessRefresh(3, () => {
                    NextWaveProcess();
                });
            }
            else
            {
                NextWaveProcess();
            }
        }
        else
        {
            NextWaveProcess();
        }
    }

    private void NextWaveProcess()
    {
        if (GameGlobal.fui != null)
            GameGlobal.fui.SetCrrentTimes(curWave + 1);
        
        // Falls back to loading one wave on the spot when the queue is empty.
        if (waveDatas.Count > 0)
            RunWave( waveDatas.Dequeue() );
        else
        {
            LoadWaveData();
            RunWave(waveDatas.Dequeue());
        }

        // Half a second later the next id is parsed ahead, so the following NextWave finds it
        // queued.
        GameUtils.DelayRun(this, 0.5f, () => {
            LoadWaveData();
        });
    }
}
