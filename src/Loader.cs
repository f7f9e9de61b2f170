/*
 * Shows a loading spinner only if loading outlasts 1.5 seconds; setLoaderHide cancels the pending
 * timer and hides the loader object itself.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{

	public GameObject loaderObj;

	public bool isloading;

    //1.5秒后转菊花
	public void setAfterTimeShow()
	{
		CancelInvoke();
		isloading = true;
		loaderObj.SetActive(false);
		Invoke("setShowLoader",1.5f);
	}
    //菊花可见
	void setShowLoader()
	{
		loaderObj.SetActive(true);
	}

    //隐藏菊花
	public void setLoaderHide() {
		CancelInvoke();
		loaderObj.SetActive(true);
		this.gameObject.SetActive(false);
		isloading = false;
	}
}
