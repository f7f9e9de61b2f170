/*
 * Shows a two-line stage title. Start reads the base_copy name for MainSelectCopy.COPY_ID and puts
 * its first two space-separated words on title1 and title2. Each frame, title grows the text from
 * 0.1 by 0.015 up to 1.2, which takes about 74 calls. Once Del fires after 2 s, Update fades
 * instead: the group loses 0.02 alpha per frame and the titles 0.03. The object is destroyed at
 * alpha 0.1 or below, about 45 frames from alpha 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleAnimation : MonoBehaviour {

    public GameObject title1;
    public GameObject title2;

   

    private bool isDelet = false;

    private float ls = 0.1f;
    private float ls1 = 0.1f;
	// Use this for initialization
	void Start () 
    {
        Invoke("Del", 2);
        title();
        string name = Singleton.Instance.DBH.SelectFirstDB<Base_copy>("base_copy", "id=" + MainSelectCopy.COPY_ID, "").name;
        // Words after the second are not shown.
        string[] names = name.Split(' ');
        title1.GetComponent<Text>().text = names[0];
        title2.GetComponent<Text>().text = names[1];
	}

    /// <summary>
    /// 消失动画
    /// </summary>
    private void Delet()
    {
        gameObject.GetComponent<CanvasGroup>().alpha -= 0.02f;
        title1.GetComponent<CanvasGroup>().alpha -= 0.03f;
        title2.GetComponent<CanvasGroup>().alpha -= 0.03f;
        if (gameObject.GetComponent<CanvasGroup>().alpha <= 0.1f)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 标题放大
    /// </summary>
    private void title()
    {
        ls += 0.015f;
        if (ls >= 1.2)
        {
            ls = 1.2f;
        }
        title1.GetComponent<Text>().transform.localScale = new Vector3(ls, ls, ls);
        title2.GetComponent<Text>().transform.localScale = new Vector3(ls, ls, ls);
    }

    private void Del()
    {
        isDelet = true;
    }

    public void Update()
    {
        if (isDelet)
        {
            Delet();
        }
        else
        {
            title();
        }
    }
}
