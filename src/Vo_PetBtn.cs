/*
 * Pairs a base pet with an optional user pet for an upgrade button and computes the next upgrade
 * cost. The cost type is fixed at 1, the cap at level 100, and the attack text comes from a fixed
 * _atk value.
 */
using UnityEngine;

public class Vo_PetBtn
{

	public Base_pet voBasePet;

	public User_pet voUsPet;

	private double _atk = 1000;

	public int moneyType {
		get{ return 1; }
	}

	public int	maxLv{
		get{ return 100;}
	}

	public long needMoney {
		get {
			// An unowned pet with id 1003 or 1002 has a fixed price; other unowned ids fall
			// through to the formula at level 1.
			if( voUsPet == null ){
				if( voBasePet.iid == 1003){
					return 500;
				}else if( voBasePet.iid == 1002 ){
					return 1500;
				}
			}
			int lv = 1;
			long ese = 0;
			int num = 0;
			if( voUsPet != null){
				lv = voUsPet.lv;
			}
			// The next level being a multiple of 10 uses 300, or 150 for ids 1002 and 1003;
			// otherwise it is 100 or 50.
			if( (lv+1) % 10 == 0 ){//每10级加300%
				num = 300;
				if( voBasePet.iid == 1002 || voBasePet.iid == 1003 ){
					num = 150;
				}
			}else{
				num = 100;
				if( voBasePet.iid == 1002 || voBasePet.iid == 1003 ){
					num = 50;
				}
			}
			// The cost is 1.159^(lv-1) × num, truncated. At lv 9, id 1001: 1.159^8 ≈ 3.2559, × 300
			// ≈ 976.8, giving 976. An unowned 1001 gives 100.
			ese = (long)(System.Math.Pow(1.159, System.Convert.ToDouble(lv - 1)) * num);
			return ese;
		}
	}

	public string atkStr {
		get {
			return Func.NumAddUint (_atk);
		}
	}

	public void setVo_PetBtn (Base_pet baseVo, User_pet usVo)
	{
		voBasePet = baseVo;
		voUsPet = usVo;
	}
}
