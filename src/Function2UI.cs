/*
 * Helper for UI code that turns reward strings of the form type_id[_star]:num into a dictionary
 * (SpliteStr). It resolves them through Singleton.Instance.DBH into a styleCell whose urlPic
 * becomes a Resources icon path. It then loads sprites from Resources onto Image components,
 * optionally under a masked quality frame. Loads can be queued with pushCoroutinetImagePath and
 * applied in batches by the coroutineCreate enumerator, which a MonoBehaviour has to run as a
 * coroutine. It also formats second counts as clock text and converts Unix-second timestamps.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

using AssetBundles;

public class Function2UI
{
    /// <summary>
    /// Names given to the objects that setImage creates, so that remove_QualityAndImage can find
    /// them again; the two must agree.
    /// </summary>
    private const string ICON_QUALITY_NAME = "THIS_ICON_QUALITY_NAME";
    private const string ICON_IMAGE_NAME = "THIS_ICON_IMAGE_NAME";

    /// <summary>
    /// Scratch state that each dateFormat call overwrites.
    /// </summary>
    string str;
    int hour;
    int min;
    int sec;


    #region unity3dAPI/C#API

    /// <summary>
    /// string分割成数组 过滤空
    /// </summary>
    /// <returns>数组</returns>
    /// <param name="str">待转化 逗号分割的字符串</param>
    /// <param name="key">分割字符</param>
    /// <param name="removeEmptyEntries">默认 过滤空数据</param>
    public string[] str2arr(string str, char key = ',', bool removeEmptyEntries = true) {

        // Null or empty input gives an empty array, and every space is removed before splitting,
        // so "a, ,b" gives ["a","b"]; with removeEmptyEntries false, "a,,b" gives ["a","","b"].
        if (str == null || str == string.Empty) {  return new string[0];  }
        str = str.Replace(" ", string.Empty);//清除所有空格
        return str.Split(new char[] { key }, removeEmptyEntries? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);//过滤空字段值
    }



    /// <summary>
    /// 数组合并转换成string, 默认以逗号分割
    /// </summary>
    /// <returns>The arr2str.</returns>
    /// <param name="arr">Arr.</param>
    public string arr2str(string[] arr, string key = ",") {
        // An empty array gives "", and ["a","b"] gives "a,b"; a null array throws at arr.Length.
        if (arr.Length == 0) { return string.Empty; }
        return String.Join(key, arr);
    }
    #endregion






    //这个格式/时间格式24小时
    //显示哪几天：hh:mm:ss,hh:mm,mm:ss  /  true or false
    public string dateFormat(string format, int time, bool onlyShowDay=false) {
        // Example: time 3725 gives hour 1, min 2, sec 5, so "xx:xx:xx" yields "01:02:05" and
        // "xx:xx" yields "02:05" (hours are dropped, not folded into minutes); any other format
        // yields only the seconds, "05".
        str = string.Empty;
        hour = (time / 3600);
        min = ((time % 3600) / 60);
        sec = (time % 60);

        if (format == "xx:xx:xx") {
            if (onlyShowDay) {
                // With onlyShowDay, 72 hours or more returns only the whole day count followed by
                // the text for key Function2UI.1, e.g. 259200 s gives 72 h, so the result is 3
                // plus that text.
                if (hour < 72) {
                    if (hour < 10) {
                        str += "0" + hour;
                    } else {
                        str += hour;
                    }
                } else {
                    int day = hour / 24;
                    str += day + Language.Get("Function2UI.1");
                    return str;
                }
                str += ":";
            } else {
                    // Hours are not wrapped at 24, e.g. 90000 s gives "25:00:00".
                    if (hour < 10) {
                        str += "0" + hour;
                    } else {
                        str += hour;
                    }
                str += ":";
            }
        }

        if (format == "xx:xx:xx" || format == "xx:xx") {
            if (min < 10) {
                str += "0" + min;
            } else {
                str += min;
            }
            str += ":";
        }

        if (sec < 10) {
            str += "0" + sec;
        } else {
            str += sec;
        }

        return str;
    }

    /// <summary>
    /// 获取道具信息
    /// </summary>
    /// <returns>道具信息.</returns>
    /// <param name="awardString">奖励字符串</param>
    public styleCell getStyleCell(string awardString) {
        // Example: "e_5:1" resolves to getStyleCell("e", 5), and "gold:100" gets id 1 from
        // SystemType2Id; a non-numeric star part makes int.Parse throw FormatException.
        Dictionary<string, string> dicTemp = SpliteStr(awardString);

        if (!dicTemp.ContainsKey("type") || !dicTemp.ContainsKey("id")) {
            return null;
        }
        int id;
        if (int.TryParse(dicTemp["id"], out id)) {
            if (dicTemp.ContainsKey("star")) {
                return getStyleCell(dicTemp["type"], id, int.Parse(dicTemp["star"]));
            } else {
                return getStyleCell(dicTemp["type"], id);
            }
        } else {
            return null;
        }
    }



    /// <summary>
    /// 获取道具信息
    /// </summary>
    /// <returns>道具信息.</returns>
    /// <param name="type">道具类型</param>
    /// <param name="id">道具id</param>
    public styleCell getStyleCell(string type, int id, int star=0) {
        // The type picks both the icon subfolder and the base table, and pets are looked up by
        // p_id together with star. For an unknown type, "data" is never set, the Hashtable returns
        // null for the missing key, and the method returns null.
        string path = string.Empty;
        Hashtable hTemp = new Hashtable();

        switch (type) {
            case "i":
            case "gold":
            case "spar":
            case "honor":
            case "exp":
            case "action":
            case "power":
            case "vip":
            case "jjl":
                path = "Items/";
                hTemp["data"] = Singleton.Instance.DBH.GetBaseData<Base_item>(id);
                break;
            case "ue":
            case "e":
                path = "Equips/";
                hTemp["data"] = Singleton.Instance.DBH.GetBaseData<Base_equip>(id);
                break;
            case "skill":
            case "s":
                path = "Skills/";
                hTemp["data"] = Singleton.Instance.DBH.GetBaseData<Base_skill>(id);
                break;
            case "p":
                path = "Pets/";
                hTemp["data"] = Singleton.Instance.DBH.SelectFirstDB<Base_pet>("base_pet", "p_id=" + id + " and star=" + star, string.Empty);
                break;
        }

        styleCell temp = (styleCell)hTemp["data"];
        if (temp != null) {
            // Prefixes the record's own urlPic, e.g. "sword" for type "e" becomes
            // "Icon/Equips/sword".
            temp.urlPic = "Icon/"+path + temp.urlPic;
        }

        return temp;
    }


    /// <summary>
    /// 特殊物品id 和 type 互转 
    /// </summary>
    /// <returns>int 类型id.</returns>
    /// <param name="type">Type.</param>
    public int SystemType2Id(string type){
        // Names not listed here, including "i", fall back to 1, the same id as "gold".
        int id=1;
        switch (type) {
            case "gold":
                id = 1;
                break;
            case "spar":
                id = 2;
                break;
            case "honor":
                id = 3;
                break;
            case "exp":
                id = 4;
                break;
            case "action":
                id = 6;
                break;
            case "power":
                id = 7;
                break;
            case "vip":
                id = 8;
                break;
            case "jjl":
                id = 9;
                break;
        }

        return id;
    }


    /// <summary>
    /// 设置图片
    /// </summary>
    /// <returns>图片对象</returns>
    /// <param name="parent">父对象</param>
    /// <param name="pathUrl">Path URL.</param>
    public GameObject setImage(string pathUrl, GameObject parent = null) {
        // The prefab is instantiated, so the sprite and parent changes below act on the new copy.
        GameObject g=GameObject.Instantiate(Resources.Load<GameObject>("common/Image"));

        // Resources.Load returns null when nothing is found at that path; in that case the Image
        // overload runs with its default options on the new Image.
        Sprite s = Resources.Load<Sprite>(pathUrl);

        if (s == null) {
            setImage(pathUrl, g.GetComponent<Image>());
        } else {
            g.GetComponent<Image>().sprite = s;
            g.GetComponent<Image>().SetNativeSize();
        }

        if (parent != null) {
            g.transform.SetParent(parent.transform, false);
        }

        return g;
    }

    /// <summary>
    /// 异步图片设置
    /// </summary>
    /// <returns>The image async.</returns>
    /// <param name="pathUrl">Path URL.</param>
    /// <param name="parent">Parent.</param>
    public GameObject setImageAsync(string pathUrl, GameObject parent = null) {
        GameObject g=null;

        return g;
    }



    /// <summary>
    /// Pending image loads: pushCoroutinetImagePath adds to this list and coroutineCreate drains
    /// it.
    /// </summary>
    List<setImageCell> UrlPaths = new List<setImageCell>();

    /// <summary>
    /// 向协程队列中添加图片加载流程
    /// </summary>
    /// <param name="pathUrl">Path URL.</param>
    /// <param name="img">Image.</param>
    /// <param name="nativeSize">Native Size.</param>
    /// <param name="quality">是否设定品阶边框</param>
    /// <param name="qualityStr">品阶边框加载路径</param>
    public void pushCoroutinetImagePath(string pathUrl, Image img, bool nativeSize=true, bool quality=false, string qualityStr= "0"){
        UrlPaths.Add(new setImageCell(pathUrl, img, nativeSize, quality, qualityStr));
    }



    /// <summary>
    /// The list is swapped out first, so loads pushed while this runs wait for the next run. With
    /// the defaults 10 and 10, it yields after indexes 20, 30, 40 and so on, so the first 21 images
    /// load in one frame and then 10 per frame. coroutineAfterNum must not be 0, or the modulo
    /// throws DivideByZeroException once i passes coroutineBeginNum.
    /// </summary>
    public IEnumerator coroutineCreate(int coroutineBeginNum = 10, int coroutineAfterNum=10) {
        List<setImageCell> lists = UrlPaths;
        UrlPaths = new List<setImageCell>();
        int len = lists.Count;

        for (int i = 0; i < len; i++) {
            
            setImage(lists[i].pathUrl, lists[i].img, lists[i].nativeSize, lists[i].quality, lists[i].qualityStr);
            if (i > coroutineBeginNum && (i - coroutineBeginNum) % coroutineAfterNum == 0) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Undoes the quality layout built by setImage: it deletes the child icon found by
    /// ICON_IMAGE_NAME and the frame sibling named "&lt;image name&gt;:THIS_ICON_QUALITY_NAME". The
    /// Mask component and the mask sprite on imageObj stay in place.
    /// </summary>
    public void remove_QualityAndImage(Image imageObj) {
        Transform findUpTransform = imageObj.transform.FindChild(ICON_IMAGE_NAME);
        if (findUpTransform != null) {
            GameObject.Destroy(findUpTransform.gameObject);
        }

        if (imageObj.transform.parent != null) {
            findUpTransform = imageObj.transform.parent.FindChild(imageObj.name + ":" + ICON_QUALITY_NAME);
            if (findUpTransform != null) {
                GameObject.Destroy(findUpTransform.gameObject);
            }
        }
    }



    /// <summary>
    /// 设置Image对象
    /// </summary>
    /// <param name="pathUrl">Path URL.</param>
    /// <param name="img">Image.</param>
    /// <param name="nativeSize">Native Size.</param>
    /// <param name="quality">是否设定品阶边框</param>
    /// <param name="qualityStr">品阶边框加载路径</param>
    public void setImage(string pathUrl, Image img, bool nativeSize=true, bool quality=false, string qualityStr="0")  {
        // qualityStr is a sprite name under Resources/common, e.g. "3" loads "common/3".
        string qualityPath = "common/"+qualityStr;
        string maskPath = "common/mask";


        Sprite s = Resources.Load<Sprite>(pathUrl);
        
        if (img != null) {
            img.sprite = s;
            if (nativeSize) {
                img.SetNativeSize();
            }

            // If the frame sprite and the mask sprite both load, img turns into a hidden-graphic
            // Mask showing the common/mask shape. The real sprite moves to a child named
            // ICON_IMAGE_NAME, and the frame becomes a sliced sibling Image. If either sprite is
            // missing, img keeps the plain sprite set above.
            if (quality) {

                Sprite s2 = Resources.Load<Sprite>(qualityPath);
                
                if (s2 != null) {

                    Mask temp = img.GetComponent<Mask>();
                    // The Mask is added only once, but every call through this branch creates a
                    // new frame sibling and a new icon child.
                    if (temp==null) {
                       Mask m = img.gameObject.AddComponent<Mask>();
                        m.showMaskGraphic = false;
                    }

                    Sprite s3=Resources.Load<Sprite>(maskPath);
                    
                    if (s3 != null) {
                        img.sprite = s3;

                        GameObject goBg = new GameObject();
                        Image img2 = goBg.AddComponent<Image>();



                        GameObject goS = new GameObject();
                        Image imgSheep = goS.AddComponent<Image>();

                        // The chained assignments give both new Images the anchors and offsets of
                        // img, and SetParent with false keeps these local values. The frame, a
                        // sibling, covers the same rect as img, while the icon is laid out
                        // relative to img itself.
                        imgSheep.rectTransform.anchorMin = img2.rectTransform.anchorMin = img.rectTransform.anchorMin;
                        imgSheep.rectTransform.anchorMax = img2.rectTransform.anchorMax = img.rectTransform.anchorMax;
                        imgSheep.rectTransform.offsetMin = img2.rectTransform.offsetMin = img.rectTransform.offsetMin;
                        imgSheep.rectTransform.offsetMax = img2.rectTransform.offsetMax = img.rectTransform.offsetMax;

                        img2.sprite = s2;
                        img2.type = Image.Type.Sliced;

                        img2.name = img.name+":"+ ICON_QUALITY_NAME;

                        goBg.transform.SetParent(img.transform.parent, false);
                        // Placing the frame at the next sibling index draws it after, and so on
                        // top of, img.
                        goBg.transform.SetSiblingIndex(img.transform.GetSiblingIndex()+1);

                        imgSheep.sprite = s;

                        imgSheep.transform.SetParent(img.transform, false);
                        imgSheep.rectTransform.anchoredPosition = Vector2.zero;

                        imgSheep.name = ICON_IMAGE_NAME;

                        if (nativeSize) {
                            img2.SetNativeSize();
                        }
                    }
                }
            } else {
                img.sprite = s;
                if (nativeSize) {
                    img.SetNativeSize();
                }
            }
        }
    }


    public void setImageAsync(string pathUrl, Image img, bool nativeSize=true, bool quality=false, string qualityStr="0") {
        List<string> listPath = new List<string>();


        string qualityPath = "common/"+qualityStr;
        string maskPath = "common/mask";

        if (quality) {
            listPath.Add(qualityPath);
            listPath.Add(maskPath);
        }

        listPath.Add(pathUrl);

        Action asyFun = delegate() {
            return;
        };
    }



    /// <summary>
    /// 获取奖励图片及基础信息
    /// </summary>
    /// <returns>道具基础信息.</returns>
    /// <param name="awardString">奖励——字符串</param>
    /// <param name="image">Image.</param>
    /// <param name="nativeSize">Native Size.</param>
    /// <param name="quality">是否设定品阶边框</param>
    /// <param name="numText">Number text.</param>
    /// <param name="nameText">Name text.</param>
    public void creatImage(string awardString, Image image, bool nativeSize=true, bool quality=false, Text numText=null, Text nameText=null) {
        // Example: "e_5:3" shows the icon of equip 5 with a frame named after sc.quality and sets
        // numText to "3". SpliteStr adds type and id together, so the id lookup cannot miss once
        // type is present.
        Dictionary<string, string> dicTemp = SpliteStr(awardString);
        int id;


        // The string is parsed again inside getStyleCell(awardString), which also passes the star
        // along.
        if ( dicTemp.ContainsKey("type") && int.TryParse(dicTemp["id"].ToString(), out id)) {
            styleCell sc = getStyleCell(awardString);
            if (sc != null) {
                setImage(sc.urlPic, image, nativeSize, quality, sc.quality.ToString());
            }
        }

        if (dicTemp.ContainsKey("num") && numText != null) {
            numText.text = dicTemp["num"];
        }

        if (dicTemp.ContainsKey("name") && nameText != null) {
            nameText.text = dicTemp["name"];
        }
      }

    /// <summary>
    /// 获取奖励图片
    /// </summary>
    /// <returns>道具类型 不是返回空.</returns>
    /// <param name="awardString">奖励——字符串</param>
    /// <param name="image">Image.</param>
    /// <param name="numText">Number text.</param>
    /// <param name="SC">styleCell返回值</param>
    public string creatImage(string awardString, Image image, ref styleCell sc, Text numText=null) {
        // Passes only type and id, so pets are looked up with star 0; sc is assigned only when id
        // parses, and the image is set without native size and without a frame. Returns the type,
        // or "" when the string did not parse.
        Dictionary<string, string> dicTemp = SpliteStr(awardString);
        int id;
        
        
        if ( dicTemp.ContainsKey("type") && int.TryParse(dicTemp["id"].ToString(), out id)) {
            sc = getStyleCell(dicTemp["type"].ToString(), id);
            
            if (sc != null) {
                setImage(sc.urlPic, image, false);
            }
        }
        
        if (dicTemp.ContainsKey("num") && numText != null) {
            numText.text = dicTemp["num"];
        }

        if (!dicTemp.ContainsKey("type")) {
            return string.Empty;
        }

        return dicTemp["type"].ToString();
    }

    /// <summary>
    /// 奖励字符串分割为字符串字典
    /// 字符串拼接方式: {类型(TYPE)/id}:{物品数量(num)}
    /// </summary>
    /// <returns>The string2字典 字符串key<=>value.</returns>
    /// <param name="awardString">Award string.</param>
    public Dictionary<string,string>  SpliteStr(string awardString)
    {

        // Example: "p_12_3:1" gives type p, id 12, star 3, num 1, and "gold:500" gives type gold,
        // id "1", num 500. Input that does not split into exactly two non-empty parts on ':'
        // returns an empty dictionary.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        string sid = string.Empty;
        string star = string.Empty;

        string[] split = awardString.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
        if (split.Length != 2) { return dic;}

        string[] split2 = split[0].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        if (split2.Length == 1) {
            sid = SystemType2Id(split2[0]).ToString();
        }else if (split2.Length >= 2) {
            sid = split2[1];
        }
        if(split2.Length >= 3){
            star = split2[2];
        }


        if (!dic.ContainsKey("id")) {
            dic.Add("id", sid.ToString());
        }
        if (!dic.ContainsKey("num")) {
            dic.Add("num", split[1].ToString());
        }

        if (!dic.ContainsKey("type")) {
            dic.Add("type", split2[0]);
        }

        if (!dic.ContainsKey("star") && star.Equals(string.Empty) == false) {
            dic.Add("star", star.ToString());
        }

        return dic;
    }


    /// <summary>
    /// 本地时间戳（秒）
    /// </summary>
    public long getLocalTimeStamp() {
        // Seconds since the Unix epoch in UTC; ticks are 100 ns, so dividing by 10,000,000 turns
        // ticks into seconds.
        DateTime time = new DateTime(1970, 1, 1);      //开始时间
        return (DateTime.UtcNow.Ticks - time.Ticks) / 10000000;
    }

    public DateTime GetTime(string timeStamp) {
        // Appending seven zeros multiplies the seconds by 10,000,000, turning them into ticks,
        // e.g. "60" becomes a 60 s span. The base is the epoch in local time, so the result is
        // local, and input that does not parse returns the epoch itself.
        DateTime linuxTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long lTime;
        TimeSpan toNow;
        toNow = new TimeSpan();
        if (Int64.TryParse(timeStamp + "0000000", out lTime)) {
            toNow = new TimeSpan(lTime);
            return linuxTime.Add(toNow);
        } else {
            return linuxTime.Add(toNow);
        }
    }

    public int ConvertDateTimeInt(System.DateTime time) {
        int intResult = 0;
        // The inverse of GetTime: local time minus the local epoch, truncated to whole seconds in
        // an int.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        intResult = (int)(time - startTime).TotalSeconds;
        return intResult;
    }

    /// <summary>
    /// 从父对象中找组件
    /// </summary>
    /// <returns>The in parents.</returns>
    /// <param name="go">Go.</param>
    public T FindInParents<T>(GameObject go) where T : Component {

        // Checks go first and then each ancestor, nearest first, and returns the first match, or
        // null when there is none.
        if (go == null) { return null; }

        T comp = go.GetComponent<T>();

        if (comp != null) {
            return comp;
        }

        Transform t = go.transform.parent;

        while (t != null && comp == null) {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }

        return comp;
    }
}


/// <summary>
/// Holds the arguments of one queued setImage call until coroutineCreate replays it.
/// </summary>
class setImageCell{
    public string pathUrl;
    public Image img ;
    public bool quality;

    public bool nativeSize=true;
    public string qualityStr = "0";

    public setImageCell( string _pathUrl, Image _img, bool _nativeSize=true, bool _quality=false, string _qualityStr = "0") {
        pathUrl = _pathUrl;
        img = _img;
        nativeSize = _nativeSize;
        quality = _quality;
        qualityStr = _qualityStr;
    }
}
