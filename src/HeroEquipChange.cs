/*
 * Dresses a layered hero sprite rig from the equipment worn by the pet with id 1001, loading each
 * part's sprite from Resources under player_part/<showType>/. Start caches the part renderers,
 * plays Idle and draws the rig once. It then subscribes to equipment and pet changes, and every
 * change redraws the whole rig; OnDestroy removes those handlers. Each of the three equipment
 * slots feeds one setter, and an empty slot makes that setter load the p_bai default set instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeroEquipChange : MonoBehaviour
{
    private string urlH = "player_part/";
    [SerializeField]
    private GameObject Hero;
    [SerializeField]
    private GameObject tou;
    [SerializeField]
    private GameObject body;
    [SerializeField]
    private GameObject wing;
    [SerializeField]
    private GameObject dun;
    [SerializeField]
    private GameObject L;
    [SerializeField]
    private GameObject R;
    [SerializeField]
    private GameObject wuqi;


    /// <summary>
    /// Cached in Start; each setter skips a part whose renderer is missing.
    /// </summary>
    private SpriteRenderer touSprite;
    private SpriteRenderer bodySprite;
    private SpriteRenderer dunSprite;
    private SpriteRenderer LSprite;
    private SpriteRenderer RSprite;
    private SpriteRenderer wuqiSprite;

    private Animator headAnim;
    /// <summary>
    /// Filled by setBody and given to headAnim only when a body sprite was also found.
    /// </summary>
    private RuntimeAnimatorController headAnimCtrlRes;

    // Use this for initialization
    void Start()
    {
        wing.gameObject.SetActive(false);
        touSprite = tou.gameObject.GetComponent<SpriteRenderer>();
        bodySprite = body.gameObject.GetComponent<SpriteRenderer>();
        dunSprite = dun.gameObject.GetComponent<SpriteRenderer>();
        LSprite = L.gameObject.GetComponent<SpriteRenderer>();
        RSprite = R.gameObject.GetComponent<SpriteRenderer>();
        wuqiSprite = wuqi.gameObject.GetComponent<SpriteRenderer>();

        Animator anim = Hero.GetComponent<Animator>();
        anim.Play("Idle");

        headAnim = tou.GetComponent<Animator>();

        // changeEquip runs before the subscriptions, so the rig is drawn even if no change event
        // ever fires.
        changeEquip();

        DataPort.equip.onValueChanged += updataEquip;
        DataPort.pet.onValueChanged += updataPet;
    }
    void updataEquip(User_equip obj = null)
    {
        changeEquip();
    }

    void updataPet(User_pet obj = null)
    {
        changeEquip();
    }

    /// <summary>
    /// GetUserPetBuyPID(1001) is used without a null check, so that pet must exist by the time
    /// Start runs or a change event fires.
    /// </summary>
    public void changeEquip()
    {
        User_equip equip_w = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_SHIELD);
        User_equip equip_r = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_WEAPON);
        User_equip equip_b = DataPort.pet.GetUserPetBuyPID(1001).getUserEquipBuyType(Base_equip.TYPE_CLOTHES);

        bool hasBody = false;
        bool hasDun = false;
        bool hasWuQi = false;

        if (equip_w != null)
        {
            setWuQi(equip_w.BaseEquip);
            hasWuQi = true;
        }
        if (equip_r != null)
        {
            setDun(equip_r.BaseEquip);
            hasDun = true;
        }
        if (equip_b != null)
        {
            setBody(equip_b.BaseEquip);
            hasBody = true;
        }

        // The has flags send each empty slot to its setter with null, so an item that is no longer
        // worn is replaced by the p_bai default rather than left drawn.
        if (!hasWuQi)
        {
            setWuQi(null);
        }
        if (!hasDun)
        {
            setDun(null);
        }
        if (!hasBody)
        {
            setBody(null);
        }

    }

    /// <summary>
    /// The locals LSprite and RSprite shadow the renderer fields of the same names, which is why
    /// the assignments below reach the renderers through this.
    /// </summary>
    private void setBody(Base_equip equipBase)
    {
        Sprite bSprite = null;
        Sprite tSprite = null;
        Sprite LSprite = null;
        Sprite RSprite = null;
        Sprite wSprite = null;
        // Unity's object test treats a missing or destroyed wing as null, here and in the checks
        // below.
        SpriteRenderer AmianSprite = wing ? wing.gameObject.GetComponent<SpriteRenderer>() : null;
        if (equipBase != null)
        {
            bSprite = Func.getResourcesImage(urlH + equipBase.showType + "/body");
            tSprite = Func.getResourcesImage(urlH + equipBase.showType + "/h_idle");
            LSprite = Func.getResourcesImage(urlH + equipBase.showType + "/lh");
            RSprite = Func.getResourcesImage(urlH + equipBase.showType + "/rh");
            headAnimCtrlRes = Func.getResourcesRAC(urlH + equipBase.showType + "/head_idle");
            // Only an equipped body loads a back sprite; the p_bai default leaves wSprite null,
            // which hides the wing below.
            wSprite = Func.getResourcesImage(urlH + equipBase.showType + "/back");
        }
        else
        {
            bSprite = Func.getResourcesImage(urlH + "p_bai" + "/body");
            tSprite = Func.getResourcesImage(urlH + "p_bai" + "/h_idle");
            LSprite = Func.getResourcesImage(urlH + "p_bai" + "/lh");
            RSprite = Func.getResourcesImage(urlH + "p_bai" + "/rh");
            headAnimCtrlRes = Func.getResourcesRAC(urlH + "p_bai" + "/head_idle");
        }


        if (bSprite && bodySprite)
        {
            bodySprite.sprite = bSprite;
            // The head animator is swapped only when a body sprite was found, so a failed body
            // load keeps the previous head animation even if the controller loaded.
            if (headAnim && headAnimCtrlRes)
            {
                headAnim.runtimeAnimatorController = headAnimCtrlRes;
            }
        }
        if (tSprite && touSprite)
        {
            touSprite.sprite = tSprite;
        }
        if (LSprite && this.LSprite)
        {
            this.LSprite.sprite = LSprite;
        }
        if (RSprite && this.RSprite)
        {
            this.RSprite.sprite = RSprite;
        }

        if (wSprite && AmianSprite && wing)
        {
            wing.gameObject.SetActive(true);
            AmianSprite.sprite = wSprite;
        }
        else if (wing)
        {
            wing.gameObject.SetActive(false);
        }

    }
    private void setDun(Base_equip equipBase)
    {
        Sprite dSprite = null;
        if (equipBase != null)
        {
            dSprite = Func.getResourcesImage(urlH + equipBase.showType + "/shield");
        }
        else
        {
            dSprite = Func.getResourcesImage(urlH + "p_bai" + "/shield");
        }

        // A failed load keeps the shield sprite already shown.
        if (dSprite && dunSprite)
        {
            dunSprite.sprite = dSprite;
        }
    }
    private void setWuQi(Base_equip equipBase)
    {
        Sprite wuqiSprite = null;
        if (equipBase != null)
        {
            wuqiSprite = Func.getResourcesImage(urlH + equipBase.showType + "/w_idle");
        }
        else
        {
            wuqiSprite = Func.getResourcesImage(urlH + "p_bai" + "/w_idle");
        }


        if (wuqiSprite && this.wuqiSprite)
        {
            this.wuqiSprite.sprite = wuqiSprite;
        }

    }

    void OnDestroy()
    {
        DataPort.equip.onValueChanged -= updataEquip;
        DataPort.pet.onValueChanged -= updataPet;
    }
}
