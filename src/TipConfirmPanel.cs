/*
 * Shows a yes/no prompt built from a prefab on first use. showTip stores the text and callback
 * statically and fills the single instance. confirmUI and closeUI call the callback with true or
 * false, clear it and the instance, and destroy the panel, so the next showTip builds a fresh one.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UI;

public class TipConfirmPanel : MonoBehaviour 
{
	public Text infoText;
	static string infoStr = null;

	static Action<bool> confirmFunc;

	static TipConfirmPanel _instance;
    
    public static TipConfirmPanel Instance
    {
        get
        {
            // Unity's object check also treats a destroyed instance as missing.
            if (!_instance)
            {
                GameObject obj = Resources.Load<GameObject>("FuncModule/tipConfirmPanel");
                _instance = GameObject.Instantiate(obj).GetComponent<TipConfirmPanel>();
            }
            return _instance;
        }
    }

    public static void showTip(string info,Action<bool> _confirmFunc = null)
    {
        // A second call while the prompt is open replaces the text and callback, and the earlier
        // callback is never called.
        infoStr = info;
		confirmFunc = _confirmFunc;
        Instance.setPro();
    }

	public void setPro()
	{
		infoText.text = infoStr;
	}

	public void confirmUI()
	{
		if(SoundManage.single)
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);

		if(confirmFunc != null)
		{
			confirmFunc(true);
		}
		confirmFunc = null;
		_instance = null;
		Destroy(gameObject);
	}

	public void closeUI()
	{
		if(SoundManage.single)
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		if(confirmFunc != null)
		{
			confirmFunc(false);
		}
		confirmFunc = null;
		_instance = null;
		Destroy(gameObject);
	}
}
