/*
 * Keeps at most one touch-blocking overlay, loaded from Resources at prefab/NoTouch, with an
 * optional loading text. Show replaces any current instance and Hide destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoTouch : MonoBehaviour
{
    [SerializeField]
    private Text    txt_txt;                // 文字

    static NoTouch  single;                 

    private void Awake()
    {
        // Awake runs inside Instantiate, so the SetActive call that Show makes right after it
        // decides whether the text is finally visible.
        txt_txt.gameObject.SetActive(false);//隐藏loading文字
    }
    public static void Show(bool isShowLoading = true)
    {
        // Removing the old overlay first keeps a single instance; if the prefab fails to load, no
        // overlay is shown.
        Hide();
        GameObject prefab = Resources.Load<GameObject>("prefab/NoTouch");
        if (prefab)
        {
            single = Instantiate(prefab).GetComponent<NoTouch>();
            single.txt_txt.gameObject.SetActive(isShowLoading);
        }
    }
    public static void Hide()
    {
        if (single != null)
        {
            Destroy(single.gameObject);
            single = null;
        }
    }
}
