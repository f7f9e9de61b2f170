/*
 * Hides the panel's unused children and moves the setting and lock children to fixed, mirrored
 * horizontal positions.
 */
using UnityEngine;

public class ButtonPanel : MonoBehaviour, IAdjustable {
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
		
	// 背景のサイズが変わったか背景の模様が変わったときに呼ぶ
	public void adjust() {
		// rankingListとscoreは使ってないので非アクティブにしとく
		gameObject.transform.Find("rankingList").gameObject.SetActive(false);
		// Find returns null when no child has that name, so the chained call throws if the child
		// is missing.
		gameObject.transform.Find("score").gameObject.SetActive(false);

		Transform settingObj = gameObject.transform.Find("setting");
		// Only x changes; setting sits 164 units left of the parent's origin, mirroring lock on
		// the right.
		settingObj.localPosition = new Vector3(-164f, settingObj.localPosition.y, settingObj.localPosition.z);
		Transform lockObj = gameObject.transform.Find("lock");
		lockObj.localPosition = new Vector3(164f, lockObj.localPosition.y, lockObj.localPosition.z);
	}	
}
