/*
 * A row of star slots. value counts in half stars, starNum is how many slots show, and type is
 * passed to each filled star. Each refresh resets every slot to normal, hides all slots, shows the
 * first starNum and then fills stars from value.
 */
using UnityEngine;

public class Star5Comp : MonoBehaviour
{
	[SerializeField]
	private OneStar[] starArr;

	public int value;
	public int type = 1;
	/// <summary>
	/// Used when Awake runs before any setNum call.
	/// </summary>
	public int starNum=2;

	private void Awake ()
	{
		setVisibleStar ();
	}

	public void setNum (int _type, int _num,int _starNum=5)
	{	
		value = _num;
		starNum = _starNum;
		type = _type;
		setVisibleStar ();
	}

	private void setVisibleStar ()
	{
		//设置显示位置
		//重置
		for (int i = 0; i < starArr.Length; i++) {
			// Covers every star slot.
			starArr [i].setStarType (OneStar.TYPE_NORMAL);
		}
		setActiveArr (starArr.Length, false);
		setActiveArr (starNum, true);
		setValue (value);
	}

	public void setActiveArr (int index, bool isShow)
	{
		// Indices past the array are skipped, so a count larger than the array is harmless.
		for (int i = 0; i < index; i++) {
			if (i >= starArr.Length) {
				continue;
			}
			starArr [i].gameObject.SetActive (isShow);	
		}
	}

	private void setValue(int num){
		if(num>0){
			// An even num fills num/2 slots in full (2). An odd num fills (num-1)/2 in full and
			// the next slot by half (1), e.g. 7 gives three full stars and a half in slot 3.
			// Filling is not limited to starNum, so hidden slots can be filled too.
			int flag = num % 2;
			if (flag == 0) {
				for (int i = 0; i < num/2; i++) {
					if (i >= starArr.Length) {
						continue;
					}
					starArr [i].setStarType (type, 2);
				}
			} else {
				int eIndex = 0;
				for (int i = 0; i < (num-1)/2; i++) {
					if (i >= starArr.Length) {
						continue;
					}
					starArr [i].setStarType (type, 2);
					eIndex++;
				}
				if (eIndex < starArr.Length) {
					starArr [eIndex].setStarType (type, 1);
				}
			}
		}else{
			// Zero or a negative value leaves every slot normal.
			for (int i = 0; i < starArr.Length; i++) {
				starArr [i].setStarType (OneStar.TYPE_NORMAL);
			}
		}
	}
}
