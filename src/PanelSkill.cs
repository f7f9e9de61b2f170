/*
 * Drives the skill panel: fades its CanvasGroup in and refreshes SkillSprite whenever the user
 * data reports a change. Awake registers the static single instance and the data subscription, and
 * OnDestroy undoes both. The scroll area is masked differently before and after the tutorial ends,
 * and the end of the fade can trigger the skill-upgrade tutorial step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSkill : MonoBehaviour
{
    [SerializeField]
    private SkillSprite skillSprite;
    [SerializeField]
    private GameObject scroll;

    public delegate void onUpDataPanel(Object obj = null);

    /// <summary>
    /// Invoked with null on each user data change, before SkillSprite refreshes.
    /// </summary>
    public onUpDataPanel onUpDataPanelEvent;

    public static PanelSkill single;
    void Awake()
    {
        single = this;
        DataPort.user.onValueChanged += changeUserData;

        // After the tutorial, RectMask2D clips the scroll area. Before that, the Mask with its
        // Image is used.
        if (DataPort.user.data.teachID >= TeachManager.teachComplete)
        {
            scroll.GetComponent<RectMask2D>().enabled = true;
            scroll.GetComponent<Mask>().enabled = false;
            scroll.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        else
        {
            scroll.GetComponent<RectMask2D>().enabled = false;
            scroll.GetComponent<Mask>().enabled = true;
            scroll.GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
    }

    void Start()
    {
        try
        {
            // Stops any earlier fade with the same name. A failure here is swallowed so the new
            // fade still starts.
            iTween.StopByName("alphaProperty");
        }
        catch (System.Exception)
        { }

        // Fades alpha from 0.5 to 1 over 0.3 seconds, calling OnUpdateTween each step and
        // OnCompleteTween at the end.
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0.5,
            "name", "alphaProperty",
            "to", 1,
            "time", 0.3,
            "onupdate", "OnUpdateTween",
            "onupdatetarget", this.gameObject,
            "oncomplete", "OnCompleteTween",
            "oncompletetarget", this.gameObject
        ));
    }

    private void OnCompleteTween()
    {
        // An eased fade can stop just short of 1, so the end is applied here when it was not reached.
        if (gameObject.GetComponent<CanvasGroup>().alpha != 1)
        {
            OnUpdateTween(1);
        }
    }

    private void OnUpdateTween(float value)
    {
        if (gameObject)
        {
            gameObject.GetComponent<CanvasGroup>().alpha = value;
        }

        // Only the final value starts the tutorial step, which points at the buy button of the
        // second skill bar.
        if (value == 1 && TeachManager.isNextMy(TeachManager.BtnSkillLvUp))
        {
            GameObject panel = SkillSprite.single.skillBarList[1];
            TeachManager.doMission(TeachManager.BtnSkillLvUp, panel.gameObject.transform.Find("btn_buy").gameObject);
        }
    }

    private void changeUserData(User obj)
    {
        if (onUpDataPanelEvent != null)
        {
            onUpDataPanelEvent(null);
        }
        skillSprite.upDataUI();
    }

    public void updataBtn()
    {
        skillSprite.upDataUI();
    }

    void OnDestroy()
    {
        // Unsubscribes so a destroyed panel no longer receives user data changes.
        DataPort.user.onValueChanged -= changeUserData;
        onUpDataPanelEvent = null;
        single = null;
    }

}
