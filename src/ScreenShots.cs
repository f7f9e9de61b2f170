using UnityEngine;
using System.Collections;

/// <summary>
/// Scene singleton that reads the screen into screenShot at the end of the frame, for the share panel.
/// </summary>
public class ScreenShots : MonoBehaviour
{
	public static ScreenShots Instance;

	public Texture2D screenShot;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	/// <summary>
	/// 全屏截图
	/// </summary>
	public void CaptureScreenshot()
	{
		StartCoroutine(CaptureScreenshot2(new Rect(0, 0, Screen.width, Screen.height)));
	}

	/// <summary>
	/// 截取屏幕上的 rect 区域（像素，y 从下往上）
	/// </summary>
	public IEnumerator CaptureScreenshot2(Rect rect)
	{
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D((int)rect.width, (int)rect.height);
		tex.ReadPixels(rect, 0, 0);
		tex.Apply();
		screenShot = tex;
	}
}
