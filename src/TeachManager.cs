/*
 * Runs a step-by-step tutorial that lifts one button at a time onto an overlay and advances when
 * that button's step is finished. All progress is static. teachID picks a stage in teachIndexArr,
 * and each stage lists candidate sequences in teachArr. hasID marks the sequence matched in the
 * stage, and _currTeachID marks the step within it. A doMission overload shows a step when its
 * button type matches. finshMission restores the button and advances step, stage and finally tears
 * down the overlay. isNextMy and passMission test or complete a step without showing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;
public class TeachManager : MonoBehaviour {
    public static TeachManager single = null;
    /// <summary>
    /// Button type ids; a step matches when its teachArr value equals the typeID passed in.
    /// </summary>
    public static int BtnM_ToFight = 1;
    public static int BtnGoFight = 2;

    public static int BtnHeroLvUp = 3;

    public static int BtnM_Skill = 4;
    public static int BtnSkillLvUp = 5;
    public static int BtnGoFight2 = 6;
    public static int BtnAddGold = 7;
    public static int BtnWatchADS = 8;
    public static int BtnOpenPet = 9;
    public static int BtnCloseGold = 10;

    /// <summary>
    /// Equals the number of stages in teachIndexArr.
    /// </summary>
    public static int teachComplete = 9;

    public static int DOINGID_FirstFight = 1;
    public static int DOINGID_SecondFigh = 4;
    public static int DOINGID_Copy2Fight = 5;
    /// <summary>
    /// One entry per stage, in order, each holding indices into teachArr; stages 0, 3 and 8 all use
    /// sequence 0.
    /// </summary>
    public static int[][] teachIndexArr = 
    { 
        new int[] { 0 }, new int[] { 1 }, new int[] { 2 }, new int[] { 0 }, new int[] { 3 },
        new int[] { 4 }, new int[] { 5 }, new int[] { 6 }, new int[] { 0 }
    };
    /// <summary>
    /// Each row is an ordered chain of button types; for example row 2 needs BtnM_Skill, then
    /// BtnSkillLvUp. A type appended to a row becomes a new step, because finshMission compares
    /// against the row length.
    /// </summary>
    public static int[][] teachArr = 
    { 
        new int[] { BtnM_ToFight, BtnGoFight },new int[] { BtnHeroLvUp }, new int[] { BtnM_Skill, BtnSkillLvUp },new int[] { BtnGoFight2 },new int[] { BtnAddGold, BtnWatchADS },new int[] { BtnCloseGold},new int[] { BtnOpenPet }
    };
    private static int _currTeachID = 0;
    public static int CurrID { get { return _currTeachID; } }
    private static int currType = -1;//当前所做的引导动作
    /// <summary>
    /// Position in teachIndexArr[teachID] of the matched sequence, or -1; finshMission only
    /// advances when it is 0 or more.
    /// </summary>
    private static int hasID = -1;//可做的引导动作ID
    private static bool isDoing = false;//引导是否正在进行
 
    public static int teachID = 0;//引导ID
    [HideInInspector]
    public static GameObject TeachLayer;//Instantiate生成的引导界面游戏物体
    static GameObject finger;//包含动画效果的小手指
    static Image imgTouch;//TeachLayer中的图片
    public static Camera camera;//专门引导用的TeachCamera
    static GameObject currObj;//引导动作的按钮
    static int oldLayer;
    static Transform oldTransform;
    /// <summary>
    /// The newest TeachManager replaces and destroys an existing one; tutorial progress is in
    /// static fields and is kept.
    /// </summary>
    void Awake() {
        if (single) {
            Destroy(single.gameObject);
            single = null;
        }
        single = this;
    }
    // Use this for initialization
    void Start() {
    }
    /// <summary>
    /// 引导方法
    /// </summary>
    /// <param name="typeID">引导动作id</param>
    /// <param name="obj">引导的按钮</param>
    /// <param name="tipPosition">手指的位置</param>
    public static bool doMission(int typeID, GameObject obj, Vector3 tipPosition) {
        if (teachID >= teachIndexArr.Length) {
            return false;
        }
        // hasTeach returns the position in the current stage whose step _currTeachID equals
        // typeID, or -1.
        int id = hasTeach(teachIndexArr[teachID], typeID);
        if (id != -1) {
            hasID = id;
            initLayer();
            if (finger && camera) {
                finger.transform.position = tipPosition;//设置手指的位置
                finger.gameObject.SetActive(true);
            }
            currObj = obj;
            // Layer and parent are saved before the button is moved, so finshMission can undo
            // both.
            oldLayer = currObj.layer;
            oldTransform = currObj.transform.parent;
            currType = typeID;
            List<GameObject> goList = Func.getAllChild(obj);
            for (int i = 0; i < goList.Count; i++) {
                // Each object from Func.getAllChild goes to the "Teach" layer; finshMission sets
                // them all back to the button's single oldLayer.
                goList[i].gameObject.layer = LayerMask.NameToLayer("Teach");
            }
            obj.transform.SetParent(TeachLayer.transform.Find("Canvas_Teach/container"));
            isDoing = true;
            return true;
        }
        return false;
    }

    public static bool doMission(int typeID, GameObject obj, GameObject obj2) {
        if (teachID >= teachIndexArr.Length) {
            return false;
        }
        int id = hasTeach(teachIndexArr[teachID], typeID);
        if (id != -1) {
            hasID = id;
            initLayer();
            if (finger && camera) {
                
                // The finger is placed at the button by converting through screen space with the
                // tutorial camera; the overlay's Image is moved to obj2 the same way.
                Vector3 training = TeachManager.camera.WorldToScreenPoint(new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z));//世界坐标转换为屏幕坐标
                Vector3 position = TeachManager.camera.ScreenToWorldPoint(new Vector3(training.x, training.y, training.z));//屏幕坐标转换会世界坐标
                finger.transform.position = position;//设置手指的位置
                finger.gameObject.SetActive(true);
                //obj2为需要显示的部分
                Vector3 obj2Pos = TeachManager.camera.WorldToScreenPoint(new Vector3(obj2.transform.position.x, obj2.transform.position.y, obj2.transform.position.z));//世界坐标转换为屏幕坐标
                Vector3 obj2Position = TeachManager.camera.ScreenToWorldPoint(new Vector3(obj2Pos.x, obj2Pos.y, obj2Pos.z));//屏幕坐标转换会世界坐标
                TeachLayer.transform.Find("Canvas_Teach/Image").gameObject.transform.position = obj2Position;
            }
            currObj = obj;
            oldLayer = currObj.layer;
            oldTransform = currObj.transform.parent;
            currType = typeID;
            List<GameObject> goList = Func.getAllChild(obj);
            for (int i = 0; i < goList.Count; i++) {
                goList[i].gameObject.layer = LayerMask.NameToLayer("Teach");
            }
            obj.transform.SetParent(TeachLayer.transform.Find("Canvas_Teach/container"));
            // This overload also moves the tutorial camera 100 units left in local x on each
            // match.
            Vector3 camPos = camera.transform.localPosition;
            camPos.x += -100f;
            camera.transform.localPosition = camPos;
            isDoing = true;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 引导方法，手指位置为按钮位置加偏移
    /// </summary>
    /// <param name="typeID"></param>
    /// <param name="obj"></param>
    /// <param name="tipPosition"></param>
    public static bool doMission(int typeID, GameObject obj, Vector2 tipPosition = default(Vector2), float px = -1) {
        if (teachID >= teachIndexArr.Length) {
            return false;
        }
        int id = hasTeach(teachIndexArr[teachID], typeID);
        if (id != -1) {
            hasID = id;
            initLayer();
            if (finger && camera) {
                Vector3 training = TeachManager.camera.WorldToScreenPoint(new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z));
                Vector3 position = TeachManager.camera.ScreenToWorldPoint(new Vector3(training.x + tipPosition.x, training.y + tipPosition.y, training.z));
                finger.transform.position = position;
                finger.gameObject.SetActive(true);
            }
            currObj = obj;
            oldLayer = currObj.layer;
            oldTransform = currObj.transform.parent;
            currType = typeID;
            List<GameObject> goList = Func.getAllChild(obj);
            for (int i = 0; i < goList.Count; i++) {
                goList[i].gameObject.layer = LayerMask.NameToLayer("Teach");
            }
            obj.transform.SetParent(TeachLayer.transform.Find("Canvas_Teach/container"));
            isDoing = true;
            return true;
        }
        return false;
    }
    /// <summary>
    /// 初始化UI
    /// </summary>
    private static void initLayer() {
        // The overlay is built once and reused until the last stage ends; the camera is found by
        // the TeachMainCamera tag.
        if (TeachLayer == null) {
            GameObject pf = Resources.Load<GameObject>("prefab/TeachCanvas");
            TeachLayer = GameObject.Instantiate(pf);

            finger = TeachLayer.transform.Find("Canvas_Teach/fingerTip").gameObject;
            imgTouch = TeachLayer.transform.Find("Canvas_Teach/Image").gameObject.GetComponent<Image>();
            if (finger) {
                finger.gameObject.SetActive(false);
            }
            camera = GameObject.FindWithTag("TeachMainCamera").gameObject.GetComponent<Camera>();
        }
    }
    /// <summary>
    /// 找到需要通过的引导
    /// </summary>
    /// <param name="typeID"></param>
    /// <returns></returns>
    public static bool passMission(int typeID) {
        // Finishes a step without showing it, and reports to the server through finshMission's
        // isToJava. The step must first pass isNextMy and then match a current step.
        if (!isNextMy(typeID)) {
            return false;
        }
        if (teachID >= teachIndexArr.Length) {
            return false;
        }
        int id = hasTeach(teachIndexArr[teachID], typeID);
        if (id != -1) {
            hasID = id;
            currType = typeID;
            finshMission(typeID, true);
            return true;
        }
        return false;
    }

    public static bool finshMission(int typeID, bool isToJava = false, Action cb = null) {
        if (teachID >= teachIndexArr.Length) {
            return false;
        }
        if (currType == typeID) {
            if (currObj && currObj.gameObject ) {
                // Buttons carrying ITEM_BAR are destroyed rather than restored.
                if(currObj.GetComponent<ITEM_BAR>()) {
                    Destroy(currObj);
                } else {
                    List<GameObject> goList = Func.getAllChild(currObj);
                    for (int i = 0; i < goList.Count; i++) {
                        goList[i].gameObject.layer = oldLayer;
                    }
                    currObj.transform.SetParent(oldTransform);
                }            
            }
            currObj = null;
            if (hasID >= 0) {
                
                if (finger) {
                    finger.gameObject.SetActive(false);

                }
                
                // Stage 0 uses sequence 0 = {1, 2}. Finishing type 1 at step 0 finds length 2 > 1
                // and moves to step 1. Finishing type 2 at step 1 finds 2 > 2 false, so hasID and
                // the step reset and teachID moves to stage 1.
                if (teachArr[teachIndexArr[teachID][hasID]].Length > _currTeachID + 1) {//添加步骤时只需要在引导串联后加上引导步骤

                    _currTeachID++;

                } else {//引导层初始化 
                    hasID = -1;
                    _currTeachID = 0;
                    // cb runs inside the server reply, not at once.
                    if (isToJava) {
                        JsonData dd = new JsonData();
                        SocketController.api("Mission.nextMission", dd, (JsonData p) => {
                            if (cb != null) { cb(); }
                                nextMissionCB(p);
                        }, true);
                    }
                    teachID++;
                    // After the last stage the overlay is destroyed, and every doMission returns
                    // false from then on.
                    if (teachID >= teachIndexArr.Length) {
                        finger = null;
                        camera = null;
                        if (TeachLayer) {
                            Destroy(TeachLayer.gameObject);
                        }
                        TeachLayer = null;
                    }
                }
                isDoing = false;
                return true;
            }
        }
        return false;
    }
    private static void nextMissionCB(JsonData obj) {

    }
    /// <summary>
    /// 判断该引导动作是否为接下来的引导
    /// </summary>
    /// <param name="typeID"></param>
    /// <returns></returns>
    public static bool isNextMy(int typeID) {
        if (teachID >= teachIndexArr.Length) {
            return false;
        }
        int id = -1;
        if (hasID >= 0) {
           
            // While a step is showing, the next step is checked. With a matched sequence only that
            // one is searched; otherwise every sequence in the stage.
            id = isHasTeachNext(new int[] { teachIndexArr[teachID][hasID] }, typeID, isDoing ? _currTeachID + 1 : _currTeachID);
        } else {
            id = isHasTeachNext(teachIndexArr[teachID], typeID, isDoing ? _currTeachID + 1 : _currTeachID);
        }
        // -2 means every sequence in the stage is shorter than the step asked for, so the next
        // stage's first step is checked. Stage 1 is {BtnHeroLvUp}: while it shows, step 1 is past
        // its end, and stage 2's BtnM_Skill is accepted.
        if (id == -2) {
            if (teachID + 1 < teachIndexArr.Length) {
                id = isHasTeachNext(teachIndexArr[teachID + 1], typeID, 0);
            }
        }
        if (id != -1) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 处理引导数据
    /// </summary>
    /// <param name="arr"></param>
    /// <param name="nameType"></param>
    /// <returns></returns>
    private static int hasTeach(int[] arr, int nameType) {
        // The first match wins, so when sequences in one stage share a step, the one listed first
        // is taken; sequences shorter than the step are skipped.
        for (int i = 0; i < arr.Length; i++) {
            if (teachArr[arr[i]].Length > _currTeachID) {
                if (teachArr[arr[i]][_currTeachID] == nameType) {
                    return i;
                }
            }
        }
        return -1;
    }

    private static int isHasTeachNext(int[] arr, int nameType, int _cid) {
        //统计已没有该步骤的引导数
        int index = 0;
        for (int i = 0; i < arr.Length; i++) {
            if (teachArr[arr[i]].Length > _cid) {
                if (teachArr[arr[i]][_cid] == nameType) {
                    return i;
                }
            } else {
                index++;
            }
        }
        // -2 when every sequence ran out, -1 when some still have the step but none matches.
        if (index == arr.Length) {
            return -2;
        }
        return -1;
    }
}
