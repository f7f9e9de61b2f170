/*
 * A lazily created singleton that drives two tutorial task lists: tlist holds a hit lesson and
 * tlist2 a skill lesson. Teach1 and Teach2 start them, and EndTeach1 and EndTeach2 finish them.
 * Teach instantiates a UI prefab from Resources and binds its Canvas to the UI camera. The hit
 * lesson routes the player's left and right controls to itself and shows the intro dialog. Once
 * the dialog ends, it loads the base lesson, and the first tap on either side resumes enemies and
 * removes the mask.
 */
using UnityEngine;
using LRBattle.Tools;

public class TeachInit {
	public static bool isTeach = false;
	public static TeachInit _instance;
	GameObject teach;
	TaskList tlist;
	TaskList tlist2;
	
	public static TeachInit instance{
		get{
			if(_instance == null)
			{
				_instance = new TeachInit();
			}
			return _instance;
		}
	}

    /// <summary>
    /// Calls Game_Pause on every listed enemy, so each one must carry an EnemyController.
    /// </summary>
    public void PausepEnemy()
    {
        GameObject[] enemyObjs = GameUtils.GetManager().GetEnemyList();
        foreach (var enObj in enemyObjs)
        {
            enObj.GetComponent<EnemyController>().Game_Pause();
        }
    }

    public void ResumeEnemy()
    {
        GameObject[] enemyObjs = GameUtils.GetManager().GetEnemyList();
        foreach (var enObj in enemyObjs)
        {
            enObj.GetComponent<EnemyController>().Game_Resume();
        }
    }
    
    /// <summary>
    /// Moves both lists to the same index and marks them idle.
    /// </summary>
    public void BeginIndex(int index)
    {
        tlist.SetIndex(index);
        tlist2.SetIndex(index);
    }

	public void Teach1()
	{
		// Enters only when tlist is idle at index 0; otherwise the returned status is ignored.
		tlist.Enter(0);

	}
	public void EndTeach1()
	{
		tlist.Exit();
	}
    public void Teach2()
	{
		tlist2.Enter(0);
	}
	public void EndTeach2()
	{
		tlist2.Exit();
	}


	public TeachInit(){
		tlist = new TaskList ();
		tlist.Add (new TeachHit (this));

		tlist2 = new TaskList ();
		tlist2.Add (new TeachSkill (this));

	}


	/// <summary>
	/// Returns null when no prefab exists at path.
	/// </summary>
	public GameObject Teach(string path){
		GameObject obj = Resources.Load<GameObject> (path);
		if (obj != null) {
			teach = GameObject.Instantiate(obj);
			teach.GetComponent<Canvas>().worldCamera = GameGlobal.uiCamera;
			return teach;
		}
		return null;
	}

	class TeachHit:Task{
		private TeachInit ti;
		private GameObject teach;
		public TeachHit(TeachInit t){
			ti = t;
		}
		public override void Enter(Task task)
		{
            GameGlobal.playerUICtrl.SetLeftCtrl(LeftAction);
            GameGlobal.playerUICtrl.SetRightCtrl(RightAction);
            GameObject o = ti.Teach("uiitem/ui_teach_dialog");

            // The base lesson is created only after the dialog closes, so teach stays null until
            // then.
            o.GetComponent<TeachDialog>().finishAction = () =>
            {
                teach = ti.Teach("uiitem/ui_teach_base_2");
            };
		}  

		public override void Exit(Task task)
		{ 
			// Destroys only the base lesson held in teach; the dialog object is not tracked here.
			GameObject.Destroy (teach);
			teach = null;
		}

        void LeftAction()
        {
            // Ignored until the dialog finishes, while teach is still null.
            if (teach == null) return;
            ti.ResumeEnemy();
            GameGlobal.playerUICtrl.RemoveLeftCtrl(LeftAction);
            GameGlobal.playerUICtrl.RemoveRightCtrl(RightAction);
            teach.GetComponent<UITeachBase>().RemoveMask();
        }

        /// <summary>
        /// Mirrors LeftAction, and whichever side is tapped first unhooks both handlers.
        /// </summary>
        void RightAction()
        {
            if (teach == null) return;
            ti.ResumeEnemy();
            GameGlobal.playerUICtrl.RemoveLeftCtrl(LeftAction);
            GameGlobal.playerUICtrl.RemoveRightCtrl(RightAction);
            teach.GetComponent<UITeachBase>().RemoveMask();
        }
	}

	class TeachSkill:Task{
		private TeachInit ti;
		private GameObject teach;
		public TeachSkill(TeachInit t){
			ti = t;
		}
		
		public override void Enter(Task task)
		{ 
			teach = ti.Teach ("uiitem/ui_teach_skill");
		}  
		
		public override void Exit(Task task){
			GameObject.Destroy (teach);
			teach = null;
		}
	}
}
