/*
 * Drives the copy-selection screen. It loads the normal base_copy rows and the user's copy
 * records, keeps the selected index in static fields so the choice survives a reload of the scene,
 * and draws the background, number and title icons, stars, play button and particle effect for
 * that index. Left and right clicks or swipes move the index, disable both buttons, and after a
 * 0.2 s coroutine call setStatus and pick the background music. In All mode, COPY_ID and COPY_Num
 * ignore the selection and return values read once from the endless base_copy row. init must run
 * before any navigation, since it fills both lists that CurrID and setStatus index into.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 副本选择类
/// </summary>
public class MainSelectCopy : MonoBehaviour {

		//是否是最后一个副本的判断根据
		public static bool isLast = false;
		//副本ID
		private static int _copyID ;
		//副本次数
		private static int copyNum;
		//当前选择副本id
		private static int _CurrID;
		//无尽副本ID
		private static int _endLessID = -1;
		//无尽副本序号
		private static int _endLessNum = -1;
		//旧副本选择数
		private static int _currOldCopyNum = 1;
		//ID
		public static int COPY_ID {
				// In All mode the endless row's SceneId is parsed once and cached in _endLessID,
				// where -1 means not yet read. Otherwise this returns _copyID, which init,
				// setStatus and updataNextCopy keep in step with the selection.
				get {
						if (GameGlobal.mode == GameMode.All) {
								if (_endLessID == -1) {
										Base_copy endLessCopy = Singleton.Instance.DBH.SelectFirstDB<Base_copy> ("base_copy", "EndLess=" + Base_copy.TYPE_ENDLESS, "");
										_endLessID = int.Parse (endLessCopy.SceneId);
								}
								return _endLessID;
						}
						
						return _copyID;
				}
		}
		//副本序号
		public static int COPY_Num {
				get {
						if (GameGlobal.mode == GameMode.All) {
								if (_endLessNum == -1) {
										Base_copy endLessCopy = Singleton.Instance.DBH.SelectFirstDB<Base_copy> ("base_copy", "EndLess=" + Base_copy.TYPE_ENDLESS, "");
										// Only the last character of SceneId is used as the
										// number, so a SceneId of "1005" gives 5. The result is
										// cached in _endLessNum the same way as the ID.
										_endLessNum = int.Parse (endLessCopy.SceneId.Substring (endLessCopy.SceneId.Length - 1, 1));
								}

								return _endLessNum;
						}
		

						return copyNum;
				}
		}

		//旧副本序号
		public static int CurrOldCopyNum {
				get {
						if (GameGlobal.mode == GameMode.All) {
								// Unlike COPY_Num, this is not cached. Every read in All mode
								// queries all endless rows and parses the last character of the
								// first row's SceneId, and the stored setter value is not returned
								// in that mode.
								List<Base_copy> endLessCopies = Singleton.Instance.DBH.SelectDB<Base_copy> ("base_copy", "EndLess=" + Base_copy.TYPE_ENDLESS, "");
								return int.Parse (endLessCopies [0].SceneId.Substring (endLessCopies [0].SceneId.Length - 1, 1));
						}
			
						return _currOldCopyNum;
				}
		
				set{
						_currOldCopyNum = value;
				}
		}

		//副本当前选择索引
		private int CurrID {
				get {
						return _CurrID;
				}

				// Clamps the index into 0..listCopyBase.Count-1, so 12 with 10 base rows becomes
				// 9. copyNum follows only when the index has a user record, so moving onto a
				// locked copy leaves copyNum at the last unlocked one. OldCid is updated too, so
				// init restores this index after a reload.
				set {
						if (value >= listCopyBase.Count) {
								value = listCopyBase.Count - 1;
						} else if (value < 0) {
								value = 0;
						}
			
						if (listCopyUser.Count - 1 >= value) {
								copyNum = value + 1;
						}
			
						_CurrID = value;
			
						OldCid = _CurrID;
				}
		}

		/// <summary>
		/// One-based number of the selected copy. The value 9 switches the background music to the
		/// dragon track.
		/// </summary>
		public static int SelectID {
				get {
						return _CurrID + 1;
				}
		}

		//副本背景图
		[SerializeField]
		public ICO_LOAD
				bgLoad;
		private ICO_LOAD
				currBgLoad;
		//副本特效
		[SerializeField]
		private GameObject
				paticlesComp;
		[SerializeField]
		private Star5Comp star5;
		public PlayBtnSelect playBtn;
		public FirstBG firstBG;
		[SerializeField]
		private Button
				btn_L;
		[SerializeField]
		private Button
				btn_R;

		[SerializeField]
		private ICO_LOAD
				icoLoadNum;
		[SerializeField]
		private ICO_LOAD
				icoLoadTitle;

		[SerializeField]
		private Text
				txt_name;
		
		
		private string
				oldURL = string.Empty;


		/// <summary>
		/// Static so that setParticlesVisible can reach the one live effect, and so the old effect
		/// is destroyed before a new one is made.
		/// </summary>
		private static GameObject particles;



		//副本开启数量 服务端使用
		private int
				CopyOpenNum = 1;
		
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it points at the live screen only while it
		/// exists.
		/// </summary>
		public static MainSelectCopy single;

		private List<Base_copy>
				listCopyBase;
		private List<User_copy>
				listCopyUser;

		//更新当前该副本已读取
		public static void updataNextCopy ()
		{
				// Stores the current copy number as the old one, then advances copyNum and _copyID
				// by one while the number is below the count of normal copies; at the end it sets
				// isLast instead. OldCid becomes copyNum-1 so the next init selects the advanced
				// copy: copyNum 3 of 10 gives copyNum 4 and OldCid 3.
				CurrOldCopyNum = copyNum;
				if (COPY_Num <Singleton.Instance.DBH.SelectDB<Base_copy> ("base_copy", "EndLess=" + Base_copy.TYPE_NORMAL, "").Count) {
						copyNum ++;
						_copyID ++;
				} else {
						isLast = true;
				}
				OldCid = copyNum - 1;
		}

		//连续战斗成功后，切换禁止动画播放状态
		public static bool isToProperty = true;
		//重置
		public static bool isLose = false;



		//切换副本场景
		void Awake ()
		{
				// Normal mode is forced first so COPY_ID and COPY_Num read the selection rather
				// than the endless row.
				GameGlobal.mode = GameMode.Normal;
				//显示戒指的引导
				if (DataPort.user.data.teachID == 0) {
						//新手第一次点击类型奖励
						Edge.Instance.setActiveObj (true);
				}

				//清除内存
				Resources.UnloadUnusedAssets ();
				// Each entry into the screen unloads unused assets and forces a collection to free
				// memory held from the previous scene.
				System.GC.Collect ();

				single = this;
		
				// init runs before the text, sound and fightEnd calls because it fills the lists
				// and draws the first state.
				init ();
				txt_name.text = Language.Get ("MainSelectCopy.1");
		
		
				if (SoundManage.single) {
						SoundManage.single.PlayLogonBGSound (false);
				}
		
				// While isToProperty is set, the background image starts hidden.
				if (isToProperty) {
						fightEnd ();
				}
		}

		void Start ()
		{
				// The swipe callbacks act only when the play button is shown, no socket request is
				// loading and the tutorial step is past teachComplete.
				bgLoad.GetComponent<TouchMove> ().setCallBack (() => {
						if (playBtn && playBtn.gameObject.activeSelf && !SocketController.loadingStatus ()&&DataPort.user.data.teachID>TeachManager.teachComplete) {
								onClickBtnL ();
						}          
				}
				, () => {
						if (playBtn && playBtn.gameObject.activeSelf && !SocketController.loadingStatus ()&&DataPort.user.data.teachID>TeachManager.teachComplete) {
								onClickBtnR ();
						}
			
				});
		
		
				firstBG.showHidePetTower ();
		
				if (SoundManage.single) {
						// The dragon track plays for copy 9 only when isToProperty is false.
						if (SelectID == 9 && !isToProperty) { 
								SoundManage.single.PlaySoundBG (SoundManage.NAME_BG_DRAGON, true);
						} else {
								SoundManage.single.PlaySoundBG (SoundManage.NAME_BG_OS1, true);
						}
				}
		
		
		}


		private void fightEnd ()
		{
				bgLoad.gameObject.SetActive (false);
		}

		#region 初始化当前选中副本

		//切换副本
		public void init ()
		{
				//收集副本
				listCopyBase = Singleton.Instance.DBH.SelectDB<Base_copy> ("base_copy", "EndLess=" + Base_copy.TYPE_NORMAL, "");
				listCopyUser = DataPort.copy.GetCopyAll ();
				//获取到最新的副本ID
				if (OldCid != -1) {
						if (OldCid > listCopyUser.Count - 1) {
								OldCid = listCopyUser.Count - 1;
						}
						_CurrID = OldCid;
						copyNum = _CurrID + 1;
				} else {
						_CurrID = listCopyUser.Count - 1;
						copyNum = listCopyUser.Count;
						OldCid = _CurrID;
				}
		
				_copyID = listCopyUser [_CurrID].copyID;
		
				//设置显示状态
				setStatus ();
		
				//是否结束判断
				isLast = false;

		}



		#endregion

		#region 设置显示状态
		/// <summary>
		/// An index past the last user record is a locked copy, so the play button gets true and
		/// zero stars are passed. For an unlocked copy, ids from 1009 up pass starNum*2. Lower ids
		/// pass the relic count for id-1000 plus isPass*2, so id 1003 with 1 relic and isPass 1
		/// passes 3.
		/// </summary>
		private void setStatus ()
		{
				//当前副本 是否被通关
				if (CurrID > listCopyUser.Count - 1) {
						Debuger.Log ("未解锁");
						//显示播放按钮
						this.playBtn.setStatus (true);
						//设置星星数
						this.star5.setNum (2, 0, 5);
				} else {
						_copyID = listCopyUser [CurrID].copyID;
			
						//显示播放按钮
						this.playBtn.setStatus (false);
			
						//设置星星
						if (_copyID >= 1009) {
								this.star5.setNum (2, listCopyUser [CurrID].starNum * 2, 5);
						} else {
								this.star5.setNum (2, DataPort.relics.GetRelicsNum (_copyID - 1000) + listCopyUser [CurrID].isPass * 2, 5);
						}
			
			
				}
		
				//设置显示情况
				string url = "bgp/bg_" + (CurrID + 1);

				// Paths come from the one-based index: index 2 loads bgp/bg_3, icon/copy/num3 and
				// icon/copy/title3.
				bgLoad.loadTexture (url);
		
				icoLoadNum.loadTexture (Func.getResourcesImage ("icon/copy/num" + (CurrID + 1)));
				icoLoadTitle.loadTexture (Func.getResourcesImage ("icon/copy/title" + (CurrID + 1)));
		
				// The fade runs only when the background path changes. It sets a partial alpha,
				// stops any running upBGAlpha tween (exceptions from the stop are swallowed), then
				// tweens from 0 to 1 over 0.3 s through OnUpdateTween.
				if (oldURL != url) {
						float _alpha = 0f;
						bgLoad.setColor ((Color)new Color32 (255, 255, 255, 100));
						try {
								iTween.StopByName ("upBGAlpha");
						} catch (System.Exception) {
						}
						iTween.ValueTo (bgLoad.gameObject, iTween.Hash ("from", _alpha, "name", "upBGAlpha", "to", 1, 
				              "time", 0.3
				              , "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
				}
		
				// Remembered so that reselecting the same copy does not fade again.
				oldURL = url;
		
		
				//load FX
				loadFX ();
		
		}

		public void changeCloseProperty ()
		{
				if (SelectID == 9) {
						SoundManage.single.PlaySoundBG (SoundManage.NAME_BG_DRAGON, true);
				} else {
						SoundManage.single.PlaySoundBG (SoundManage.NAME_BG_OS1, true);
				}
		
		}

		/// <summary>
		/// Acts only when the selection is past the unlocked copies. It snaps back to the last user
		/// record and redraws the same parts as setStatus, but without the fade and with the effect
		/// raised to y 23.125 instead of 10.
		/// </summary>
		public void changeSelectToProperty ()
		{
				if (SelectID > listCopyUser.Count) {
						//初始已通关副本数
						int temp = listCopyUser.Count;
						_CurrID = temp - 1;
						copyNum = temp;
						OldCid = _CurrID;
				
						//当前副本 是否被通关
						if (CurrID > listCopyUser.Count - 1) {
								Debuger.Log ("未解锁");
								//显示播放按钮
								this.playBtn.setStatus (true);
								//设置星星数
								this.star5.setNum (2, 0, 5);
						} else {
								_copyID = listCopyUser [CurrID].copyID;
				
								//显示播放按钮
								this.playBtn.setStatus (false);
				
								//设置星星
								if (_copyID >= 1009) {
										this.star5.setNum (2, listCopyUser [CurrID].starNum * 2, 5);
								} else {
										this.star5.setNum (2, DataPort.relics.GetRelicsNum (_copyID - 1000) + listCopyUser [CurrID].isPass * 2, 5);
								}
				
				
						}
				
						//设置显示情况
						string url = "bgp/bg_" + (CurrID + 1);
				
						bgLoad.loadTexture (url);
				
						icoLoadNum.loadTexture (Func.getResourcesImage ("icon/copy/num" + (CurrID + 1)));
						icoLoadTitle.loadTexture (Func.getResourcesImage ("icon/copy/title" + (CurrID + 1)));
				
						oldURL = url;
				
						//load FX
						if (particles) {
								Destroy (particles);
								particles = null;
						}
				
						particles = (GameObject)Instantiate (Resources.Load ("particles/selectCopy/fx_" + listCopyBase [CurrID].SceneId));
				
						Vector3 temp2 = particles.transform.position;
				
						if (listCopyBase [CurrID].SceneId != "1001") {
								temp2.y = 23.125f;
						}
				
						particles.transform.position = temp2;
				
						particles.transform.SetParent (paticlesComp.transform);
				
						particles.transform.localPosition = new Vector3 (particles.transform.localPosition.x, particles.transform.localPosition.y, 200);
				}
		

	
	
		}

		/// <summary>
		/// Maps the tween value 0..1 to alpha, so 0.5 gives 127. The bgLoad check covers a
		/// destroyed image mid-tween.
		/// </summary>
		void OnUpdateTween (float value)
		{
				if (bgLoad) {
						bgLoad.setColor ((Color)new Color32 (255, 255, 255, (byte)(value * 255f)));
				}
		}
		#endregion

		#region 加载特效
		/// <summary>
		/// Destroys any previous effect, then creates fx_ plus the selected base row's SceneId.
		/// Rows other than 1001 are moved to world y 10, then parented under paticlesComp with
		/// local z set to 200.
		/// </summary>
		public void loadFX ()
		{
				if (particles) {
						Destroy (particles);
						particles = null;
				}
		
				particles = (GameObject)Instantiate (Resources.Load ("particles/selectCopy/fx_" + listCopyBase [CurrID].SceneId));
		
				Vector3 temp = particles.transform.position;
		
				if (listCopyBase [CurrID].SceneId != "1001") {
						temp.y = 10f;
				}
		
				particles.transform.position = temp;
		
				particles.transform.SetParent (paticlesComp.transform);
		
				particles.transform.localPosition = new Vector3 (particles.transform.localPosition.x, particles.transform.localPosition.y, 200);

		}

		//设置特效状态
		public static void setParticlesVisible (bool boo)
		{
				if (particles) {
						particles.gameObject.SetActive (boo);
				}
		}
		#endregion

		#region 向左点击
		public void onClickBtnL ()
		{
				// Ignored while the play button is hidden. At index 0 only the failure sound
				// plays.
				if (playBtn == null || !playBtn.gameObject.activeSelf) {
						return;
				}
		
		
				//判断副本选择是否到底
				if (CurrID <= 0) {
						if (SoundManage.single) {
								SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_FAILURE);
						}
						return;
				}
		
				// Both buttons stay disabled until delaySetStatus re-enables them, so button
				// presses cannot stack during the 0.2 s wait.
				btn_L.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
				btn_R.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
		
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_RETURN_PAGE);
				}
		
				CurrID --;
		
				StartCoroutine ("delaySetStatus");
		}
		#endregion
		#region 向右点击
		public void onClickBtnR ()
		{
				if (playBtn == null || !playBtn.gameObject.activeSelf) {
						return;
				}
		
				//判断副本选择是否到底
				if (CurrID >= listCopyBase.Count - 1) {
						if (SoundManage.single) {
								SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_FAILURE);
						}
						return;
				}
		
				btn_L.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
				btn_R.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = false;
		
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_RETURN_PAGE);
				}
		
				CurrID ++;
		
				StartCoroutine ("delaySetStatus");
		}
		#endregion

		/// <summary>
		/// After the delay it redraws, re-enables whichever buttons still exist, refreshes the pet
		/// tower and picks the music by SelectID.
		/// </summary>
		IEnumerator delaySetStatus ()
		{
				yield return new WaitForSeconds (0.2f);
				setStatus ();
				if (btn_L) {
						btn_L.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				}
		
				if (btn_R) {
						btn_R.gameObject.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				}
		
				firstBG.showHidePetTower ();
		
				//启动切换背景音乐
				if (SoundManage.single) {
						if (SelectID == 9) {
								SoundManage.single.PlaySoundBG (SoundManage.NAME_BG_DRAGON, true);
						} else {
								SoundManage.single.PlaySoundBG (SoundManage.NAME_BG_OS1, true);
						}
				}
		}



		//开启成就
		public void OnAchieve ()
		{
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
				}
				// The parent is found by the name CanvasUI2 at the time of the call.
				SystemOpen.SelectType (SystemOpen.SystemType.Achieve, GameObject.Find ("CanvasUI2").gameObject);
		}

		public void OnRelics ()
		{
				if (SoundManage.single) {
						SoundManage.single.PlaySoundEF (SoundManage.NAME_EF_CLICK);
				}
				SystemOpen.SelectType (SystemOpen.SystemType.Relics, GameObject.Find ("CanvasUI2").gameObject);
		}

		#region setBGLoadVisible
		//设置背景图显示情况
		public void setBGLoadVisible (bool isShow)
		{
				// The active state changes only when it differs from the requested one.
				if (bgLoad && bgLoad.gameObject.activeSelf == !isShow) {
						bgLoad.gameObject.SetActive (isShow);
				}
		}
		#endregion
		/// <summary>
		/// Clears the static single and the shared effect so the next screen instance starts
		/// without them.
		/// </summary>
		void OnDestroy ()
		{
				single = null;
				if (SoundManage.single) {
						SoundManage.single.StopSoundBG (false);
				}
				if (particles) {
						Destroy (particles);
						particles = null;
				}

		}


		//副本级复活
		public static int[] copyShare = new int[9];
		/// <summary>
		/// The last selected index, -1 until a choice is made. It is static so init can restore the
		/// selection after the screen is rebuilt.
		/// </summary>
		public static int OldCid = -1;
}
