/*
 * Builds a character preview from six image parts by loading textures under "player_part/" for a
 * weapon, a shield and a clothing set. setIco stores the three folder names, and changeEquip loads
 * "w_idle" from the weapon folder, "shield" from the shield folder, and the head, body and both
 * hand images from the clothing folder. Any null or empty name falls back to the "p_bai" folder,
 * so every part is reloaded on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class HeroSuitChange : MonoBehaviour
{

    [SerializeField]
    private ICO_LOAD head;
    [SerializeField]
    private ICO_LOAD body;
    [SerializeField]
    private ICO_LOAD shouL;
    [SerializeField]
    private ICO_LOAD shouR;

    [SerializeField]
    private ICO_LOAD wuqi;
    [SerializeField]
    private ICO_LOAD dun;

    private string[] urls = null;

    void Awake()
    {
    }

    public void setIco(string _wuqi, string _dun, string _yifu)
    {
        // Order matters: changeEquip reads index 0 as the weapon, 1 as the shield and 2 as the
        // clothes. A new array is made on each call.
        urls = new string[3];
        urls[0] = _wuqi;
        urls[1] = _dun;
        urls[2] = _yifu;

        changeEquip();
    }


    private void changeEquip()
    {

        string allName = "player_part/";

        bool isOpenBody = false;
        bool isOpenDun = false;
        bool isOpenWuqi = false;

        // Null and empty both count as no item. For example, setIco("x", "", null) loads
        // player_part/x/w_idle, then player_part/p_bai/shield and the p_bai body parts.
        if (urls[0] != null && urls[0] != string.Empty)
        {
            wuqi.loadTexture(allName + urls[0] + "/w_idle");
            isOpenWuqi = true;
        }
        if (urls[1] != null && urls[1] != string.Empty)
        {
            dun.loadTexture(allName + urls[1] + "/shield");
            isOpenDun = true;

        }
        if (urls[2] != null && urls[2] != string.Empty)
        {
            setBody(urls[2]);
            isOpenBody = true;
        }



        // The defaults are loaded after the checks, so a missing item still replaces any texture
        // left from an earlier call.
        if (!isOpenWuqi)
        {
            wuqi.loadTexture(allName + "p_bai/w_idle");
        }
        if (!isOpenDun)
        {
            dun.loadTexture(allName + "p_bai/shield");
        }
        if (!isOpenBody)
        {
            setBody(null);
        }
    }

    private void setBody(string _url)
    {
        string allName = "player_part/";
        // With a name, the paths become player_part/<name>/ followed by h_idle, body, lh and rh;
        // otherwise the same four files come from p_bai.
        if (_url != null && _url != string.Empty)
        {
            allName = allName + _url + "/";

            head.loadTexture(allName + "h_idle");
            body.loadTexture(allName + "body");
            shouL.loadTexture(allName + "lh");
            shouR.loadTexture(allName + "rh");
        }
        else
        {
            allName = allName + "p_bai/";

            head.loadTexture(allName + "h_idle");
            body.loadTexture(allName + "body");
            shouL.loadTexture(allName + "lh");
            shouR.loadTexture(allName + "rh");
        }
    }

    private void OnDestroy()
    {

    }

}
