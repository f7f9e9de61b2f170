/*
 * Holds a tip panel's background and text, and sets the text shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTips : MonoBehaviour
{
    public Image tipsBg;
    public Text itemText;

    public void SetItemText(string str)
    {
        itemText.text = str;
    }
}
