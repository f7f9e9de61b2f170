/*
 * Runs an enemy's countdown toward the controller's winTime. Each frame it adds the elapsed time
 * and reports the fraction done, and at the limit it ends the game for all parties. DelTimePercent
 * knocks the time back by a share of the limit. Destroying the component tells the controller the
 * enemy has left the target.
 */
using UnityEngine;

public class TargetProcess : MonoBehaviour, IPlayController
{

	public float targetTime = 5f;

    public float curTargetTime;

    private EnemyController enemyCtrl;

    bool isPlay = false;

	// Use this for initialization
	void Start () {
		enemyCtrl = gameObject.GetComponent<EnemyController> ();
        // Overrides the Inspector value with the controller's winTime.
        targetTime = enemyCtrl.winTime;

        curTargetTime = 0;
        enemyCtrl.BeginEnterTarget();
        isPlay = true;
    }
	
	// Update is called once per frame
	void Update () {

        if (!isPlay)
        {
            return;
        }
        curTargetTime += Time.deltaTime;

        // Reported as a fraction, so 2.5 s into a 5 s limit sends 0.5.
        enemyCtrl.SetOverTimeRate(curTargetTime/targetTime);
		if(curTargetTime >= targetTime){
            isPlay = false;
            Debuger.Log("!-_-! You Lose!");
            GameUtils.Game_Over();
            enemyCtrl.GameOverMove();
            GameUtils.GetPlayer().Game_Over();
		}
	}

    public void DelTimePercent(float rate)
    {
        float temp = targetTime * rate;
        // Clamps at zero: with a limit of 5, 1.5 s elapsed and a rate of 0.4, temp is 2, so only
        // 1.5 is subtracted.
        curTargetTime -= (curTargetTime < temp) ? curTargetTime : temp;
    }

	void OnDestroy(){
        if (enemyCtrl != null)
        {
            enemyCtrl.EndEnterTarget();
        }
	}

    #region IPlayController implementation

    public void Game_Pause()
    {
    }

    public void Game_Resume()
    {

    }

    public void Game_Over()
    {
        isPlay = false;
    }

    #endregion
}
