/*
 * Drives a dropped chest from landing to opening. It starts on the Temp layer and counts itself in
 * GameGlobal.chestCount. Touching ground, or 1.5 seconds passing, marks it grounded; ground
 * contact also moves it to the Item layer and freezes it a second later. A grounded touch by a
 * Player or CopyPlayer object opens it: the chest is pinned at y 0 and its starting x, hidden by a
 * transparent colour, and handed to a ChestAni on a new chest_ani3 instance, which destroys it
 * later.
 */
using UnityEngine;

public class ChestScript : MonoBehaviour
{
    Rigidbody2D rigid;

    bool isGround;

    public RT_Chest data;

    float initX;

    void Start()
    {
        rigid = gameObject.GetComponent<Rigidbody2D>();
        gameObject.layer = LayerMask.NameToLayer("Temp");

        initX = this.transform.position.x;

        GameUtils.DelayRun(this, 1.5f, delegate() { isGround = true; });

        GameGlobal.chestCount++;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            isGround = true;
            gameObject.layer = LayerMask.NameToLayer("Item");

            GameUtils.DelayRun(this, 1, delegate() { rigid.isKinematic = true; });
        }
        else if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("CopyPlayer"))
        {
            // Touches before landing are ignored, so a falling chest cannot be opened in mid-air.
            if (!isGround)
                return;

            rigid.isKinematic = true;
            Destroy(gameObject.GetComponent<BoxCollider2D>());

            gameObject.GetComponent<DelSelf>().CleanDestory();

            //设置一下位置
            Vector3 pos = transform.position;
            pos.y = 0.0f;
            pos.x = initX;
            transform.position = pos;

            GameObject go = (GameObject)GameGlobal.res_manager.Load("items/chest_ani3");

            if (go != null)
            {
                Vector3 pos2 = transform.position;
                GameObject tempObject = (GameObject)Instantiate(go, pos2, Quaternion.identity);

                ChestAni ca = tempObject.AddComponent<ChestAni>();
                ca.cs = this;
                ca.BeginCreate();

                SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();

                sr.color = new Color(0, 0, 0, 0);

                transform.localScale = Vector3.one;
            }
        }
    }
}
