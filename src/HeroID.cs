/// <summary>
/// Pet ids (base_pet iid): hero1 is the tower, hero_2 the hero, hero3 the fairy.
/// </summary>
public enum HeroID
{
	hero1 = 1002,   //主塔
	hero_2 = 1001,  //主角
	hero3 = 1003,   //精灵
}
