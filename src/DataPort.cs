using System.Collections;
using LitJson;

/// <summary>
/// 玩家数据
/// The player's state: the ten ports, created once, that the whole game reads and listens to.
/// </summary>
public static class DataPort
{
    public static UserPort user = new UserPort();
    public static PetBag pet = new PetBag();
    public static EquipPort equip = new EquipPort();
    public static Port_copy copy = new Port_copy();
    public static RelicsPort relics = new RelicsPort();
    public static SkillPort skill = new SkillPort();
    public static ItemBuyPort itembuy = new ItemBuyPort();
    public static AchievePort achieve = new AchievePort();
    public static GiftPort gift = new GiftPort();
    public static Port_ADS ads = new Port_ADS();

    /// <summary>
    /// 加载服务器数据: hands the player-state objects of a server reply (keys named after the record
    /// tables, each an object or an array) to the ports' Load. Keys that are absent or null are
    /// skipped, and a reply that is not an object is ignored.
    /// The user comes first (relics read its isRelicsMsg), and equipment and relics come before
    /// the pets, so that pet listeners find the equipment their slots name.
    /// </summary>
    public static void Load(JsonData data)
    {
        if (data == null || !data.IsObject)
        {
            return;
        }
        JsonData d;
        if ((d = get(data, "user")) != null) user.Load(d);
        if ((d = get(data, "user_equip")) != null) equip.Load(d);
        if ((d = get(data, "user_relics")) != null) relics.Load(d);
        if ((d = get(data, "user_pet")) != null) pet.Load(d);
        if ((d = get(data, "user_copy")) != null) copy.Load(d);
        if ((d = get(data, "user_skill")) != null) skill.Load(d);
        if ((d = get(data, "user_itemBuy")) != null) itembuy.Load(d);
        if ((d = get(data, "user_achieve")) != null) achieve.Load(d);
        if ((d = get(data, "user_gift")) != null) gift.Load(d);
        if ((d = get(data, "user_ads")) != null) ads.Load(d);
    }

    private static JsonData get(JsonData data, string key)
    {
        IDictionary json = data;
        return json.Contains(key) ? data[key] : null;
    }
}
