/*
 * Shows a downloaded icon on a UI Image and opens a web page when the Image is clicked. Start
 * picks where the image comes from. If the value stored under the PlayerPrefs key forumSJZSH
 * equals VERSION, the PNG cached in persistent data is read. Otherwise the image is downloaded,
 * written to that cache file, and the key is set to VERSION. A failed local read falls back to the
 * download, so changing VERSION forces a fresh download.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleSQL;

public class ForumIco : MonoBehaviour
{
    public static string URL_ICO_LOAD = "http://203.0.113.10/defend/share/zz.png";
    public static string URL_BTN_CLICK = "http://www.forum.example/bbs/forum.php?mod=forumdisplay&fid=131";
    public static string VERSION = "0.1";
    private Image img_load;
    private Rect trect;
    private string urlLocal = string.Empty;

    void Awake()
    {
        img_load = gameObject.GetComponent<Image>();
        // The starting sprite's rect is kept so its x and y offsets are reused; only width and
        // height are replaced for each loaded texture.
        trect = img_load.sprite.rect;
        urlLocal = Application.persistentDataPath + "/forumSJZSH.png";
    }

    // Use this for initialization
    void Start()
    {
        string ver = PlayerPrefs.GetString("forumSJZSH", "null");
        if (VERSION == ver)
        {
            StartCoroutine(GetLocalImage());
        }
        else
        {
            StartCoroutine(GetWebImage());
        }
    }

    IEnumerator GetWebImage()
    {
        WWW www = new WWW(URL_ICO_LOAD);
        yield return www;
        if (www.error != null)
        {
            Debuger.Log(www.error);
        }
        else
        {
            Texture2D textureResources = www.texture;
            string saveUrl = urlLocal;
            byte[] byt = textureResources.EncodeToPNG();
            System.IO.File.WriteAllBytes(saveUrl, byt);

            // The version is recorded only after WriteAllBytes returns; if the write throws, the
            // coroutine ends and the next Start downloads again.
            PlayerPrefs.SetString("forumSJZSH", VERSION);
            trect.width = textureResources.width;
            trect.height = textureResources.height;
            img_load.sprite = Sprite.Create(textureResources, trect, new Vector2(0.5f, 0.5f));
        }
    }


    IEnumerator GetLocalImage()
    {
        WWW www = new WWW("file://" + urlLocal);
        yield return www;
        if (www.error != null)
        {
            StartCoroutine(GetWebImage());
        }
        else
        {
            Texture2D textureResources = www.texture;

            trect.width = textureResources.width;
            trect.height = textureResources.height;
            img_load.sprite = Sprite.Create(textureResources, trect, new Vector2(0.5f, 0.5f));
        }
    }

    public void onClickForum()
    {
        if (SoundManage.single)
        {
            SoundManage.single.PlaySoundEF(SoundManage.NAME_EF_CLICK);
        }
        Application.OpenURL(URL_BTN_CLICK);
    }
    void OnDestroy()
    {
        StopCoroutine(GetWebImage());
        StopCoroutine(GetLocalImage());
    }
}
