/*
 * A skill-ball button. SetSkillObjcet must run before Start, which picks material skillId − 1, so
 * skill 1 uses material 0. SkillFight sends the skill to FightUI, removes the ball, plays a click
 * sound and effect, destroys the button, and frees its background slot.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
    private int skillId;
	private GameObject buttonBg;
    public GameObject fx_BlC2;
    public GameObject MainMaterial;
    public GameObject XgMacterial;
    public Material[] skillMaterial;
    
    public void Start()
    {
        MainMaterial.GetComponent<Renderer>().material = skillMaterial[skillId-1];
        XgMacterial.GetComponent<Renderer>().material = skillMaterial[skillId - 1];
    }

	public void SkillFight ()
    {
		if(FightData.IsFightEnd){
			return;
		}
        FightUI _fightUI = GameObject.FindWithTag("FightUI").GetComponent<FightUI>();
        _fightUI.SkillFight(skillId);
		_fightUI.RemoveSkillBall(transform);
        SoundManage.single.PlaySoundEF(SoundManage.BLCclik_EF1);
        GameObject Fx_BlC2 = Instantiate(fx_BlC2) as GameObject;
        Fx_BlC2.transform.position = gameObject.GetComponentInChildren<ParticleSystem>().transform.position;
        Destroy(gameObject);
        // Still works after Destroy(gameObject) because Unity destroys the object at frame end.
        buttonBg.GetComponent<SkillButtonBg>().isUse = false;
        Destroy(Fx_BlC2, FightUI.GetEffectTime(Fx_BlC2));
	}

	public void SetSkillObjcet(int _skillId,GameObject _obj){
		skillId = _skillId;
		buttonBg = _obj;
	}

    public void DestroyButton()
    {
        Debuger.Log(" * Destroy skill ball button");
        Destroy(gameObject);
    }

}
