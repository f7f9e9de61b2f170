/*
 * Persistent handler for the Escape key. The shared static status chooses what Escape does. Values
 * 0 and 1 ask AndroidSDK.ShowExitView and fall back to the quit panel when it returns false. Value
 * 2 pauses the first FightUI found, and 3 runs the exit of the first PauseUI found. ShowExitFlag
 * stops a second quit panel from opening.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    public GameObject quitPanel;

    public static bool ShowExitFlag = false;
    /// <summary>
    /// Static, so any code can switch the Escape behaviour. Values other than 0 to 3 make ClickExit
    /// do nothing.
    /// </summary>
    public static int status = 0; //Esc的时候依次触发对应操作

    void Start()
    {
        DontDestroyOnLoad(this);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickExit();
        }
    }

    public void ClickExit()
    {
        if (status == 0)
        {
            if (!AndroidSDK.ShowExitView())
                ShowExit();
        }
        else if (status == 1)
        {
            if (!AndroidSDK.ShowExitView())
                ShowExit();
        }

        //战斗界面的退出
        else if (status == 2)
        {
            // Searches every object tagged FightUI and acts only on the first one that has the
            // component.
            GameObject[] t_game_object = GameObject.FindGameObjectsWithTag("FightUI");
            for (int i = 0; i < t_game_object.Length; i++)
            {
                FightUI t_ui_change = t_game_object[i].GetComponent<FightUI>();
                if (t_ui_change != null)
                {
                    t_ui_change.ClickPause();
                    break;;
                }
            }
        }
        //暂停处点击退出
        else if (status == 3)
        {
            // Uses the same tag as above but looks for a PauseUI component.
            GameObject[] t_game_object = GameObject.FindGameObjectsWithTag("FightUI");
            for (int i = 0; i < t_game_object.Length; i++)
            {
                PauseUI t_ui_change = t_game_object[i].GetComponent<PauseUI>();
                if (t_ui_change != null)
                {
                    t_ui_change.ClickExit();
                    break;;
                }
            }
        }
    }

    public static void ShowExit()
    {
        // While the flag is set, further calls open nothing. Status is reset to 0 so the next
        // Escape takes the exit-view branch.
        if (!ShowExitFlag)
        {
            GameObject go = (GameObject)Resources.Load("FuncModule/quitPanel");
            GameObject.Instantiate(go);
            status = 0;
            ShowExitFlag = true;
        }
    }
}
