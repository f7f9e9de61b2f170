/*
 * Shows a tutorial dialog that types its lines one character every 0.1 s and can colour chosen
 * characters with rich-text tags. Awake picks a one-line loss message or a three-line intro, based
 * on the static isLoseDialog. Start waits for the length of the show animation's first clip, then
 * reveals the finger and begins typing. A tap while typing finishes the line at once. A tap after
 * that advances to the next line, and after the last line it destroys the dialog and calls
 * finishAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Text;

/// <summary>
/// Marks which character positions of a line are wrapped in a colour tag.
/// </summary>
class CharacterColor
{
    int[] indexs;
    string color;
    public CharacterColor(int[] idxs, string cl)
    {
        this.indexs = idxs;
        this.color = cl;
    }

    public bool IsColor(int index)
    {
        // A null index list colours nothing; otherwise the list is scanned linearly.
        if (indexs == null)
            return false;
        foreach (int uIndex in indexs)
        {
            if (uIndex == index)
            {
                return true;
            }
        }
        return false;
    }

    public string charColor
    {
        get
        {
            return color;
        }
    }
}

public class TeachDialog : MonoBehaviour, IPointerDownHandler
{
    public static bool isLoseDialog = false;

    public Text dialog;
    public GameObject finger;
    public GameObject towerTips;
    public Animator showAnimator;

    /// <summary>
    /// colorLineIndex lists the dialog indices that get colouring, paired by position with
    /// colorCharIndex, and colorline is the next pair to use.
    /// </summary>
    private int[] colorLineIndex;
    private CharacterColor[] colorCharIndex;
    private int colorline;

    public Action finishAction;

    string[] dialogs;

    int dialogIndex;

    bool canClick;

    void Awake()
    {
        
        dialogIndex = 0;
        canClick = false;

        if (isLoseDialog)
        {
            dialogs = new string[] { "真可惜,圣塔被毁,我们失败啦T.T.没关系,去提升一下实力再战吧!" };
        }
        else
        {
            dialogs = new string[] { "远古魔龙被圣塔封印,魔族小兵企图解开封印,唤醒龙王~!",
                "伟大的勇士,我们一起守卫圣塔,抵御魔族入侵吧~!", 
                "PS:请在怪物头顶的卷轴完成读取前将其推开或消灭." 
            };

            // Only the second intro line, index 1, is coloured, at character positions 10 to 13.
            colorLineIndex = new int[] { 1 };
            colorCharIndex = new CharacterColor[] { new CharacterColor(new int[] { 10, 11, 12, 13 }, "yellow") };
        }
    }

    // Use this for initialization
    void Start()
    {
        colorline = 0;
        GameUtils.DelayRun(this, showAnimator.runtimeAnimatorController.animationClips[0].length, () =>
        {
            finger.SetActive(true);
            if (!isLoseDialog)
            {
                towerTips.SetActive(true);
            }

            funcShow = ShowText(dialogs[dialogIndex]);
            canClick = true;
        });
    }

    Func<bool> funcShow;

    Func<bool> ShowText(string text)
    {
        Debug.Log(text.Length);
        StringBuilder sb = new StringBuilder(string.Empty);
        bool isChangeC = false;
        CharacterColor colorData = null;
        if (colorLineIndex != null && colorline < colorLineIndex.Length && colorLineIndex[colorline] == dialogIndex)
        {
            colorData = colorCharIndex[colorline];
            colorline++;
        }

        int len = 0;
        Func<bool> _func = null;
        // Each call appends one character, with a colour tag if it is marked, rewrites the whole
        // text and returns false. Once past the end, it returns true.
        _func = () =>
        {
            if (len >= text.Length)
            {
                // The equality check stops an old typer from clearing funcShow after it already
                // holds a newer line's typer.
                if (funcShow == _func)
                    funcShow = null;
                return true;
            }
            if (colorData != null)
            {
                if (colorData.IsColor(len))
                    sb.AppendFormat("<color={0}>{1}</color>", colorData.charColor, text[len]);
                else
                    sb.Append(text[len]);
            }
            else
                sb.Append(text[len]);
            dialog.text = sb.ToString();
            len++;
            return false;
        };

        // The same delegate is handed to the timed loop and returned, so a tap can drive it
        // directly as well.
        GameUtils.DelayLoop(this, 0.1f, _func);
        return _func;
    }



    public void OnPointerDown(PointerEventData eventData)
    {
        if (!canClick)
        {
            return;
        }
        

        if (funcShow != null)
        {
            // Calling the typer repeatedly types the rest of the line at once. For a 20-character
            // line with 5 shown, 15 calls append characters and the 16th sets funcShow to null.
            while(funcShow != null)
            {
                funcShow();
            }
        }
        else
        {
            dialogIndex += 1;
            if (dialogIndex >= dialogs.Length)
            {
                // Destroy takes effect at the end of the frame, so finishAction still runs on this
                // instance.
                Destroy(gameObject);
                if (finishAction != null)
                {
                    finishAction();
                }
            }
            else if (dialogIndex < dialogs.Length)
            {
                funcShow = ShowText(dialogs[dialogIndex]);
            }
        }
        
        
    }
}
