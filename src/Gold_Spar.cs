/*
 * Switches between a gold child and a spar child, or hides both, using the inspector Type at Awake
 * or a later setType call.
 */
using UnityEngine;
using UnityEngine.UI;
public class Gold_Spar : MonoBehaviour
{

    public int Type;
    [SerializeField]
    private GameObject gold;
    [SerializeField]
    private GameObject spar;

    public static int TYPE_GOLD = 1;
    public static int TYPE_SPAR = 2;
    public static int TYPE_HIDE = -1;

    void Awake()
    {
        setType(Type);
    }

    /// <summary>
    /// Values other than the three TYPE constants change nothing and leave whichever child was
    /// already active.
    /// </summary>
    public void setType(int type)
    {
        if (type == TYPE_GOLD)
        {
            gold.gameObject.SetActive(true);
            spar.gameObject.SetActive(false);
        }
        else if (type == TYPE_SPAR)
        {
            gold.gameObject.SetActive(false);
            spar.gameObject.SetActive(true);
        }
        else if (type == TYPE_HIDE)
        {
            hide();
        }
    }

    public void hide()
    {
        gold.gameObject.SetActive(false);
        spar.gameObject.SetActive(false);
    }
}
