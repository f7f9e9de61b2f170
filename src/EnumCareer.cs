/// <summary>
/// 职业
/// </summary>
public enum EnumCareer
{
    Swords = 1, // 剑
    Archer,     // 弓
    Master,     // 法
    Assassin,   // 刃
}
