/*
 * Chooses which enemies act when the player moves. PlayerMove tracks the player's side in IsRL,
 * and on a change of side it calls GetAI, which runs AI_Control on the enemies in the opposite
 * half. Press then counts AI_Enemy3 enemies in left, middle and right bands and makes one enemy
 * jump from the crowded side when the other side is sparse and the middle is empty. Copy 1009
 * turns all of this off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_Control : MonoBehaviour
{

    PlayerController _playerController;
    
    /// <summary>
    /// Compared against the playerPos enum; ChangeRL resets it to playerPos.initialize.
    /// </summary>
    public int IsRL = 0;  //控制怪物 执行AI  -1 左  1 右 -6 左远距离 6 右远距离
    private int COPY_ID;
    bool IsForceJump;


    private List<AI_Base> AI_Array = new List<AI_Base>();

    void Start()
    {
        COPY_ID = FightData.COPY_ID;
        if (COPY_ID != 1009)
        {
            // The player lookup waits 0.1 s; PlayerMove fetches the player again anyway.
            Invoke("GetPlayer", 0.1f);
        }
    }
    private void GetPlayer()
    {
        _playerController = GameUtils.GetPlayer();
        CancelInvoke("GetPlayer");
    }
    /// <summary>
    /// 根据角色对象管理怪物
    /// </summary>
    public void PlayerMove(int i = 0)
    {
        if (COPY_ID == 1009)
        {
            return;
        }
        bool _bool = false;

        _playerController = GameUtils.GetPlayer();

        if (_playerController)
        {

            // Dead zone: with the player between -2 and 2, IsRL stays unchanged and GetAI is not
            // called.
            if (_playerController.gameObject.transform.position.x <= 2 && _playerController.transform.position.x >= -2)
            {

            }
            else
            {
                // A side switch fires only if IsRL is not already that side or its far variant.
                // Since the dead zone already excludes x up to 2, the 1.5 limit is reached only
                // past 2.
                if (_playerController.gameObject.transform.position.x >= 1.5f && i == (int)playerPos.Right && IsRL != (int)playerPos.Right && IsRL != (int)playerPos.FarRight)
                {
                    _bool = true;
                    IsRL = (int)playerPos.Right;
                }
                if (_playerController.gameObject.transform.position.x <= -1.5f && i == (int)playerPos.Left && IsRL != (int)playerPos.Left && IsRL != (int)playerPos.FarLeft)
                {
                    _bool = true;
                    IsRL = (int)playerPos.Left;
                }

                // Runs after the near check, so a player already at x 12 with IsRL at initialize
                // goes to Right and then to FarRight in the same call, and GetAI runs once.
                if (_playerController.gameObject.transform.position.x >= 10f && i == (int)playerPos.Right && IsRL == (int)playerPos.Right)
                {
                    IsRL = (int)playerPos.FarRight;
                    _bool = true;
                }

                if (_playerController.gameObject.transform.position.x <= -10 && i == (int)playerPos.Left && IsRL == (int)playerPos.Left)
                {
                    IsRL = (int)playerPos.FarLeft;
                    _bool = true;
                }

            }

            if (_bool)
            {
                GetAI(i);
            }
            // Press runs on every call that finds a player, with or without a side change.
            Press();
        }
    }
    /// <summary>
    /// 调用怪物执行AI
    /// </summary>
    public void ChangeRL()
    {
        // Resetting to initialize lets the next crossing of a threshold trigger GetAI again.
        IsRL = (int)playerPos.initialize;
    }
    /// <summary>
    /// 执行AI方法
    /// </summary>
    public void GetAI(int i = 0)
    {
        if (FightData.GetCurrentSceneEnemys() != null)
        {
            foreach (GameObject obj in FightData.GetCurrentSceneEnemys())
            {
                if (obj)
                {
                    // Left selects enemies with x above 0 and Right those at or below 0; any other
                    // i selects none.
                    if (i == (int)playerPos.Left)
                    {
                        if (obj.transform.position.x > 0)
                        {
                            obj.GetComponent<AI_Base>().AI_Control();
                        }
                    }
                    if (i == (int)playerPos.Right)
                    {
                        if (obj.transform.position.x <= 0)
                        {
                            obj.GetComponent<AI_Base>().AI_Control();
                        }
                    }
                }
            }
        }
    }


    private void Press()
    {
        int Left = 0;
        int Right = 0;
        int Main = 0;
        int NullEnemy = 0;
        if (FightData.GetCurrentSceneEnemys() != null)
        {
            foreach (GameObject obj in FightData.GetCurrentSceneEnemys())
            {
                // Only AI_Enemy3 enemies are counted: x of 3 or more is Right, -3 or less is Left,
                // and the rest is Main.
                if (obj.GetComponent<AI_Enemy3>())
                {
                    if (obj.transform.position.x >= 3f)
                    {

                        Right++;
                    }
                    else if (obj.transform.position.x <= -3f)
                    {
                        Left++;
                    }
                    else
                    {
                        Main++;
                    }
                    NullEnemy++;
                }
            }
            // E.g. 7 counted enemies with Right 1, Left 6 and Main 0: the right side is sparse, so
            // one grounded enemy at x -3 or less is made to jump. Both checks can fire in one
            // call.
            if (NullEnemy >= 6)
            {

                if (Right <= 2 && Main == 0)
                {
                    ForcedJump(1, -3f);
                }

                if (Left <= 2 && Main == 0)
                {
                    ForcedJump(1, 3f);
                }
            }
            else if (NullEnemy >= 3 && NullEnemy < 6)
            {
                if (Right <= 1 && Main == 0)
                {
                    ForcedJump(1, -3f);
                }

                if (Left <= 1 && Main == 0)
                {
                    ForcedJump(1, 3f);
                }
            }
        }
    }

    IEnumerator ForceJump()
    {
        IsForceJump = true;
        yield return new WaitForSeconds(1.5f);
        IsForceJump = false;
    }


    /// <summary>
    /// Max caps how many enemies jump; a position of exactly 3 selects enemies at x 3 or more, and
    /// any other value selects those at or below it. All enemies are scanned here, not only
    /// AI_Enemy3.
    /// </summary>
    private void ForcedJump(int Max, float _Pontion)
    {
        foreach (GameObject obj in FightData.GetCurrentSceneEnemys())
        {
            // Stops as soon as the quota is used up.
            if (Max <= 0) { return; }
            bool _bool = false;
            if (_Pontion == 3f)
            {
                _bool = obj.transform.position.x >= _Pontion;
            }
            else
            {
                _bool = obj.transform.position.x <= _Pontion;
            }

            if (_bool && obj.GetComponent<AI_Base>().IsJump == false)
            {
                Max--;
                obj.GetComponent<AI_Base>().AI_Jump_Control();
            }
        }
    }
}
