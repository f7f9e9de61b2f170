/*
 * Shows a base_charge offer with a hero preview wearing its equipment, and buys it. ShowPanel
 * replaces any open panel and calls showInfo, which closes the panel when the row is missing,
 * already claimed, or the user owns quality-2 equipment. OnClickBuy sends a signed order through
 * the purchase SDK. Its callback requests ItemBuy.getSpar, and onItemBuy shows the prize by the
 * row's picid and then closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LitJson;

public class PanelBuyEquip : MonoBehaviour
{
		[SerializeField]
		private Text
				txt_Info;
		[SerializeField]
		private Text
				txt_nameEquip;
		[SerializeField]
		private Text
				txt_money;
		[SerializeField]
		private GameObject
				hero;
		private Base_charge
				baseData;
		void Start ()
		{
				txt1.GetComponent <Text> ().text = Language.Get ("PanelBuyEquip.1");
				txt2.GetComponent <Text> ().text = Language.Get ("PanelBuyEquip.2");
		}
		public GameObject txt1;
		public GameObject txt2;
		[SerializeField]
		private ICO_LOAD
				head;
		[SerializeField]
		private ICO_LOAD
				body;
		[SerializeField]
		private ICO_LOAD
				shouL;
		[SerializeField]
		private ICO_LOAD
				shouR;
		[SerializeField]
		private ICO_LOAD
				wuqi;
		[SerializeField]
		private ICO_LOAD
				dun;

		/// <summary>
		/// Starts hidden and blank so nothing shows before showInfo decides whether the offer
		/// stays.
		/// </summary>
		void Awake ()
		{
				hero.gameObject.SetActive (false);
				txt_Info.text = string.Empty;
				txt_money.text = "0";
		
				single = this;
		}

		public void showInfo (int id)
		{
				baseData = Singleton.Instance.DBH.SelectFirstDB<Base_charge> ("base_charge", "id=" + id, "");
		
				User_gift userBaseGift = baseData != null ? DataPort.gift.GetUserAchieve (baseData.id) : null;
		
				// Type 2 rows are one-time, so once the user has a gift record for the id, the
				// panel closes.
				if (baseData == null || (baseData.type == 2 && userBaseGift != null)) {
						single = null;
						Destroy (gameObject);
						return;
				}
		
				//装备BaseID
				string[] _equipsID = baseData.firtPrize.Split (',');
				string[] temp = new string[_equipsID.Length];
				string[] temp2 = new string[_equipsID.Length];
				for (int i = 0; i < _equipsID.Length; i++) {
						temp = _equipsID [i].Split (':');
						temp2 [i] = temp [0];
				}
		
				for (int i = 0; i < temp2.Length; i++) {
						temp = temp2 [i].Split ('_');
						temp2 [i] = temp [1];
				}
		
				//拥有的装备
				List<User_equip> userEquips = DataPort.equip.GetAllUserEquip ();
		
				//对应装备的基础装备对象
				List<Base_equip> baseEquips = new List<Base_equip> ();
		
				for (int i = 0; i < temp2.Length; i++) {
						baseEquips.Add (Singleton.Instance.DBH.SelectFirstDB<Base_equip> ("base_equip", "id=" + temp2 [i], ""));
				}
		
				//校验是否已经拥有
				for (int i = 0; i < userEquips.Count; i++) {
						// Owning any equipment of quality 2 closes the panel, whatever ids the
						// offer holds.
						if (userEquips [i].BaseEquip.quality == 2) {
								single = null;
								Destroy (gameObject);
								return;
						}
				}
		
				// The first id's showType selects the folder of part textures used for the hero
				// preview.
				Base_equip singleEquip = Singleton.Instance.DBH.SelectFirstDB<Base_equip> ("base_equip", "id=" + temp2 [0], "");
				
				string _url = "player_part/" + singleEquip.showType + "/";
		
				head.loadTexture (_url + "h_idle");
				body.loadTexture (_url + "body");
				shouL.loadTexture (_url + "lh");
				shouR.loadTexture (_url + "rh");
				dun.loadTexture (_url + "shield");
				wuqi.loadTexture (_url + "w_idle");
		
				hero.gameObject.SetActive (true);
		
				string temp3 = DataPort.equip.getEquipsProperty (temp2);
		
				txt_nameEquip.text = baseData.name;
				txt_Info.text = temp3;
				txt_money.text = baseData.price + (string.Empty);
		
		}



		public void OnClickBuy ()
		{
				SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
		
				SocketController.showLoading ();

				JsonData jd = new JsonData ();
				jd ["uid"] = DataPort.user.data.uid; //用户ID
				jd ["zoneid"] = UserVO.zoneid; //区ID
				jd ["channelid"] = UserVO.channelid;
		
				jd ["time"] = GameVO.TIME_SERVER_TIMESTAMP;
				jd ["version"] = Application.version;
		
				// The token is an MD5 of the zone, channel, uid and time fields, followed by the
				// version and a value from GameVO with no separator. The JSON goes to Purchase
				// with the row's fpid.
				jd ["token"] = Func.StrToMD5 ("zoneid=" + jd ["zoneid"] + "&channelid=" + jd ["channelid"] + "&uid=" + jd ["uid"] + "&time=" + jd ["time"] + jd ["version"] + GameVO.paysecret);
		
				VelvaRaSDK.Instance.Purchase (baseData.fpid.ToString (), jd.ToJson (), buyBack);
		}

		private void buyBack (string msg)
		{
				// The purchase message is not read; an empty request to ItemBuy.getSpar fetches
				// the result that onItemBuy handles.
				JsonData call = new JsonData ();
		
				SocketController.api ("ItemBuy.getSpar", call, onItemBuy, true);
		}

		//充值成功
		private void onItemBuy (JsonData obj)
		{
				// The prize shows only when ok is 1, and the panel closes either way. For money
				// offers, the number after ':' in each firtPrize item fills _num in order.
				if (obj != null && (int)obj ["ok"] == 1) {
						if (baseData.picid == "money") {
								string[] _prizes = baseData.firtPrize.Split (',');
								int temp = _prizes.Length;
								string[] _prize;
								int[] _num = new int[3];
								for (int i = 0; i < temp; i++) {
										_prize = _prizes [i].Split (':');
										_num [i] = int.Parse (_prize [1]);
								}
						
								PanelGetPrize.ShowGetPrize (Language.Get ("PanelBuyEquip.3"), "icon/cost/money", _num);
						} else if (baseData.picid == "goldEquip") {
								PanelGetPrize.ShowGetPrize (Language.Get ("PanelBuyEquip.4"), "icon/cost/goldEquip");
						} else {
								// Any other picid shows the spar icon with the num field from the
								// reply.
								PanelGetPrize.ShowGetPrize (Language.Get ("PanelBuyEquip.5"), "icon/cost/spar6", (int)obj ["num"]);
						}
			

			
				}

		
				Destroy (gameObject);
				single = null;
		}

		public void OnClickClose ()
		{
		
				SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_BACK);
				Destroy (gameObject);
				single = null;
		}

		static PanelBuyEquip single;

		public static void ShowPanel (int id)
		{
				// An open panel is destroyed first, so only one stays on screen.
				if (single) {
						Destroy (single.gameObject);
						single = null;
				}

				GameObject tempObj = Resources.Load<GameObject> ("prefab/firstPanel/PanelBuyEquip");
				if (tempObj) {
						GameObject temp = (GameObject)Instantiate (tempObj);
						temp.gameObject.transform.SetParent (GameObject.Find ("CanvasUI2").gameObject.transform, false);
						temp.GetComponent<PanelBuyEquip> ().showInfo (id);
				}
		
		}
}
