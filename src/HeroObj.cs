/*
 * Drives one slot of the hero display from the player's pet list; Start maps Type 0, 1 and 2 to
 * pet ids 1001, 1002 and 1003. upData finds the owned pet with that id and fills the level and
 * attack texts. When the level rises, it plays a particle burst and restarts the Animator. For
 * Type 2 it also switches between sleeping, waking and normal card objects. upData reruns on every
 * pet or equipment change. Clicks open the matching property panel under CanvasUI2, or show a tip
 * when the pet is not owned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleSQL;
public class HeroObj : MonoBehaviour
{
    [SerializeField]
    private Text txt_lv;
    [SerializeField]
    private Text txt_atk;
    [SerializeField]
    private GameObject txtComp;
    [SerializeField]
    private GameObject towerGirl;
    /// <summary>
    /// Set by setShow; upData turns txtComp on only while this is true.
    /// </summary>
    private bool canShow = false;
    [SerializeField]
    private int Type = 0;
    private int p_id;
    private List<User_pet> userPetList;

    private Button btn;
    private List<Image> listImg;
    private GameObject pet_Sleep;
    private GameObject pet_Wake;
    private GameObject pet_Normal;
    /// <summary>
    /// True from playWakeUpPet until playNormalPet. While it is set, setPetAnimStatus leaves the
    /// card objects alone so the wake animation is not cut off.
    /// </summary>
    private bool isPlayWake = false;
    private bool hasPet = false;
    [SerializeField]
    private GameObject paticles;
    /// <summary>
    /// -1 means no level seen yet. upData seeds it with the first level it finds, so the first
    /// refresh does not count as a level-up.
    /// </summary>
    private int oldLV = -1;
    private User_pet vo;
    [SerializeField]
    private Animator anim;
    void Awake()
    {
        paticles.gameObject.SetActive(false);
        txt_lv.text = string.Empty;
        txt_atk.text = string.Empty;
        btn = gameObject.GetComponent<Button>();
        btn.onClick.AddListener(() => { OnClickHero(); });
        txtComp.gameObject.SetActive(false);
        setImage();
        // Only Type 2 looks up the card children, and all three stay hidden until setPetAnimStatus
        // picks one.
        if (Type == 2)
        {
            pet_Sleep = gameObject.transform.FindChild("petSleep").gameObject;
            pet_Wake = gameObject.transform.FindChild("petWakeUpComp").gameObject;
            pet_Normal = gameObject.transform.FindChild("petNormal").gameObject;
            pet_Sleep.gameObject.SetActive(false);
            pet_Wake.gameObject.SetActive(false);
            pet_Normal.gameObject.SetActive(false);
        }
        anim.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置 卡片睡眠，未激活，激活
    /// </summary>
    void setPetAnimStatus()
    {
        if (Type != 2)
        {
            return;
        }

        if (isPlayWake)
        {
            return;
        }

        // hasPet is tested first, so pet 1003 is read only once owned. Above level 1 the sleep and
        // wake objects are destroyed and nulled, and later calls skip them.
        if (hasPet && DataPort.pet.GetUserPetBuyPID(1003).lv > 1)
        {
            if (pet_Sleep)
            {
                Destroy(pet_Sleep);
            }
            if (pet_Wake)
            {
                Destroy(pet_Wake);
            }
            pet_Sleep = null;
            pet_Wake = null;
        }

        // Example: with pet 1003 not owned, petSleep shows; owned at level 1, petNormal shows and
        // petSleep is hidden.
        if (pet_Sleep)
        {
            pet_Sleep.gameObject.SetActive(!hasPet);
        }
        if (pet_Wake)
        {
            pet_Wake.gameObject.SetActive(false);
        }
        if (pet_Normal)
        {
            pet_Normal.gameObject.SetActive(hasPet);
        }
    }

    /// <summary>
    /// 播放卡片唤醒
    /// </summary>
    public void playWakeUpPet()
    {
        if (Type != 2)
        {
            return;
        }

        // If the wake object is gone (destroyed after level 1 or by an earlier playNormalPet),
        // nothing plays and isPlayWake stays false.
        if (pet_Wake)
        {
            if (pet_Sleep)
            {
                pet_Sleep.gameObject.SetActive(false);
            }
            if (pet_Normal)
            {
                pet_Normal.gameObject.SetActive(false);
            }
            pet_Wake.gameObject.SetActive(true);
            Animator a = pet_Wake.GetComponent<Animator>();
            a.Play("petWakeUp");
            isPlayWake = true;
        }
    }

    /// <summary>
    /// 播放卡片普通动画
    /// </summary>
    public void playNormalPet()
    {
        if (Type != 2)
        {
            return;
        }

        // Sprite references are cleared before Destroy. Once both objects are gone,
        // setPetAnimStatus only toggles petNormal.
        if (pet_Sleep)
        {
            pet_Sleep.GetComponent<Image>().sprite = null;
            Destroy(pet_Sleep);
            pet_Sleep = null;
        }
        if (pet_Wake)
        {
            pet_Wake.transform.Find("petWakeUp").gameObject.GetComponent<Image>().sprite = null;
            Destroy(pet_Wake);
            pet_Wake = null;
        }
        isPlayWake = false;
        if (pet_Normal)
        {
            pet_Normal.gameObject.SetActive(true);
        }
    }

    private void setImage()
    {
    }

    /// <summary>
    ///   设置image 显示或隐藏  默认为 显示
    /// </summary>
    /// <param name="value">显示或隐藏</param>
    private void setImageShowOrHide(bool value = true)
    {
    }

    /// <summary>
    /// Returns the root followed by all its descendants, depth first. A child with children is
    /// added through the recursive call, and a leaf is added directly. Example: root A whose child
    /// B holds C gives A, B, C.
    /// </summary>
    private List<GameObject> getChild(GameObject value)
    {
        List<GameObject> listO = new List<GameObject>();
        listO.Add(value);
        for (int i = 0; i < value.transform.childCount; i++)
        {
            Transform g = value.transform.GetChild(i);
            if (g.childCount > 0)
            {

                List<GameObject> li = getChild(g.gameObject);
                if (li != null)
                {
                    listO.AddRange(li);
                }

            }
            else
            {
                listO.Add(g.gameObject);
            }
        }
        return listO;
    }

    // Use this for initialization
    void Start()
    {
        //判断显示已装备的 卡片
        if (Type == 0)
        {
            p_id = 1001;
        }
        else if (Type == 1)
        {
            p_id = 1002;
        }
        else if (Type == 2)
        {
            p_id = 1003;
        }
        // A Type outside 0 to 2 leaves p_id at 0.
        upData();

        DataPort.pet.onValueChanged += updataPet;
        DataPort.equip.onValueChanged += updataEquip;
    }

    void updataEquip(User_equip obj = null)
    {
        upData();
    }

    void updataPet(User_pet obj = null)
    {
        upData();
    }

    public void upData()
    {
        userPetList = DataPort.pet.GetAllUserPet();
        for (int i = 0; i < userPetList.Count; i++)
        {
            if (userPetList[i].p_id == p_id)
            {
                if (p_id == 1003)
                {
                    // hasPet is set only for id 1003 and is not cleared in this method.
                    hasPet = true;
                }
                vo = userPetList[i];
                if (oldLV == -1)
                {
                    oldLV = vo.lv;
                }
                setImageShowOrHide();
            }
        }
        if (vo != null)
        {
            //判断 英雄或是卡片 等级提升显示特效
            if (oldLV != -1 && oldLV < vo.lv)
            {
                // Example: oldLV 3 and vo.lv 4 plays the particles once and switches the Animator
                // object off and on to restart it; an equal or lower level does neither.
                if (paticles)
                {
                    ParticleSystem p23 = paticles.gameObject.GetComponent<ParticleSystem>();
                    paticles.gameObject.SetActive(true);
                    p23.loop = false;
                    p23.Play(true);
                }
                anim.gameObject.SetActive(false);
                anim.gameObject.SetActive(true);
            }
            /*判断塔1级出现人物*/
            if (vo.lv == 1 && vo.p_id == 1002 && towerGirl && !towerGirl.activeSelf)
            {
                // This runs before towerGirl is forced active below. After that, activeSelf is
                // true, so the show animation plays only on the refresh that first finds the level
                // 1 tower.
                ParticleSystem p23 = paticles.gameObject.GetComponent<ParticleSystem>();
                paticles.gameObject.SetActive(true);
                p23.loop = false;
                p23.Play(true);
                if (towerGirl)
                {
                    towerGirl.gameObject.SetActive(true);
                    towerGirl.gameObject.GetComponent<Animator>().Play("towerAnimShow");
                }
            }
            oldLV = vo.lv;

            if (towerGirl)
            {
                towerGirl.gameObject.SetActive(true);
            }
            if (txtComp != null && canShow)
            {
                txtComp.gameObject.SetActive(true);
            }
            if (txt_lv != null)
            {
                txt_lv.text = "Lv." + vo.lv;
            }
            // A failure in getPetDamage is printed and swallowed, so setPetAnimStatus still runs.
            try
            {
                txt_atk.text = "+" + DataPort.pet.getPetDamage(vo.p_id, vo.lv);
            }
            catch (System.Exception)
            {
                print("HeroObj ERROR:.............");
            }
        }
        else
        {
            if (txtComp)
            {
                txtComp.gameObject.SetActive(false);
            }
            if (towerGirl)
            {
                towerGirl.gameObject.SetActive(false);
            }
            if (txt_lv != null)
            {
                txt_lv.text = string.Empty;
            }
            if (txt_atk != null)
            {
                txt_atk.text = string.Empty;
            }
        }

        // Runs on both branches; it returns at once for slots other than Type 2.
        setPetAnimStatus();
    }

    /// <summary>
    /// Stores the flag for later upData calls, and applies it now only when the slot's pet is
    /// owned.
    /// </summary>
    public void setShow(bool value)
    {
        canShow = value;
        userPetList = DataPort.pet.GetAllUserPet();
        for (int i = 0; i < userPetList.Count; i++)
        {
            if (userPetList[i].p_id == p_id)
            {
                txtComp.gameObject.SetActive(canShow);
            }
        }
    }
    public void OnClickHero()
    {
        if (Type == 0)
        {
            clickHero();
        }
        else if (Type == 1)
        {
            clickTower();
        }
        else if (Type == 2)
        {
            clickPet();
        }
    }

    private void clickHero()
    {
        // A slot whose pet was never found ignores clicks without a sound.
        if (vo == null)
        {
            return;
        }
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }

        //主角
        SystemOpen.SelectType(SystemOpen.SystemType.PropertyRoleInfo, GameObject.Find("CanvasUI2").gameObject);
    }
    private void clickTower()
    {
        // Looks the pet up afresh instead of using the cached vo. The tip wording depends on
        // whether the role level already reaches BtnHeroTowerLv.openTower.
        User_pet vo = DataPort.pet.GetUserPetBuyPID(1002);
        if (vo == null)
        {
            if (DataPort.pet.GetRoleLv() >= BtnHeroTowerLv.openTower)
            {
                TipPanel.showTip(Language.Get("HeroObj.1"));
            }
            else
            {
                TipPanel.showTip(Language.Get("HeroObj.2", BtnHeroTowerLv.openTower + ""));
            }
            return;
        }
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        SystemOpen.SelectType(SystemOpen.SystemType.PropertyTowerInfo, GameObject.Find("CanvasUI2").gameObject);
    }

    /// <summary>
    /// 点击卡片按钮
    /// </summary>
    private void clickPet()
    {
        User_pet vo = DataPort.pet.GetUserPetBuyPID(1003);
        if (vo == null)
        {
            TipPanel.showTip(Language.Get("HeroObj.2", BtnHeroTowerLv.openPet + ""));
            return;
        }
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        SystemOpen.SelectType(SystemOpen.SystemType.PropertyFairyInfo, GameObject.Find("CanvasUI2").gameObject);
    }

    /// <summary>
    /// Clears the card sprites and removes the handlers added in Start, so a destroyed slot no
    /// longer receives change events.
    /// </summary>
    void OnDestroy()
    {
        if (pet_Sleep)
        {
            pet_Sleep.GetComponent<Image>().sprite = null;
        }
        if (pet_Wake)
        {
            pet_Wake.transform.Find("petWakeUp").gameObject.GetComponent<Image>().sprite = null;
        }
        DataPort.pet.onValueChanged -= updataPet;
        DataPort.equip.onValueChanged -= updataEquip;
    }
}
