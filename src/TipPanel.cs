/*
 * Message popup built from a prefab on first use and kept as a single instance. It has an optional
 * confirm button and an optional callback that runs when it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UI;
using System;

public class TipPanel : MonoBehaviour
{
    public Text infoText;
    public GameObject comfireBtn;

    static string infoStr;
    
    /// <summary>
    /// Applied to the confirm button's visibility on each showTip.
    /// </summary>
    static bool isShowBtn = true;
	
	static Action func;

    static TipPanel _instance;
    
    public static TipPanel Instance
    {
        get
        {
            if (!_instance)
            {
                GameObject obj = Resources.Load<GameObject>("FuncModule/tipPanel");
                _instance = GameObject.Instantiate(obj).GetComponent<TipPanel>();
            }
            return _instance;
        }
    }
    public static void showTip(string info, Action _func = null, bool _isShowBtn = true)
    {
        infoStr = info;
        func = _func;
        isShowBtn = _isShowBtn;
        Instance.setPro();
    }
    private void setPro()
    {
        infoText.text = infoStr;
        comfireBtn.SetActive(isShowBtn);
    }

    public void closeUI()
    {
		if(SoundManage.single)
			SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
		// The callback is copied and cleared, and the instance reset, before it runs. A callback
		// that calls showTip again therefore gets a new panel, not the one being destroyed.
		Action cb = func;
		func = null;
        _instance = null;
        Destroy(gameObject);
		if(cb != null)
		{
			cb();
		}
    }
}
