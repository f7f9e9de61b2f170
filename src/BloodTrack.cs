/*
 * Health bar that follows its enemy without inheriting the enemy's flips or scale. Start records
 * the original parent, local offset and scale, then moves the bar under the object tagged Blood if
 * one exists. Each FixedUpdate places the bar at the parent's position plus the stored offset,
 * scaled by the parent's absolute x scale. Once the parent is gone, the bar destroys itself.
 * SetBlood(true) reattaches it to the parent so it rotates along, and SetBlood(false) detaches it
 * again.
 */
using UnityEngine;

public class BloodTrack : MonoBehaviour {

    float CurrentScale = 1;

    SpriteRenderer GreeenSprite;
    Transform Parent;
    Vector3 StartVector;

    Vector3 ScaleVector;

    protected virtual void Start()
    {
        // Parent x scale magnitude, used to scale the offset; for example, scale -3 with offset
        // (0.5, 1) puts the bar 1.5 right and 3 up.
        ScaleX = Mathf.Abs(gameObject.transform.parent.localScale.x);
        GreeenSprite = gameObject.transform.FindChild("BGreen").GetComponent<SpriteRenderer>();
        ScaleVector = gameObject.transform.localScale;
        StartVector = gameObject.transform.localPosition;
        Parent = gameObject.transform.parent;
        if (GameObject.FindWithTag("Blood"))
        {
            gameObject.transform.parent = GameObject.FindWithTag("Blood").transform;
        }
        // Forces a positive x scale so the bar does not appear mirrored after leaving a flipped
        // parent.
        gameObject.transform.localScale = new Vector3(Mathf.Abs(gameObject.transform.localScale.x), gameObject.transform.localScale.y, gameObject.transform.localScale.z);
    }

    public virtual void SetBloodHp(float _CHp,float MaxHp)
    {
        // value is the fraction already lost, not the fraction remaining: 30 of 100 gives 0.7. A
        // current value above max clamps to 0.
        value = (MaxHp - _CHp) / MaxHp;
        if(value <= 0)
        {
            value = 0;
        }
        GreeenSprite.transform.localScale = new Vector2(value, 1);
    }

    public virtual void SetValue(float _value)
    {
        // Unlike SetBloodHp, this takes the displayed fraction directly, and only the lower end is
        // clamped.
        value = _value;

        if (value <= 0)
        {
            value = 0;
        }

        if(GreeenSprite)
            GreeenSprite.transform.localScale = new Vector2(value, 1);
    }

    bool IsRotate = false;

    protected virtual void FixedUpdate()
    {
        if (Parent == null)
        {
            Destroy(gameObject);
        }
        else
        {

            // While IsRotate is set the bar is parented again, so the hierarchy positions it
            // instead.
            if (!IsRotate)
            {
                gameObject.transform.position = new Vector3(Parent.transform.position.x + StartVector.x * ScaleX, Parent.transform.position.y + StartVector.y*ScaleX, Parent.transform.position.z);
            }
               
             
        }
    }

    float value = 1;

    float ScaleX = 3.2f;

    public void SetBlood(bool _bool = false)
    {
        IsRotate = _bool;
        if (_bool)
        {
            gameObject.transform.parent = Parent;
            gameObject.transform.localScale = ScaleVector;
            gameObject.transform.localPosition = StartVector;
        }
        else
        {
            // Detaching restores a positive x scale and zero rotation, so a bar that turned with
            // its parent is upright again.
            gameObject.transform.parent = GameObject.FindWithTag("Blood").transform;
            gameObject.transform.localScale = new Vector3(Mathf.Abs(gameObject.transform.localScale.x), gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

    }

}
