using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI image for one skill. setIamge shows the sprite and stores the id. ImageClick hides the
/// image and sends SkillFight upward with the id. skillButton and _oncomplete call each other
/// through iTween oncomplete: the button scales by 0.8 over 0.2 s after a 0.5 s delay, then adds
/// 0.2 over 0.4 s, so a scale of 1 goes to 0.8 and back to 1.0.
/// </summary>
public class skillButtonItween : MonoBehaviour {

    public int skillId;

    private void Start () {}

    public void setIamge(Sprite _sprite,int _skillId)
    {
        gameObject.GetComponent<Image>().sprite = _sprite;
        gameObject.GetComponent<Image>().enabled = true;
        skillId = _skillId;
    }

    private void skillButton()
    {
        iTween.ScaleBy(gameObject, iTween.Hash("name", "skill1", "amount", new Vector3(0.8f, 0.8f, 0), "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", 0.2f, "oncomplete", "_oncomplete", "delay", 0.5f));
    }

    private void _oncomplete()
    {
        iTween.ScaleAdd(gameObject, iTween.Hash("name", "skill1", "amount", new Vector3(0.2f, 0.2f, 0), "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", 0.4f, "oncomplete", "skillButton"));
    }

    public void ImageClick()
    {
		gameObject.GetComponent<Image> ().enabled = false;
		// An id of 0 means none was set; it is then read from sprite name characters 1 and 2, so
		// "s03" gives 3.
		if (skillId == 0) {
			string objName = gameObject.GetComponent<Image> ().sprite.name;
			objName = objName.Substring (1, 2);
			skillId = int.Parse (objName);
		}
		gameObject.SendMessageUpwards ("SkillFight", skillId);
    }
}
