/*
 * Enemy that grows to 1.5 times its height on landing and then doubles its HP. Static counters are
 * shared by all live instances. createCount counts them, and changeSizeCount allows one growth per
 * group; it is reset to 1 when the last instance is destroyed. Each ground contact raises
 * testChangeCount. While that count is below createCount, a contact grows the enemy with a 50%
 * chance; once it reaches createCount, the growth is certain.
 */
using UnityEngine;
using System.Collections;

public class EnemyController3003 : EnemyController
{
    private static int createCount = 0;
    private static int testChangeCount = 0;
    private static int randSelect = 0;
    private static int changeSizeCount = 1;

    private AI_Base cache_ai;

    private Vector3 changeScale;

    private void Awake()
    {
        // The first instance of a group resets the shared contact counter.
        if (createCount <= 0)
        {
            randSelect = UnityEngine.Random.Range(0, 100);
            testChangeCount = 0;
        }

        createCount++;
    }

    protected override void Start()
    {
        cache_ai = GetComponent<AI_Base>();
        base.Start();
    }

    protected override void OnDestroy()
    {
        createCount--;

        if (createCount <= 0)
        {
            changeSizeCount = 1;
        }

        base.OnDestroy();
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("ground"))
        {
            // After one growth, changeSizeCount is 0 and no further contact in the group causes
            // growth.
            if (changeSizeCount > 0)
            {
                testChangeCount++;
                if (testChangeCount < createCount)
                {
                    // Range(0, 100) returns 0 to 99, so an odd value comes up half the time.
                    if (UnityEngine.Random.Range(0, 100) % 2 == 1)
                    {
                        ChangeSize();
                    }
                }
                else
                {
                    ChangeSize();
                }
            }
        }
        else
        {
            base.OnCollisionEnter2D(collision);
        }
    }

    private void ChangeSize()
    {
        Debug.Log("~~~~ Change Size");
        changeSizeCount--;

        float start = transform.localScale.y;
        changeScale = transform.localScale;

        Hashtable hash = new Hashtable();
        hash.Add("from", start);
        hash.Add("to", start * 1.5f);
        hash.Add("time", 1f);
        hash.Add("onupdate", "SizeUpdate");
        hash.Add("oncomplete", "SizeComplete");
        iTween.ValueTo(this.gameObject, hash);
    }

    /// <summary>
    /// iTween calls this by name each frame with the current size. x takes the same size but keeps
    /// its sign, so a flipped enemy stays flipped.
    /// </summary>
    private void SizeUpdate(float size)
    {
        cache_ai.scalevalue = size;
        changeScale.y = size;
        changeScale.x = size;

        if (transform.localScale.x < 0)
        {
            changeScale.x *= -1;
        }

        transform.localScale = changeScale;
    }

    private void SizeComplete()
    {
        Debug.Log("~~~~ Change End!");
        // Through hp, both full and current HP become twice fullHP, which heals any damage: fullHP
        // 100 gives 200 and 200.
        hp = this.fullHP * 2f;
    }
}
