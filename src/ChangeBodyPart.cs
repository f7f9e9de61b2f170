/*
 * Dresses a character from its equipped items by loading sprites from resource paths made of a
 * LevelDataInit equipment prefix plus a BodyPartName suffix. Start caches the head and sword
 * variants and the head animator controller, and the ani_ methods swap in those cached sprites as
 * the character changes state. Init loads and assigns every body part directly, and ReLoad runs
 * both so the caches and visible parts follow the current equipment.
 */
using UnityEngine;

public class ChangeBodyPart : MonoBehaviour {

	public SpriteRenderer light_1;
	public SpriteRenderer light_2;
	public SpriteRenderer light_3;
	public SpriteRenderer head;
	public SpriteRenderer body;
	public SpriteRenderer lhand;
	public SpriteRenderer rhand;
	public SpriteRenderer weapon;
	public SpriteRenderer shield;
	public SpriteRenderer back;

	//动态画像，目前系统只适合AI角色
	public Animator head_ani;

	//预先加载图片缓存，最大限度降低游戏运行过程中的资源加载时间，极大提升运行效率
	private Sprite temp_head_idle;
	private Sprite temp_head_attack;
	private Sprite temp_head_win;
	private Sprite temp_head_lose;
	private Sprite temp_head_dizzy;
	private Sprite temp_head_die;
	private Sprite temp_sword_idle;
	private Sprite temp_sword_lose;
	//预先加载RumtimeAnimatorController
	private RuntimeAnimatorController runtime_head_animator;

	/**---------------------------- 装备武器  -----------------------------**/
	void Start () 
	{
		// Caching happens once per Start, so the state methods only pick up a change of equipment
		// after ReLoad.
		temp_head_idle = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.HEAD_IDLE);
		temp_head_attack = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.HEAD_ATTACK);
		temp_head_win = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.HEAD_WIN);
		temp_head_lose = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.HEAD_LOSE);
		temp_head_dizzy = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.HEAD_DIZZY);
		// The death head comes from one fixed folder, so it stays the same whatever clothing is
		// equipped.
		temp_head_die = Func.getResourcesImage ("player_part/p_bai/" + BodyPartName.HEAD_DIE);
		temp_sword_idle = Func.getResourcesImage (LevelDataInit.equie_weapon + BodyPartName.SWORD_IDLE);
		temp_sword_lose = Func.getResourcesImage (LevelDataInit.equie_weapon + BodyPartName.SWORD_LOSE);
		runtime_head_animator = Func.getResourcesRAC (LevelDataInit.equie_clothing + BodyPartName.HEAD_ANI);
	}

	public void ani_idle()
	{
		head.sprite = temp_head_idle;

		// Idle is the only state that restores the animator controller; each other state sets it
		// to null so head_ani no longer plays it while the state sprite shows.
		head_ani.runtimeAnimatorController = runtime_head_animator;
	}

	public void ani_attack()
	{
		head.sprite = temp_head_attack;

		head_ani.runtimeAnimatorController = null;
	}

	public void ani_die()
	{
		head.sprite = temp_head_die;

		head_ani.runtimeAnimatorController = null;
	}

	public void ani_win()
	{
		head.sprite = temp_head_win;

		head_ani.runtimeAnimatorController = null;
	}
	
	public void ani_lose()
	{
		head.sprite = temp_head_lose;
		
		head_ani.runtimeAnimatorController = null;

		// Only the lose state touches the weapon; ani_idle leaves this sprite in place, and Init,
		// directly or through ReLoad, is what sets the idle sword back.
		weapon.sprite = temp_sword_lose;
	}

	public void ani_dizzy()
	{
		head.sprite = temp_head_dizzy;
		
		head_ani.runtimeAnimatorController = null;
	}

	public void ReLoad()
	{
		// Start is called as a plain method here to refill the cached sprites and controller
		// before Init reassigns every part.
		Start ();
		Init ();
	}

	public void Init () 
    {
		//人物部件渲染
		light_1.sprite = Func.getResourcesImage (LevelDataInit.equie_weapon + BodyPartName.S_LIGHT_1);
		light_2.sprite = Func.getResourcesImage (LevelDataInit.equie_weapon + BodyPartName.S_LIGHT_2);
		light_3.sprite = Func.getResourcesImage (LevelDataInit.equie_weapon + BodyPartName.S_LIGHT_3);
		head.sprite = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.HEAD_IDLE);
		body.sprite = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.BODY);
		lhand.sprite = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.LHAND);
		rhand.sprite = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.RHAND);
		weapon.sprite = Func.getResourcesImage (LevelDataInit.equie_weapon + BodyPartName.SWORD_IDLE);
		shield.sprite = Func.getResourcesImage (LevelDataInit.equie_shield+ BodyPartName.SHIELD);
		back.sprite = Func.getResourcesImage (LevelDataInit.equie_clothing + BodyPartName.BACK);

		// Loaded again rather than taken from runtime_head_animator, so Init works even when Start
		// has not run yet.
		head_ani.runtimeAnimatorController = Func.getResourcesRAC (LevelDataInit.equie_clothing + BodyPartName.HEAD_ANI);
	}
}
