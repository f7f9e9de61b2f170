/*
 * Holds the default push notification texts; Cover.onVersion replaces both with localized strings
 * once the server version reply arrives.
 */
using DebugTools;
using FluorineFx;
using LitJson;
using Server.API;
using Server.Net;
using Server.Tools;
using UI.Common2;
using UnityEngine;
using UnityEngine.UI;

public class PushMessage : MonoBehaviour
{
    static public  string[] messageInfoThreeDay =
	{
		"守护者，炎龙王的封印需要你来守护！","一大波的炎龙王手下来袭！！世界需要你！"
		,"亲，快上游戏看看吧，幻儿在等你！"
		,"蕾朵小精灵好想念你，赶紧上游戏一起玩耍吧！"
		,"工作学习太忙碌，适度放松有益健康~点我~"
		,"累了困了找点刺激，让你精神一整天！点我~~"
		,"动漫美女与你相约，点我开启疯狂人生~"
		,"你收到一条信息，来自附近的人~"
		,"罗普托帝国次王子想要与你面基。那是谁？？马上点我查看!"
	};

    static public string messageInfoAction= "守护者，你的体力已恢复满！";
}
