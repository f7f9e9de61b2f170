using UnityEngine;

public class GameParamter
{
    public const float time_enemy_loop = 15f; //关卡时间

    public const float time_crash_delay = 2.0f; //流程延时
    public const float time_win_delay = 3.0f; //胜利时间

    public const float time_keep_item = 4.0f; //道具显示时间
    public const int item_flash_times = 8; //显示过程中闪烁次数
    public const float time_item_flash = 0.25f; //闪烁时长

    //resource path
    public const string res_path_relics = "icon/relics/"; //道具图标路径

    //GameTools
    public static Vector3 item_target_pos = new Vector3(0.0f, 9.5f, 0.0f); //收集目标位置
    /// <summary>
    /// Item X positions picked by ItemPosX; eight entries.
    /// </summary>
    public static float[] posx_list = new float[]{ //X 坐标数组
      -109.03f,
      -106.38f,
      -103.73f,
      -101.26f,
      -98.74f,
      -96.19f,
      -93.61f,
      -91.09f,
    };

    /// <summary>
    /// Share of collected value turned into diamonds, 0.15 meaning 15%.
    /// </summary>
    public const float get_coin_rate = 0.15f; //收集LHB给钻石的比率
    public const float player_hit_dec_time = 0.1f; //玩家每次被击中减速时间
    public const float over_bar_target_high = 13.0f; //保护目标的警告高度

    /// <summary>
    /// Time.timeScale used by Game_Slow; 0.25 runs the game at a quarter speed.
    /// </summary>
    public const float slow_ratio = 0.25f; //减速比率
    public const float slow_delay = 2f; //减速持续时间

    public const int boss_level = 9;
    public const int mode_all_level_name = 1;
    public const int mode_all_level_id = 1001;

    public const float movie_play_time = 18f;

    public const float wave_delay_time = 3f; //波数刷新增加的生命暂停时间

    /// <summary>
    /// Picks an X by the last digit of the id, for example 1023 gives 3, minus 1 gives index 2,
    /// which is -103.73. A last digit of 0 gives -1 and modulo in C# stays negative, so the length
    /// is added before the last modulo, which wraps it to the final entry.
    /// </summary>
    public static float ItemPosX(int itemid)
    {
      return posx_list[(((itemid % 10) - 1) % posx_list.Length + posx_list.Length) % posx_list.Length];
    }
}
