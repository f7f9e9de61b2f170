/// <summary>
/// 技能所属角色
/// </summary>
public enum SkillRole
{
    Player,
    Girl,
    Fairy,
}
