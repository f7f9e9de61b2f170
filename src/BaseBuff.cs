/*
 * Holds stat multipliers for the current section and parses a buff entry of the form "id,percent".
 * LevelAllWave resets the multipliers, adds one parsed percent to the matching field, then
 * multiplies base stats by them.
 */
using UnityEngine;

struct AddBuff
{
    public float player_damage;						// 玩家攻擊力
    public float player_tdamage;					// 三連技 ( 攻擊力 )
    public float player_tpercent;					// 三連技 ( 觸發率 )
    public float tower_damage;						// tower ( 攻擊力 )
    public float tower_speed;						// tower ( 射擊速度 )
    public float fairy_damage;						// fairy ( 攻擊力 );
    public float fairy_speed;						// fairy ( 射擊速度 )
    public float skill_speed;						// 技能 ( 冷卻時間 )

    /// <summary>
    /// Sets every multiplier to 1, under which base stats pass through unchanged.
    /// </summary>
    public void Reset()
    {
        this.player_damage      = 1.0f;
        this.player_tdamage     = 1.0f;
        this.player_tpercent    = 1.0f;
        this.tower_damage       = 1.0f;
        this.tower_speed        = 1.0f;
        this.fairy_damage       = 1.0f;
        this.fairy_speed        = 1.0f;
        this.skill_speed        = 1.0f;
    }
}


class BuffData
{
    public int id;
    public float percent;
    public BuffData(string buffstr)
    {
        string[] list = buffstr.Split(',');
        this.id = System.Convert.ToInt32( list[0] );
        // The second field is read as a whole-number percent and scaled to a fraction, so "3,25"
        // gives id 3 and percent 0.25.
        this.percent = System.Convert.ToInt32(list[1]) * 0.01f;
    }
}
