/*
 * Shows a notice prefab under a given parent with the given text, and runs an optional callback
 * when the notice is closed. The callback lives in a static field, so a second showTip before the
 * first notice closes replaces it.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class NoticeTip : MonoBehaviour
{

		//提示文字
		[SerializeField]
		private Text
				infoText;


		private static System.Action func;

		void Start ()
		{
				titleTxt.GetComponent <Text> ().text = Language.Get ("NoticeTip.1");
				btnTxt.GetComponent <Text> ().text = Language.Get ("NoticeTip.2");
				contentTxt.GetComponent <Text> ().text = Language.Get ("NoticeTip.3");
		}

		public static void showTip (string info, GameObject _parent, System.Action _func = null)
		{
			
				// Only one pending callback is kept for all open notices.
				func = _func;

				GameObject temp;
				GameObject obj = Resources.Load<GameObject> ("prefab/NoticeTip");
				temp = (GameObject)Instantiate (obj);
				temp.transform.SetParent (_parent.transform, false);
				temp.gameObject.GetComponent<NoticeTip> ().setInfo (info);
		}
		public GameObject titleTxt;
		public GameObject btnTxt;
		public GameObject contentTxt;

		//设置提示
		public void setInfo (string str)
		{
				infoText.text = str;
		}

		public void onClickClose ()
		{
				Destroy (gameObject);

				if (func != null) {
						// The click sound plays only when a callback was set, and the callback is
						// cleared after this single use.
						func ();

						if (SoundManage.single) {
								SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
						}
				}

				func = null;
		}
}
