/// <summary>
/// Resources资源路径
/// </summary>
public static class ResourcesPath
{
    /// <summary>
    /// 图标
    /// </summary>
    public struct Image
    {
        /// <summary>
        /// 职业
        /// </summary>
        public const string Career = "Icon/Career/";

        /// <summary>
        /// 装备
        /// </summary>
        public const string Equips = "Icon/Equips/";

        /// <summary>
        /// 道具
        /// </summary>
        public const string Items = "Icon/Items/";

        /// <summary>
        /// 宠物
        /// </summary>
        public const string Pets = "Icon/Pets/";

        /// <summary>
        /// 技能
        /// </summary>
        public const string Skills = "Icon/Skills/";

        /// <summary>
        /// 老的装备图标
        /// </summary>
        public const string oldEquips = "Icon/oldEquips/";

        /// <summary>
        /// 老的道具图标
        /// </summary>
        public const string oldItems = "Icon/oldItems/";

        /// <summary>
        /// 老的宠物
        /// </summary>
        public const string oldPets = "Icon/oldPet/";

        /// <summary>
        /// 老的技能
        /// </summary>
        public const string oldSkills = "Icon/oldSkills/";

        /// <summary>
        /// 卡牌
        /// </summary>
        public const string Card = "CardView/";
    }

    /// <summary>
    /// 技能
    /// </summary>
    public struct Skill
    {
        /// <summary>
        /// 路径
        /// </summary>
        public const string path = "Icon/SkillCard/";
    }
}
