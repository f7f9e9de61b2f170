/*
 * Names the resource file suffixes that ChangeBodyPart appends to LevelDataInit equipment folders
 * to load each body part's sprite.
 */
using UnityEngine;

//装备类型
public class EquipTypeName
{
}

//人物部件名
public class BodyPartName
{
	//刀光
	public const string S_LIGHT_1 = "l4";
	public const string S_LIGHT_2 = "l5";
	public const string S_LIGHT_3 = "l6";

	//头部
	public const string HEAD_ATTACK = "h_attack";
	public const string HEAD_LOSE = "h_lose";
	public const string HEAD_WIN = "h_win";
	public const string HEAD_IDLE = "h_idle";
	public const string HEAD_DIZZY = "h_dizzy";

	/// <summary>
	/// Loaded from a fixed player_part folder rather than the clothing folder.
	/// </summary>
	public const string HEAD_DIE = "h_die_x";

	//身体
	public const string BODY = "body";

	//左手
	public const string LHAND = "lh";

	//右手
	public const string RHAND = "rh";

	//武器
	public const string SHIELD = "shield";
	/// <summary>
	/// This is also the sword sprite Init restores; SWORD_LOSE replaces it only in ani_lose.
	/// </summary>
	public const string SWORD_IDLE = "w_idle";
	public const string SWORD_LOSE = "w_lose";

	//背后
	public const string HEAD_ANI = "head_idle";
	public const string BACK = "back";
}
