/*
 * Each frame, puts this object at the player's x and at the fixed height Dy.
 */
using UnityEngine;

public class FollowRole : MonoBehaviour {

	public float Dy;

	void Update () {
		gameObject.transform.position = new Vector2 (FightData.GetPlayer().transform.position.x, Dy);
	}
}
