/*
 * Quit confirmation dialog with texts from Language. Sure exits the SDK and then the application.
 * Cancel resets Global.status and the exit flag and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UI;

public class TipQuitPanel : MonoBehaviour 
{
	public GameObject title_txt;
	public GameObject content_txt;
	// Use this for initialization
	void Start () {
		title_txt.GetComponent<Text>().text = Language.Get ("TipQuitPanel.1");
		content_txt.GetComponent<Text>().text = Language.Get ("TipQuitPanel.2");
	}
	public void Sure()
	{
		VelvaRaSDK.Instance.Exit();
		Application.Quit ();
	}
	public void Cancel()
	{
		Global.status = 1;
		Global.ShowExitFlag = false;
		Destroy (gameObject);
	}
}
