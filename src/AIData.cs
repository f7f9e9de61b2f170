/*
 * Shared static state for enemy AI: mode flags, a cap on enemy count, fixed lists of slot indices,
 * two sprint direction strings, and a lookup that finds the AI_Control component on the object
 * tagged FightUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIData : MonoBehaviour
{

	public static bool Fast=false;   //当前是否是进入极寒地带
    public static bool isH=false;
    public static float InSituX=0;
    public static int InSitu=0;                   //1 原地不动  2 移到OR动
    public static int FlyMax=0;                   //敌人出现的最大数量
    /// <summary>
    /// Each FlyArrayN holds N distinct indices from 0 to 17, and FlyArray18 holds all eighteen;
    /// FlyArray16 is FlyArray12 followed by 1, 5, 7 and 10.
    /// </summary>
    public static List<int> FlyArray6=new List<int>(){1,5,7,10,14,16};
    public static List<int> FlyArray8=new List<int>(){0,2,4,8,9,11,13,17};
    public static List<int> FlyArray10=new List<int>(){0,2,4,6,8,9,11,13,15,17};
    public static List<int> FlyArray12=new List<int>(){0,2,3,4,6,8,9,11,12,13,15,17};
    public static List<int> FlyArray16=new List<int>(){0,2,3,4,6,8,9,11,12,13,15,17,1,5,7,10};
    public static List<int> FlyArray18=new List<int>(){0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17};
    public const string SPRINT_LEFT = "left";
    public const string SPRINT_RIGHT = "right";

    public static List<Vector2> deletList = new List<Vector2>();
    public static int index=0;
    /// <summary>
    /// Returns null when no active object carries the FightUI tag, so callers must check the result
    /// before using it.
    /// </summary>
    public static AI_Control GetAI_Control()
    {
        if (GameObject.FindWithTag("FightUI"))
        {
			return GameObject.FindWithTag("FightUI").GetComponent<AI_Control>();
        }
        
        return null;
    }
}
