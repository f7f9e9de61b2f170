/*
 * Empty marker component whose GameObject PlayerController shows and hides.
 */
using UnityEngine;

public class ShadowController : MonoBehaviour {

}
