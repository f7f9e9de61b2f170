/*
 * Two-state toggle button: each click flips isOn, redraws the on/off images and sends funcName
 * with the new state to the object given in setInit through SendMessage. Awake wires the click and
 * draws the default on state; setInit can set the state later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonOnOff : MonoBehaviour {
	[SerializeField]
	private Image btnON_Down;
	[SerializeField]
	private Image btnON_Up;
	[SerializeField]
	private Image btnON_Title;

	[SerializeField]
	private Image btnOFF_Down;
	[SerializeField]
	private Image btnOFF_Up;
	[SerializeField]
	private Image btnOFF_Title;

	private GameObject obj ;
	private string funcName ;

	private Button btn ;
	private bool isOn = true ;

	void Awake()
	{
		btn = this.gameObject.GetComponent<Button>();
		btn.onClick.AddListener(()=>
		{
			onClickOnOff();
		});

		init();
	}
	public void setInit(GameObject _obj,string _funcName,bool _isOn)
	{
		isOn = _isOn;
		obj = _obj ;
		funcName =_funcName ;
		init();
	}
	private void onClickOnOff()
	{
		isOn = !isOn;
		init();
		// Without a target object, a click only changes the visuals.
		if(obj)
		{
			obj.SendMessage(funcName,isOn);
		}
	}
	public void init()
	{
		// The ON and OFF image pairs are set opposite to each other, so exactly one Up image is
		// visible; the active side's title is white and the other is grey.
		btnON_Down.gameObject.SetActive(!isOn);
		btnON_Up.gameObject.SetActive(isOn);

		btnOFF_Down.gameObject.SetActive(isOn);
		btnOFF_Up.gameObject.SetActive(!isOn);

		if(isOn)
		{
			btnON_Title.color = Color.white;
			btnOFF_Title.color = new Color(0.5f,0.5f,0.5f);
		}
		else
		{
			btnON_Title.color = new Color (0.5f,0.5f,0.5f);
			btnOFF_Title.color = Color.white;
		}

	}
}
