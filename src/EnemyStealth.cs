/*
 * Fades an enemy's sprite out or in, changing alpha each frame while the matching flag is set. The
 * health bar is hidden during fade-out and shown during fade-in. Requires an EnemyController with
 * a blood_Slider; the sprite is optional in Start, but fading uses it.
 */
using UnityEngine;

public class EnemyStealth : MonoBehaviour {

    protected SpriteRenderer Sprite;

    protected float alpha = 1;

    public BloodTrack Blood;

    public AI_Base Ai;

    /// <summary>
    /// 隐身
    /// </summary>
    public bool IsStealth;

    /// <summary>
    /// 出现
    /// </summary>
    public bool IsAppear;

    void Start () {
	    if(gameObject.GetComponent<SpriteRenderer>())
        {
            Sprite = gameObject.GetComponent<SpriteRenderer>();
        }

        Blood = gameObject.GetComponent<EnemyController>().blood_Slider;
    }
	
	void Update ()
    {
        // Both flags can be set at once; both methods then run each frame and pull alpha in
        // opposite directions.
        if(IsStealth)
        {
            Stealth();
        }

        if(IsAppear)
        {
            Appeared_Stealth();
        }
    }

    //隐身
    public virtual void Stealth()
    {
        // Steps by 0.05 per frame, so a full fade-out takes 20 frames; fading in at 0.1 takes 10.
        alpha -= 0.05f;
        if (alpha <= 0)
        {
            alpha = 0;
            IsStealth = false;
        }
        Sprite.color = new Color(Sprite.color.r, Sprite.color.g, Sprite.color.b, alpha);
        Blood.gameObject.SetActive(false);
    }

    //出现
    public virtual void Appeared_Stealth()
    {
        alpha += 0.1f;
        if (alpha >= 1)
        {
            alpha = 1;
            IsAppear = false;
        }
        Sprite.color = new Color(Sprite.color.r, Sprite.color.g, Sprite.color.b, alpha);
        Blood.gameObject.SetActive(true);
    }

}
