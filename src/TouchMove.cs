/*
 * Detects a horizontal single-finger swipe and calls one of two callbacks set through setCallBack.
 * Update follows one touch: Began resets the stored motion, each Moved frame overwrites it with
 * that frame's horizontal delta, and Ended decides the direction. The static isCanTouch lets other
 * code block swipes everywhere, and Awake resets it to true for each new instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class TouchMove : MonoBehaviour
{
    private float duration = 10;
    private enum Dir
    {
        no = 0, up = 1, down = 2, left = 3, right = 4
    }

    public static bool isCanTouch = true;

    private Dir _touchDir = Dir.no;

    private float curTime;

    private bool isTouch;

    /// <summary>
    /// Holds only the x delta of the last Moved frame, not the total distance, so a slow finish can
    /// leave a small value.
    /// </summary>
    private Vector2 vectMove;

    [SerializeField]
    Text txt;

    private Action toLeft;
    private Action toRight;

    private void Awake()
    {
        isCanTouch = true;
    }

    public void setCallBack( Action _toLeft, Action _toRight )
    {
        toLeft = _toLeft;
        toRight = _toRight;
    }



    private void Update()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isTouch = true;
                vectMove = new Vector2(0, 0);
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                vectMove = new Vector2(Input.GetTouch(0).deltaPosition.x, 0);
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // isTouch allows one decision per Began, and an Ended without a Began seen by this
                // component is ignored.
                if (!isTouch) return;
                isTouch = false;

                if (!isCanTouch) return;

                if (txt != null)
                {
                    txt.text = (vectMove.x + " ___ ");
                }
                // A last-frame delta above 1 calls toLeft and one below -1 calls toRight, so a
                // finger moving right triggers toLeft. For example, x = 5 calls toLeft and x = 0.5
                // calls neither.
                if (vectMove.x > 1)
                {
                    if (toLeft != null)
                    {
                        toLeft();
                    }
                }
                else if (vectMove.x < -1)
                {
                    if (toRight != null)
                    {
                        toRight();
                    }
                }
                vectMove = new Vector2(0, 0);
            }
        }
    }

    private void OnDestroy()
    {
        toRight = null;
        toLeft = null;
    }

}
