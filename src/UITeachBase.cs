/*
 * On each enable, finds the scene objects named textl and textr and fills their Text with
 * localized strings. RemoveMask destroys the mask if one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITeachBase : MonoBehaviour {

    public GameObject mask;
    Text tl;
    Text tr;

    void OnEnable(){
        tl = GameObject.Find("textl").GetComponent<Text>();
        tr = GameObject.Find("textr").GetComponent<Text>();
        tl.text = Language.Get("UITeachBase.1", null);
        tr.text = Language.Get("UITeachBase.2", null);
    }

    public void RemoveMask(){
        if(mask!=null)
            Destroy(mask);
    }
}
