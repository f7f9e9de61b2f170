/*
 * A flag that SkillButton clears when its button is used, freeing this background.
 */
using UnityEngine;

public class SkillButtonBg : MonoBehaviour {

	public bool isUse = false;
}
