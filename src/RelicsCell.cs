/*
 * One relic icon: setPro loads the relic picture and a quality frame, greys both when the relic is
 * not open, toggles a "new" marker and writes the relic's property text. Callers set BaseRelicse
 * and isOpen before calling setPro.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RelicsCell : MonoBehaviour
{
    public Image imagePic;
    public Image imageBg;
    public Text textInfo;
    public Image imageNew;

    /// <summary>
    /// 0 shows the relic greyed, 1 shows it in colour, and above 1 also shows the "new" marker.
    /// </summary>
    public int isOpen;

    private Base_relics baseRelics;

    public Base_relics BaseRelicse
    {
        get
        {
            return this.baseRelics;
        }
        set
        {
            this.baseRelics = value;
        }
    }

    public void setPro()
    {
        this.imagePic.sprite = Func.getResourcesImage("icon/relics/" + this.baseRelics.urlPic);
        // Copy 100 uses frame quality5; any other copy uses its own number, for example copy 3
        // loads "icon/relics/quality3".
        int num = (this.baseRelics.copy != 100) ? this.baseRelics.copy : 5;
        this.imageBg.sprite = Func.getResourcesImage("icon/relics/quality" + num);
        if (this.isOpen >= 1)
        {
            // Clearing the material puts back the default UI material, undoing a grey set on an
            // earlier call.
            this.imagePic.material = null;
            this.imageBg.material = null;
        }
        else
        {
            this.imagePic.material = (Material)Resources.Load("GreyMaterial");
            this.imageBg.material = (Material)Resources.Load("GreyMaterial");
        }
        if (this.isOpen > 1)
        {
            this.imageNew.gameObject.SetActive(true);
        }
        else
        {
            this.imageNew.gameObject.SetActive(false);
        }
        // Property text comes from DataPort for the relic's property with 0 as the second
        // argument.
        this.textInfo.text = DataPort.relics.getAddProperty(this.baseRelics.property, 0);
    }

    private void OnDestroy()
    {
        // Drops the shared grey material references when the cell is destroyed.
        this.imagePic.material = null;
        this.imageBg.material = null;
    }
}
