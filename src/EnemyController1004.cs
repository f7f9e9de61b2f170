/*
 * Boss controller that subscribes to the level manager's loop events in Start and unsubscribes in
 * OnDestroy. When a loop enemy is added and this is a boss, it passes itself to the dialogue
 * control once through SetSkill.
 */
using UnityEngine;

public class EnemyController1004 : EnemyBossControl
{
    private DialogueControl dialog;
    private bool isDialog = false;

    protected override void Start()
    {
        var lc = GameUtils.GetManager();
        lc.EvAddLoopEnemy += Dialog;
        lc.EvBeginLoopEnemy += BeginEnemy;

        Debuger.Log("#-Dialog: Begin");
        base.Start();
    }

    private void BeginEnemy()
    {
        // Clears the flag at the start of each loop, so the next added loop enemy can show the
        // dialogue again.
        isDialog = false;
    }

    private void Dialog()
    {
        if (isBoss && !isDialog)
        {
            isDialog = true;
            Debuger.Log("#- next loop enemy");

            if (dialog == null)
            {
                dialog = GameUtils.GetUIScript().GetComponent<DialogueControl>();
            }
            dialog.SetSkill(this.gameObject);
        }
    }

    protected override void OnDestroy()
    {
        Debuger.Log("#-Dialog: End");
        LevelCreater lc = GameUtils.GetManager();

        if (lc != null)
        {
            lc.EvAddLoopEnemy -= Dialog;
            lc.EvBeginLoopEnemy -= BeginEnemy;
        }
        base.OnDestroy();
    }
}
