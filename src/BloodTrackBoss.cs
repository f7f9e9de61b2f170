/*
 * Boss health bar that empties the base Start, FixedUpdate and SetBloodHp logic; only SetValue,
 * which sets the image fill, updates it.
 */
using UnityEngine;
using UnityEngine.UI;


public class BloodTrackBoss : BloodTrack
{

	public Image blood_fill;

    protected override void Start()
    {

	}

	protected override void FixedUpdate()
    {

	}

	public override void SetBloodHp(float _CHp, float MaxHp)
    {
    }

	public override void SetValue(float _value)
    {
		blood_fill.fillAmount = _value;
	}

}
