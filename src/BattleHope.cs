/*
 * Tracks a wished-for damage target against damage dealt, and shortens the win time while dealt
 * damage is below the target. SetHopeVlaue compares the two only once, so realDamage must already
 * be set when it runs; curWave is written from outside.
 */
using UnityEngine;

// 心願值
public struct BattleHope
{
    public bool isHope { get; private set; }
    public float hopeDamage;
    public float realDamage;
    public int curWave;
	public void Reset(){
        this.isHope = false;
        this.hopeDamage = 0;
        this.realDamage = 0;
	}

	public void SetHopeVlaue(float hope)
	{
		isHope = false;

		hopeDamage = hope;
		// A hope of zero leaves the switch off whatever the damage.
		if (hope != 0) 
		{
			isHope = realDamage < hopeDamage;
		}

        
        Debuger.Log("-*- Hope : {switch:"+ isHope + ",real:" + realDamage + ", hope:" + hopeDamage + "}");
	}
	
    public float CalcWinTime(float normal_time)
    {
        if (!isHope)
            return normal_time;

        // Position within a ten-wave section, 1 to 10; shortening starts at the fifth.
        int battle_wave = (curWave % 10) + 1;
        int start_wave = 5;
        if ( battle_wave >= start_wave)
        {
            float finish_time = 0;
            if (GameGlobal.mode == default(GameMode))
            {
                // With real 0, hope 100 and section wave 7, this is normal*0.9 - 0.24*2; as real
                // nears hope, the subtracted term shrinks toward zero.
                finish_time = (normal_time * 0.90f) - (0.24f - (0.48f * (realDamage / (realDamage + hopeDamage)))) * (battle_wave - start_wave);
            }
            else if(GameGlobal.mode == GameMode.All)
            {
                // This mode uses half the rate but multiplies by the full section wave instead of
                // the waves past the start.
                finish_time = (normal_time * 0.90f) - (0.12f - (0.24f * (realDamage / (realDamage + hopeDamage)))) * battle_wave;
            }
            else
                return normal_time;

            return finish_time;
        }

        return normal_time;
    } 
}
