/// <summary>
/// Endless-mode wave buff ids ("id,percent"), 1 to 8 in the order of FightUI's buff names.
/// </summary>
public enum BuffId
{
	PlayerDamage = 1,     //主角伤害增加
	PlayerThumpRatio = 2, //主角暴击率增加
	PlayerThump = 3,      //主角暴击伤害增加
	TowerDamage = 4,      //主塔伤害增加
	TowerSpeed = 5,       //主塔攻速增加
	FairyDamage = 6,      //精灵伤害增加
	FairySpeed = 7,       //精灵攻速增加
	Skill = 8,            //技能掉落增加
}
