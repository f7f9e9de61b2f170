using UnityEngine;

public class Main : MonoBehaviour {
	public GameObject manager;
	public GameObject fort;
	public GameObject player;
	public GameObject mainCamera;
	public GameObject fxCamera;
	public GameObject uiCamera;

	private GameObject _player;
	private GameObject _mainCamera;

	// Use this for initialization
	void Start () {
		if(player!=null)
			_player = Instantiate(player);

		if(mainCamera!=null)
			_mainCamera = Instantiate(mainCamera);

		// Uses the instantiated camera, and needs both player and
		// mainCamera set or this throws.
		_mainCamera.GetComponent<GameMainControl> ().role = _player;
		Debuger.Log ("Add Main camera player : "+_player.name);
	}
}
