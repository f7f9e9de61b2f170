/*
 * Holds the damage and speed that spawners set on a bullet after instantiating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseBulletMove : MonoBehaviour {

	[HideInInspector]
	public float damage;
	[HideInInspector]
	public float speed;
}
