/*
 * Sizes a parent panel to fit a vertical grid of items. Start caches the parent's height, the
 * grid's cell height and spacing, and this object's preferred height. It then calls addItem five
 * times, which loads the ITEM_BAR prefab into resource on the first call only, and finally reads
 * the base_skill row with id=1 and logs its info.
 */
using UnityEngine;

public class AccessoriesSprite : MonoBehaviour {
	public GameObject _parent;
	private GameObject resource;
	float parentOldHeight;
	float cellHeight;
	float spacingHeight;
	float thisOldHeight;
	int count;
	// Use this for initialization
	void Start () {
		parentOldHeight = _parent.gameObject.GetComponent<RectTransform>().rect.height;
		cellHeight = this.gameObject.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize.y;
		spacingHeight = this.gameObject.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing.y;
		thisOldHeight = this.gameObject.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight;
		for (int i = 0; i < 5;i++) {
			addItem();
		}
		getDAta();
	}

	//test 
	private void getDAta() {
		Base_skill sk = Singleton.Instance.DBH.SelectFirstDB<Base_skill>("base_skill", "id=1");
		Debuger.Log("技能test:" + sk.info);
	}

	private void addItem() {
		if(!resource) {
			resource = (GameObject)Resources.Load("prefab/ITEM_BAR");
		}
	}

	/// <summary>
	/// Grid height is count cells plus the gaps between them: cell 100, spacing 10 and count 3 give
	/// 110*3-10 = 320. Only when the growth over the old height exceeds that height is the growth
	/// added to the parent's old height instead.
	/// </summary>
	void setHeight() {
		float height = 0;
		if(count == 1) {
			height = cellHeight;
		} else if(count >1 ) {
			height = (cellHeight + spacingHeight) * count - spacingHeight;
		}
		if(height - thisOldHeight > thisOldHeight) {
			height = parentOldHeight + (height - thisOldHeight);
		}
		_parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(_parent.gameObject.GetComponent<RectTransform>().rect.width, height);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
