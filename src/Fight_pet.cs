/// <summary>
/// A pet's computed fight values, filled by PetBag.getPetData.
/// </summary>
public class Fight_pet
{
	public float damageBasic;         //基础攻击力
	public float damageBonus;         //攻击力加成
	public float damageNormal;        //加成后伤害
	public float critRatio;           //暴击率
	public float critDamageAdd;       //暴击伤害加成
	public float critDamage;          //暴击伤害
	public float damageAverage;       //平均伤害
	/// <summary>
	/// atkSpeed is seconds per attack, while atkSpeedSecond is attacks per second. They are
	/// inverses, not the same unit.
	/// </summary>
	public float atkSpeed;            //基础攻击速度（秒/次）
	public float atkSpeedAdd;         //攻击速度加成
	public float atkSpeedSecond;      //每秒攻击次数
	public float damageAverageSecond; //平均每秒伤害
	public float sparDownChance;      //晶石掉率加成
	public int fairyMagicBall;        //精灵魔法球数
}
