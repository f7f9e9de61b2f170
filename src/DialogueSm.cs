/*
 * Places a speech bubble above a target character. SetTarget stores the text, speaker id and boss
 * flag, and init turns the id into a height multiplier. Every frame, Update keeps the bubble that
 * far above the target and hides it once the target's AI reports IsReel. The target needs a
 * SpriteRenderer with a sprite and, for Update, an AI_Base component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueSm : MonoBehaviour
{

    GameObject Target;
    public Text _Text;
    float _H = 0;
    int id = 0;
    bool IsBoos = false;

    /// <summary>
    /// Until this is called, Target is null and Update does nothing.
    /// </summary>
    public void SetTarget(GameObject _target, string _text, int _id, bool _isBoss)
    {
        this.Target = _target;
        this._Text.text = _text;
        this.id = _id;
        IsBoos = _isBoss;
        init();
    }

    void init()
    {
        // Multiplier applied to the sprite's height; ids not listed below keep 5.
        float _Int = 5;
        // Boss and non-boss speakers use separate tables, so one id can give two heights: 2004
        // gives 0.93 for a boss and 1.15 otherwise.
        if (IsBoos)
        {
            switch (id)
            {
                case 1004:
                    _Int = 1.25f;
                    break;
                case 2004:
                    _Int = 0.93f;
                    break;
                case 3004:
                    _Int = 1f;
                    break;
                case 4004:
                    _Int = 1f;
                    break;
                case 5005:
                    _Int = 1f;
                    break;
                case 6005:
                    _Int = 1.35f;
                    break;
                case 7005:
                    _Int = 1.1f;
                    break;
                case 8005:
                    _Int = 1.6f;
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (id)
            {
                case 7004:
                    _Int = 1.2f;
                    break;
                case 2004:
                    _Int = 1.15f;
                    break;
                case 3004:
                    _Int = 1.25f;
                    break;
                case 4004:
                    _Int = 1.28f;
                    break;
                case 7005:
                    _Int = 1.2f;
                    break;
                case 8005:
                    _Int = 1.8f;
                    break;
                case 1004:
                    _Int = 1.5f;
                    break;
                case 5005:
                    _Int = 1.55f;
                    break;
                case 6005:
                    _Int = 1.55f;
                    break;
                case 6004:
                    _Int = 1.5f;
                    break;
                case 8001:
                    _Int = 2.3f;
                    break;
                // Stacked case labels share the multiplier that follows them.
                case 5004:
                case 6003:
                case 3002:
                case 2003:
                    _Int = 2.5f;
                    break;
                case 5001:
                case 5002:
                case 7001:
                case 3003:
                case 4003:
                    _Int = 2.8f;
                    break;
                case 5003:
                case 8003:
                case 8004:
                case 4002:
                    _Int = 3f;
                    break;
                case 6002:
                case 1003:
                case 2002:
                    _Int = 3.2f;
                    break;
                case 6001:
                case 7002:
                case 1002:
                    _Int = 3.5f;
                    break;
                case 8002:
                case 4001:
                    _Int = 4f;
                    break;
                case 3001:
                    _Int = 4.5f;
                    break;
                default:
                    break;
            }
        }
        // Example: a sprite 2 units tall with boss id 1004 gives _H = 2 × 1.25 = 2.5 units above
        // the target's position. Sprite bounds are the sprite's own size, not scaled by the
        // transform.
        _H = (Target.GetComponent<SpriteRenderer>().sprite.bounds.size.y) * _Int;
    }
    void Update()
    {
        if (Target)
        {
            this.gameObject.transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y + _H, 0);
            // Only the bubble is hidden; Target stays set, so reactivating it resumes following.
            if (Target.GetComponent<AI_Base>().IsReel)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
