/*
 * Runs a level as a sequence of enemy waves. Init turns the comma-separated Wave string of the
 * level's copy data into a wave list, preloads each enemy prefab, and calls NextWave. Each wave
 * creates EnemyCreater objects that get this controller through lc. Enemies are registered through
 * the Add methods and removed through DecEnemy. When enemyList empties, DecEnemy starts the next
 * wave, and running past the last wave triggers the win sequence. createrList, the category lists
 * and loopTriggerCounter are shared by these paths.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelCreater : MonoBehaviour, IPlayController {

    /// <summary>
    /// Every live enemy of the current wave. When it becomes empty in DecEnemy, the wave ends.
    /// </summary>
    protected List<GameObject> enemyList;
    protected List<GameObject> loopEnemyList;
    protected List<GameObject> normalEnemyList;
    protected List<GameObject> tagEnemyList;
    protected List<GameObject> createrList;
    /// <summary>
    /// Number of registered enemies whose EnemyController.isLoopTrigger is set. NextWave resets it
    /// to 0.
    /// </summary>
    protected int loopTriggerCounter;

    public event Action EvInit;
    public event Action<int> EvNextWave;
    public event Action EvBeginLoopEnemy;
    public event Action EvAddLoopEnemy;

    private F_LevelData db_level_data;
    protected int curWave;
    /// <summary>
    /// Running slot index passed to GetBornPosition across all rows of one wave. RunWave resets it
    /// to 0.
    /// </summary>
    private int waveEnemyIndex;

    /// <summary>
    /// InitEnemyBuf must run first: Init ends in NextWave, which uses createrList right away.
    /// </summary>
    void Start () {
		 
		InitEnemyBuf ();
		Init (LevelDataInit.levelID.ToString());
	}
	
    /// <summary>
    /// Drops the subscribers of EvInit and EvNextWave when this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (EvInit != null)
            GameUtils.RemoveObjectEvent(this, EvInit.GetInvocationList(), "EvInit");
        if (EvNextWave != null)
            GameUtils.RemoveObjectEvent(this, EvNextWave.GetInvocationList(), "EvNextWave");
    }

    protected void InitEnemyBuf(){

		enemyList = new List<GameObject> ();
		createrList = new List<GameObject> ();
		loopEnemyList = new List<GameObject> ();
		normalEnemyList = new List<GameObject> ();
		tagEnemyList = new List<GameObject> ();
	}

	private bool HasLoopEnemy(GameObject obj){
		return obj.GetComponent<EnemyController>().isLoopTrigger;
	}

	private bool IsBoos(GameObject obj){
		return obj.GetComponent<EnemyController> ().isBoss;
	}

    //for impl boss
	public virtual void AddEnemy(GameObject obj){

		// obj needs an EnemyController, because GetComponent returns null without one and reading
		// isLoopTrigger would then throw.
		if ( HasLoopEnemy(obj) ) {
			loopTriggerCounter ++;
		} 

		enemyList.Add (obj);
	}

	public void AddLoopEnemy(GameObject obj){
		loopEnemyList.Add (obj);
        if (EvAddLoopEnemy != null)
            EvAddLoopEnemy();
	}

	public void AddNormalEnemy(GameObject obj){
		
		normalEnemyList.Add (obj);
	}

	public void AddTagEnemy(GameObject obj){
		
		tagEnemyList.Add (obj);
	}

	/// <summary>
	/// Bosses are skipped. Each other enemy's Kill is deferred by 0.02 s through DelayRun on its
	/// own controller, so it runs after this loop has finished.
	/// </summary>
	public void KillAllEnemy(){


		for (int i = 0; i < enemyList.Count; i ++) {

            var ec = enemyList[i].GetComponent<EnemyController>();
            if (!ec.isBoss)
                GameUtils.DelayRun(ec, 0.02f, () => { ec.Kill();});

		}
	}
	
	/// <summary>
	/// Example: a wave with two loop-trigger enemies has a counter of 2. Removing the first drops
	/// it to 1 and the creators stay; removing the second drops it to 0 and CleanCreater destroys
	/// every creator. If the wave has no loop triggers, the counter is already 0, so any removal
	/// clears the creators.
	/// </summary>
	public virtual void DecEnemy(GameObject obj){
		
		if ( HasLoopEnemy(obj) ) {
			loopTriggerCounter --;
		}

        if (loopTriggerCounter <= 0)
            CleanCreater();

		enemyList.Remove (obj);
		loopEnemyList.Remove (obj);

		//for impl boss
		if ( !normalEnemyList.Remove (obj) )
			tagEnemyList.Remove (obj);

		//start boss level
		if (normalEnemyList.Count <= 0
			&& loopEnemyList.Count <= 0
			&& tagEnemyList.Count > 0) {
            if (EvBeginLoopEnemy != null)
                EvBeginLoopEnemy();

            for (int i = 0; i < createrList.Count; i++)
                createrList[i].GetComponent<EnemyCreater>().ResumeInfiniteCreate();
		}

		// The wave ends only when every registered enemy is gone. isKillAll is reset after the
		// next wave has been started.
		if (enemyList.Count <= 0) {
            NextWave();
            GameGlobal.isKillAll = false;
        }
	}

    /// <summary>
    /// Takes index 0 on each pass until the list is empty. Each object leaves the list before
    /// Destroy, so the loop always ends.
    /// </summary>
    protected void CleanCreater()
    {

        while (createrList.Count > 0)
        {
            GameObject go = createrList[0];
            createrList.Remove(go);
            Destroy(go);
        }
    }

    /// <summary>
    /// Only forgets the reference; the creator object is not destroyed here.
    /// </summary>
    public void DelCreater(GameObject obj)
    {
        createrList.Remove(obj);
    }

	public virtual void Init(string level_id){

        // level_id comes from LevelDataInit.levelID, and the copy's hope value is passed to the
        // shared BattleHope.
        Base_copy copyData = FightEnemyData.GetBaseCopy(level_id);
        LevelDataInit.hope.SetHopeVlaue(copyData.hope);

        // Example: Wave "11,12,13" gives three fight lookups. Any entry for which BaseFight
        // returns null is skipped, so the wave count can be smaller than the number of IDs.
        string[] fightArr = copyData.Wave.Split(',');

        db_level_data = new F_LevelData();
        db_level_data.waves = new List<F_WaveData>();

        for (int i = 0; i < fightArr.Length; i++)
        {
            F_WaveData wd = GameDataPraser.BaseFight(FightEnemyData.GetBaseFight(fightArr[i]));
            if (wd == null) continue;

            db_level_data.waves.Add(wd);

            foreach (var item in wd.enemys)
            {
                // Loads each enemy prefab once so it is already cached when spawning starts; the
                // result is discarded.
                Base_enemy enemy = Singleton.Instance.DBH.SelectFirstDB<Base_enemy>("base_enemy", "id=" + item.id, string.Empty);
                Func.getResourcesGameObject(enemy.url);
            }

        }


        // Starts at -1 so that the first NextWave lands on wave 0.
        curWave = -1;

        if (GameGlobal.fui != null)
        {
            GameGlobal.fui.GetWaveMax(db_level_data.waves.Count);
        }
        if (EvInit != null)
            EvInit();

        NextWave();
    }
	
	/// <summary>
	/// Order: destroy the old creators, reset the loop counter, advance curWave, publish it to
	/// hope, then raise EvNextWave. EvNextWave is also raised with a value equal to the wave count
	/// once the last wave is done. Example with 3 waves: waves 0 and 1 start at once, wave 2 starts
	/// after a delay, and 3 triggers the win.
	/// </summary>
	public virtual void NextWave(){

        CleanCreater();

		loopTriggerCounter = 0;
        curWave++;

        LevelDataInit.hope.curWave = curWave;

        if (EvNextWave != null)
            EvNextWave(curWave);

        if (curWave < db_level_data.waves.Count)
        {
            if (curWave == db_level_data.waves.Count - 1)
            {

                // On level 9 the last wave starts after a plain one-second delay, with no warning
                // effect.
                if (LevelDataInit.levelName == 9)
                {
                    GameUtils.DelayRun(this, 1, () => {

                        RunWave(db_level_data.waves[curWave]);
                        if (GameGlobal.fui != null)
                        {
                            GameGlobal.fui.SetCrrentTimes(curWave + 1);
                        }

                    });
                }
                else
                {
                    GameObject prefab = (GameObject)GameGlobal.res_manager.Load("items/warning");

                    if (prefab)
                    {

                        GameObject go = (GameObject)Instantiate(prefab);

                        // The delay is the length of the first clip on the warning's Animator
                        // controller. The warning is destroyed and the wave starts after that same
                        // time.
                        float destroyDelay = go.GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length;
                        Destroy(go, destroyDelay);

                        AudioSource audioSrc = null;
                        audioSrc = GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load("sndfx/boss"));


                        GameUtils.DelayRun(this, destroyDelay, () => {

                            RunWave(db_level_data.waves[curWave]);

                            if (GameGlobal.fui != null)
                            {
                                GameGlobal.fui.SetCrrentTimes(curWave + 1);
                            }


                            // Mutes the boss sound by setting its volume to zero once the wave
                            // begins.
                            if (audioSrc != null)
                            {
                                audioSrc.volume = 0;
                            }

                            GameUtils.DelayRun(this, 1.7f, () => { });
                        });

                    }
                }
            }
            else
            {
                RunWave(db_level_data.waves[curWave]);
                if (GameGlobal.fui != null)
                {
                    GameGlobal.fui.SetCrrentTimes(curWave + 1);
                }
            }
        }
        else
        {
            // Past the last wave: the background music stops, and 0.5 s later Game_Win runs. Any
            // exception it throws is only logged.
            GameGlobal.bgmCtrl.Stop();

            GameUtils.DelayRun(this, 0.5f, () =>
            {
                Debuger.Log(" !^-^! You Win! ");

                try
                {
                    GameUtils.Game_Win();

                }
                catch (Exception ex)
                {
                    Debuger.Log("*** win exception : " + ex.Message);
                }

            });

        }
	}

    /// <summary>
    /// Protected copy of the win sequence used by the past-last-wave branch of NextWave.
    /// </summary>
    protected void GameWinProcess()
    {
        GameGlobal.bgmCtrl.Stop();

        GameUtils.DelayRun(this, 0.5f, () => {

            Debuger.Log(" !^-^! You Win! ");

            try
            {
                GameUtils.Game_Win();

            }
            catch (Exception ex)
            {
                Debuger.Log("*** win exception : " + ex.Message);
            }

        });
    }

    //--------------------------------------------------

    protected void RunWave(F_WaveData wd)
    {
        // Resets the slot index so that born positions start from slot 0 in every wave.
        waveEnemyIndex = 0;
        foreach (F_EnemyData ed in wd.enemys)
        {
            RunEnemyRow(ed);
        }
    }

    /// <summary>
    /// Builds one Count creator per position entry, placed at that position plus
    /// GameGlobal.orginPos. For non-boss rows it adds a second creator at the x-mirrored position.
    /// </summary>
    private void RunEnemy(F_EnemyData ed)
    {

        foreach (F_Position pp in ed.positions)
        {
            

            Vector3 pos = CreatePosition.GetPosition(pp.pos);
            GameObject go0 = new GameObject("creater_" + pp.pos);
            EnemyCreater creater0 = go0.AddComponent<EnemyCreater>();
            creater0.lc = this;
            creater0.createCount = pp.num;
            creater0.transform.position = pos + GameGlobal.orginPos;
            creater0.data = ed;
            creater0.createTime = 0.01f;
            creater0.type = CreaterType.Count;
            
            createrList.Add(creater0.gameObject);
            creater0.Init();

            if (ed.is_boss)
            {
                continue;
            }

            pos.x *= -1;
            
            GameObject go1 = new GameObject("creater_f" + pp.pos);
            EnemyCreater creater1 = go1.AddComponent<EnemyCreater>();
            creater1.lc = this;
            creater1.createCount = pp.num;
            creater1.transform.position = pos + GameGlobal.orginPos;
            creater1.data = ed;
            creater1.createTime = 0.01f;
            creater1.type = CreaterType.Count;

            createrList.Add(creater1.gameObject);
            creater1.Init();
        }
    }

    /// <summary>
    /// Creates a creator for a single enemy and registers it in createrList so that CleanCreater
    /// destroys it. Loop rows become Infinite, repeating every ed.loop seconds; other rows spawn
    /// once after 0.1.
    /// </summary>
    private void CreateEnemyEgg(F_EnemyData ed, GameObject prefab, Vector3 pos, float delay)
    {
        GameObject go = new GameObject("enemy_egg");
        EnemyCreater creater = go.AddComponent<EnemyCreater>();
        creater.transform.position = pos;
        creater.lc = this;
        creater.createCount = 1;
        creater.data = ed;
        creater.createTime = ed.is_loop ? ed.loop : 0.1f;
        creater.delay = delay;
        creater.type = ed.is_loop ? CreaterType.Infinite : CreaterType.Count;
        creater.enemyPrefab = prefab;
        createrList.Add(creater.gameObject);
        creater.Init();
    }

    private void CreateEnemyEgg(F_EnemyData ed, GameObject prefab, Vector3 pos)
    {
        CreateEnemyEgg(ed, prefab, pos, 0);
    }

    /// <summary>
    /// Example: positions with num 2 and 3 give createNum 5. A non-boss row then makes 10 eggs, as
    /// left and mirrored-right pairs. A boss row makes 5.
    /// </summary>
    private void RunEnemyRow(F_EnemyData ed)
    {
        Base_enemy enemy = Singleton.Instance.DBH.SelectFirstDB<Base_enemy>("base_enemy", "id=" + ed.id, string.Empty);

        GameObject gobj = Func.getResourcesGameObject( enemy.url );

        // If the prefab is missing, the whole row is skipped and only a log is written.
        if (gobj == null)
        {
            Debuger.Log("* No enemy [" + ed.id + "] prefab," + enemy.url);
            return;
        }

        int createNum = 0;
        for (int p = 0; p < ed.positions.Count; p++)
        {
            createNum = createNum + ed.positions[p].num;
        }

        if (createNum <= 0) return;

        SpriteRenderer sp = gobj.GetComponent<SpriteRenderer>();
        Vector3 basepos; 
        float createY = gobj.transform.localScale.y;
        for (int p = 0; p < createNum; p++)
        {
            if (ed.is_boss)
            {
                // A boss position comes from the prefab's sprite bounds, an index from 0 to 99 and
                // the prefab's y scale. Without a SpriteRenderer the boss is placed at x 0 on
                // CreatePosMaker.createY. Either way there is a 50% chance the x value is
                // mirrored.
                if (sp != null)
                {
                    Bounds b = sp.sprite.bounds;
                     
                    basepos = CreatePosMaker.GetPosIndex(UnityEngine.Random.Range(0, 100), b, createY);
                }
                else {
                    basepos = new Vector3(0, CreatePosMaker.createY, 0);
                }

                if (UnityEngine.Random.Range(0, 2) == 0) { basepos.x *= -1; }

            }
            else
            {
                // A non-boss egg takes the next slot. The index keeps rising across rows, so later
                // rows do not reuse earlier slots.
                basepos = CreatePosMaker.GetBornPosition(waveEnemyIndex++);
            }

            //create left
            CreateEnemyEgg(ed, gobj, basepos);

            if (ed.is_boss)
            {
                continue;
            }

            //create right
            basepos.x *= -1;
            // With crash 1 the mirrored partner starts half a loop later. Example: loop 2 gives a
            // delay of 1 s.
            if (ed.crash == 1)
                CreateEnemyEgg(ed, gobj, basepos, ed.loop * 0.5f);
            else
                CreateEnemyEgg(ed, gobj, basepos);
        }
    }
	
    
    /// <summary>
    /// Returns null instead of an empty array when no enemies are registered.
    /// </summary>
    public GameObject[] GetEnemyList() {
        if (enemyList.Count > 0)
            return enemyList.ToArray();
        return null;
	}
    /// <summary>
    /// Returns the live list itself, so changes the caller makes affect this controller.
    /// </summary>
    public List<GameObject> GetEnemyListObject()
    {
        return  enemyList;
    }

    public void Game_Pause()
    {
        foreach (var item in enemyList)
        {
            item.GetComponent<EnemyController>().Game_Pause();
        }
    }

    public void Game_Resume()
    {
        foreach (var item in enemyList)
        {
            item.GetComponent<EnemyController>().Game_Resume();
        }
    }

    /// <summary>
    /// Notifies every enemy, including its optional TargetProcess, and then destroys all creators
    /// so nothing more spawns.
    /// </summary>
    public void Game_Over()
    {
        foreach (var item in enemyList)
        {
            item.GetComponent<EnemyController>().Game_Over();

            var targetp = item.GetComponent<TargetProcess>();
            if (targetp != null)
            {
                targetp.Game_Over();
            }
        }

        CleanCreater();

    }

    /// <summary>
    /// -1 before Init. Once the last wave is done it equals GetTotalWave.
    /// </summary>
    public int GetCurrentWave()
    {
        return curWave;
    }
    public int GetTotalWave()
    {
        return db_level_data.waves.Count;
    }

    public int EnemyCount()
    {
        return enemyList.Count;
    }
}
