/*
 * Runs a pooled pickup from launch to collection or expiry. Each time the pool enables it, it is
 * thrown sideways and up and lands on ground. It is then collected either automatically or when a
 * Player or CopyPlayer touches it. Collection spawns a UI copy that iTween flies to a HUD target,
 * where a CoinTarget on it credits the reward, and this pickup returns to the pool. If nothing
 * collects it, Flash, timed by CoinCreater, fades it in and out until flashTimes runs out and then
 * despawns it.
 */
using System;
using UnityEngine;
using System.Collections;

public class CoinMove : MonoBehaviour, IPlayController
{
    public Rigidbody2D rigid;

    public SpriteRenderer sr;

    public ValueRange distance;

    public ValueRange high;

    public int value;

    public ItemType type;

    bool isGround;

    int flashTimes = 8;
    Vector3 bk_velocity;

    void Start()
    {

    }

    void OnEnable()
    {
        // Horizontal speed is drawn from distance and flipped at a 0.5 rate, so pickups scatter to
        // both sides; vertical speed comes from high.
        float d = distance.GetRange();

        if (GameUtils.Rate(0.5f))
        {
            d *= -1;
        }

        rigid.velocity = new Vector2(d, high.GetRange());
        isGround = false;

        // The pickup stays on the Temp layer while airborne; the Item layer is only set on ground
        // contact.
        gameObject.layer = LayerMask.NameToLayer("Temp");

        // Resets full opacity, since a pooled pickup may come back mid-fade.
        it_update(1);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            isGround = true;
            gameObject.layer = LayerMask.NameToLayer("Item");

            AudioClip ac = (AudioClip)GameGlobal.res_manager.Load("sndfx/coin_ground");
            GameUtils.PlayAudioClip(ac, transform.position);

            if (LevelDataInit.auto_get_item)
            {
                GetCoin();
            }
        }
        else if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("CopyPlayer"))
        {
            // Player touches before landing are ignored.
            if (!isGround)
                return;

            GetCoin();
        }
    }

    void GetCoin()
    {
        // Cancels the pending Flash call so a collected pickup does not start blinking.
        gameObject.GetComponent<DelayRun>().CleanRun();

        rigid.isKinematic = false;
        Vector3 target = new Vector3();

        GameObject number = null;
        Transform coin = null;
        GameObject coinCamera = null;

        string complete = string.Empty;
        string complete1 = string.Empty;
        switch (type)
        {
            case ItemType.Coin:
                target = GameGlobal.coinTarget.position;
                coin = GameGlobal.pool_item.Spawn("ui_coin");

                Transform fx = GameGlobal.pool_fx.Spawn("get_coin");
                fx.position = transform.position;

                GameGlobal.pool_fx.Despawn(fx, GameUtils.GetEffectTime(fx.gameObject));

                complete = "OnComplete_Coin";

                AudioClip ac = (AudioClip)GameGlobal.res_manager.Load("sndfx/coin");
                GameUtils.PlayAudioClip(ac, transform.position);

                break;
            case ItemType.Diamond:
                target = GameGlobal.diamondTarget.position;
                coin = GameGlobal.pool_item.Spawn("ui_diamond");

                complete = "OnComplete_Diamond";

                GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load("sndfx/diamond"), coin.gameObject);

                break;
            case ItemType.Treasure:
                // A relic already picked up this run, or already owned per DataPort, flies
                // straight to its slot, whose x comes from GameParamter.ItemPosX. A new relic
                // flies to the tips target so CoinTarget can show its description first.
                if (GameGlobal.relicsList.Contains(value) || DataPort.relics.checkRelicsHave(value))
                {
                    //获取、丢失、丢弃后重新获取的相同类型的随物
                    target = GameGlobal.itemTarget.position;
                    target.x = GameParamter.ItemPosX(value);
                    complete = "OnComplete_Treasure";
                }
                else
                {
                    //获取新类型的随物
                    target = GameGlobal.itemTipsTarget.position;
                    complete = "OnComplete_TreasureTips";
                }

                // The relic is recorded even when already present, so the next pickup of the same
                // relic takes the slot path.
                GameGlobal.relicsList.Add(value);

                coin = GameGlobal.pool_item.Spawn("ui_treasure");

                coin.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;

                number = null;
                coinCamera = null;

                GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load("sndfx/diamond"), coin.gameObject);

                break;
            default:
                target = GameGlobal.coinTarget.position;
                number = null;
                coin = null;
                coinCamera = null;
                break;
        }

        if (coin != null)
        {
            // The UI copy is placed at the pickup's world position offset by the coin camera; its
            // x is then taken relative to the main camera and its z set to 70.
            coin.position = transform.position + GameGlobal.coinCamera.position;

            Vector3 temp1 = coin.position;
            temp1.z = 70;
            temp1.x = temp1.x - GameGlobal.mainCamera.position.x;
            coin.position = temp1;

            CoinTarget ctComponent = coin.gameObject.GetComponent<CoinTarget>();

            if (ctComponent == null)
            {
                // Added only when missing, because pooled UI objects keep the component.
                ctComponent = coin.gameObject.AddComponent<CoinTarget>();
            }

            ctComponent.item_id = value;

            Hashtable ht = GameGlobal.htpool.Create();

            ht.Clear();

            ht.Add("position", target);
            ht.Add("easetype", iTween.EaseType.easeInExpo);
            ht.Add("time", 0.8f);
            // iTween calls the method named here on the moving object when the tween ends, and
            // that is where CoinTarget credits the reward.
            ht.Add("oncomplete", complete);

            iTween.MoveTo(coin.gameObject, ht);

            GameGlobal.htpool.Delete(ht);

        }

        SelfDestroy();
    }

    void GetTreasure()
    {
        GameUtils.PlayAudioClip((AudioClip)GameGlobal.res_manager.Load("sndfx/diamond"), gameObject);
    }

    public void Flash()
    {
        // it_complete2 starts the first fade-out, and then the counter is set to 8. From there
        // each 0.25 s fade completion lowers it by one, alternating it_complete1 and it_complete2,
        // so the eighth completion, 2 s later, despawns the pickup.
        it_complete2();
        flashTimes = 8;
    }

    void it_complete1()
    {

        flashTimes--;

        if (flashTimes <= 0)
        {
            it_complete3();
            return;
        }

        iTween.Stop(gameObject);

        Hashtable ht = GameGlobal.htpool.Create();

        ht.Clear();

        ht.Add("from", 0f);
        ht.Add("to", 1f);
        ht.Add("time", 0.25f);
        ht.Add("onupdate", "it_update");
        ht.Add("oncomplete", "it_complete2");
        ht.Add("oncompletetarget", gameObject);

        iTween.ValueTo(gameObject, ht);

        GameGlobal.htpool.Delete(ht);
    }

    void it_complete2()
    {
        flashTimes--;

        if (flashTimes <= 0)
        {
            it_complete3();
            return;
        }

        iTween.Stop(gameObject);

        Hashtable ht = GameGlobal.htpool.Create();

        ht.Clear();

        ht.Add("from", 1f);
        ht.Add("to", 0f);
        ht.Add("time", 0.25f);
        ht.Add("onupdate", "it_update");
        ht.Add("oncomplete", "it_complete1");
        ht.Add("oncompletetarget", gameObject);

        iTween.ValueTo(gameObject, ht);

        GameGlobal.htpool.Delete(ht);
    }

    void it_complete3()
    {
        SelfDestroy();
    }

    void it_update(float alpha)
    {
        Color c = sr.color;
        c.a = alpha;

        sr.color = c;
    }

    void SelfDestroy()
    {
        iTween.Stop(gameObject);
        GameGlobal.pool_item.Despawn(transform);
    }

    public void Game_Pause()
    {
        iTween.Pause(gameObject);
        // Velocity is saved before the body goes kinematic so Game_Resume can restore the motion.
        bk_velocity = rigid.velocity;
        rigid.isKinematic = true;
    }

    public void Game_Resume()
    {
        iTween.Resume(gameObject);

        rigid.isKinematic = false;
        rigid.velocity = bk_velocity;
    }

    public void Game_Over()
    {
    }
}
