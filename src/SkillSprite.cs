/*
 * Builds the skill list: every base_skill row from the local database gets one ITEM_BAR. It is
 * filled with the user's skill when the user has it, otherwise with the base data alone. Bars are
 * reused across rebuilds by skill id, and the bar and parent container are then resized to fit.
 * The list rebuilds on each DataPort.skill.onValueChanged, and single points at this instance from
 * Start until OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleSQL;

public class SkillSprite : MonoBehaviour
{
	/// <summary>
	/// The container whose height setHeight grows; its starting height is read in Start.
	/// </summary>
	public GameObject _parent;	// 父物体需要更改
	[HideInInspector]
	public GameObject resource;

	[SerializeField]
	private GameObject skillBar;

	private GameObject resourceItemBuy;
	private float parentOldHeight;	// 最重要的 生成的格子的高度
	private float cellHeight;
	private float spacingHeight;
	private float thisOldHeight;
	/// <summary>
	/// The number of bars filled in the last addItem, read by setHeight.
	/// </summary>
	private int count;	// 子物体数量

	private List<Base_skill> baseSkillList;
	private List<User_skill> userSkillList;
	[HideInInspector]
	public List<GameObject> skillBarList; 

	static public SkillSprite single;

	private void Start ()
	{

		// These sizes are captured once, before the first build, so setHeight always works from
		// the original layout, not from heights it has already grown.
		parentOldHeight = _parent.gameObject.GetComponent<RectTransform> ().rect.height;
		cellHeight = this.gameObject.GetComponent<GridLayoutGroup> ().cellSize.y;
		spacingHeight = this.gameObject.GetComponent<GridLayoutGroup> ().spacing.y;
		thisOldHeight = this.gameObject.GetComponent<LayoutElement> ().preferredHeight;
		upDataUI ();
		// 添加 DataPort.skill 的绑定事件侦听
		DataPort.skill.onValueChanged += updataEvent;
		single = this;
	}

	private void upSkillEvent (User_skill obj = null)
	{
		for (int i = 0; i < skillBarList.Count; i++) {
			// Passes one user skill to every existing bar.
			skillBarList [i].gameObject.GetComponent<ITEM_BAR> ().unLockUpdata (obj);
		}
	}

	private void updataEvent (User_skill obj = null)
	{
		upDataUI ();
	}

	private void getDAta ()
	{
		baseSkillList = Singleton.Instance.DBH.SelectDB<Base_skill> ("base_skill", string.Empty, string.Empty);
		userSkillList = DataPort.skill.queueNotSort;
	}

	public void upDataUI ()
	{
		getDAta ();
		// 有已经解锁的skill vo 和 未经解锁的skill vo、
		/**
		 * 检索 base_skill 逐条 在 user skill 存在（同时解锁） -> 填充数据项 -> 自动计算格子大小
		 * 						user Skill 不存在（未解锁） -> 判断是否可解锁 -> 填充数据项 -> 自动计算格子大小
		 */
		addItem ();	// 添加vo 对象 （解锁的或者未解锁）
		addItemBuy ();	// 添加unvo 对象 （解锁的或者未解锁）	
	}

	private void addItem ()
	{
		// Reset so each rebuild counts from zero.
		count = 0;

		// The prefab is loaded once and cached in resource.
		if (resource == null) {
			resource = (GameObject)Resources.Load ("prefab/firstPanel/ITEM_BAR");
		}

		bool isSame = false;

		if (skillBarList == null) {
			skillBarList = new List<GameObject> ();
		}

		for (int i = 0; i < baseSkillList.Count; i++) {
			isSame = false;
			if (userSkillList != null) {
				for (int j = 0; j < userSkillList.Count; j++) {
					// Base skills match on id against user skillid. Setting j to the end after the
					// first match means a duplicate user entry for the same skill is ignored.
					if (baseSkillList [i].id == userSkillList [j].skillid) {
						isSame = true;
						Vo_SkillBar _vo = new Vo_SkillBar ();
						_vo.setUserSkill (baseSkillList [i], userSkillList [j]);
						count++;
						ITEM_BAR comp = null;
						for (int k = 0; k < skillBarList.Count; k++) {
							if (skillBarList [k].gameObject.GetComponent<ITEM_BAR> ().vo.id == baseSkillList [i].id) {
								comp = skillBarList [k].gameObject.GetComponent<ITEM_BAR> ();
								// k is pushed past the end to stop the search at the first bar
								// with this id.
								k = skillBarList.Count + 1;
							}
						}

						if (comp == null) {
							GameObject obj = Instantiate<GameObject> (resource);
							comp = obj.GetComponent<ITEM_BAR> ();
							Transform parent = this.transform;
							skillBarList.Add (obj);
							obj.transform.SetParent (parent, false);
						}

						// Reused bars are initialized again too, so each shows the latest data.
						comp.gameObject.GetComponent<ITEM_BAR> ().init (_vo, this);

						j = userSkillList.Count;
					}				
				}
			}

			// A base skill the user lacks still gets a bar, built from base data only.
			if (!isSame) {
				count++;
				Vo_SkillBar _vo = new Vo_SkillBar ();
				_vo.setBaseSkill (baseSkillList [i]);
				ITEM_BAR comp = null;
				for (int k = 0; k < skillBarList.Count; k++) {
					if (skillBarList [k].gameObject.GetComponent<ITEM_BAR> ().vo.id == baseSkillList [i].id) {
						comp = skillBarList [k].gameObject.GetComponent<ITEM_BAR> ();
						k = skillBarList.Count;
					}
				}

				if (comp == null) {
					GameObject obj = Instantiate<GameObject> (resource);
					comp = obj.GetComponent<ITEM_BAR> ();
					Transform parent = this.transform;
					skillBarList.Add (obj);
					obj.transform.SetParent (parent, false);
				}

				comp.init (_vo, this);
			}

		}

		setHeight ();
	}

	private void addItemBuy ()
	{

	}

	private void setHeight ()
	{
		float num = 0;
		if (count == 1) {
			num = cellHeight;
		} else if (count > 1) {
			// n cells with a gap between each pair, e.g. cell 100, spacing 10, count 3 gives 330 -
			// 10 = 320.
			num = (cellHeight + spacingHeight) * count - spacingHeight;
		}

		skillBar.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (skillBar.gameObject.GetComponent<RectTransform> ().rect.width, num + 55);

		// The parent switches to its old height plus the growth only when growth exceeds the
		// original height. With thisOldHeight 200, 500 gives parentOldHeight + 300, while 320
		// stays 320. Then 100 is added.
		if (num - thisOldHeight > thisOldHeight) {
			num = parentOldHeight + (num - thisOldHeight);
		}

		_parent.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (_parent.gameObject.GetComponent<RectTransform> ().rect.width, num + 100);
	}

	private void OnDestroy ()
	{
		resource = null;
		single = null;
		// Unsubscribing keeps DataPort.skill from calling into a destroyed object.
		DataPort.skill.onValueChanged -= updataEvent;
	}
}
