/*
 * Gives the object an empty method named Null and nothing else.
 */
using UnityEngine;

public class NullAniEvent : MonoBehaviour {

	void Null(){
	}
}
