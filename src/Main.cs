using UnityEngine;

public class Main : MonoBehaviour {
	public GameObject manager;
	public GameObject fort;
	public GameObject player;
	public GameObject mainCamera;
	public GameObject fxCamera;
	public GameObject uiCamera;

	private GameObject _player;

	// Use this for initialization
	void Start () {
		if(player!=null)
			_player = Instantiate(player);

		if(mainCamera!=null)
			Instantiate(mainCamera);

		// Uses the mainCamera field, not the instantiated copy, and needs both player and
		// mainCamera set or this throws.
		mainCamera.GetComponent<GameMainControl> ().role = _player;
		Debuger.Log ("Add Main camera player : "+_player.name);
	}
}
