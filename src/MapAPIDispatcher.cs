/*
 * Turns map messages from the server into client events. Ret* methods handle replies to this
 * client's own requests, and Recv* methods handle pushed updates about other users. Each Recv*
 * method parses its JSON into the single static tempUserData and raises EvCreateUser or
 * EvUpdateOtherUser with that same object, so every handler gets one shared instance that the next
 * message overwrites. A handler that needs to keep the data must copy it, for example with
 * UserVo.SetUserVo. Entering a node first syncs the server time and then asks for all user states,
 * and each user state that arrives raises a create event.
 */
using System;
using LitJson;
using Server;
using Server.Tools;
using DebugTools;
using UnityEngine;

public class MapAPIDispatcher
{
    public delegate void CreateOtherUser(UserVo userData);
    public delegate void DeleteOtherUser(Int32 uid);
    public delegate void UpdateOtherUser(UserVo userData);
	public static event CreateOtherUser EvCreateUser;
	public static event DeleteOtherUser EvDeleteUser;
    public static event UpdateOtherUser EvUpdateOtherUser;

    static UserVo tempUserData = new UserVo();

    /// <summary>
    /// LitJson's string indexer throws when the key is missing or the value is not an object, and
    /// any such exception becomes null here. Callers test for null instead of checking keys.
    /// </summary>
    static JsonData GetValue(JsonData json, string prop_name) {
        JsonData ret;
        try {
            ret = json[prop_name];
        }
        catch(Exception) {
            return null;
        }
        return ret;
    }

    /// <summary>
    /// LitJson keeps numbers as int, long or double, and an explicit cast to the wrong kind throws,
    /// so the kind is tested first. For example, 3 stored as an int gives 3f, and 2.5 stored as a
    /// double gives 2.5f.
    /// </summary>
    static float ToFloat(JsonData d) {
        if(d.IsInt) return (int)d;
        if(d.IsLong) return (long)d;
        return (float)(double)d;
    }

    /// <summary>
    /// Each key that is present overwrites its field, and each absent key leaves the previous value
    /// in place. With the shared tempUserData, a message without "p" therefore carries the last
    /// message's position. The "p", "v" and "r" arrays need at least three elements. The method
    /// always returns true.
    /// </summary>
    static bool MakeUserData(JsonData jdata, UserVo userData) {
        JsonData d;
        float[] lpos = new float[3];
        
        // "p" goes to position, "v" to velocity, "r" to rotation, "s" to state and "uid" to uid.
        d = GetValue(jdata, "p");
        if(d != null) {
            // Coordinates may arrive as JSON doubles or integers.
            lpos[0] = ToFloat(d[0]);
            lpos[1] = ToFloat(d[1]);
            lpos[2] = ToFloat(d[2]);
            userData.SetPosition(new Vector3(lpos[0], lpos[1], lpos[2]));
        }
        
        d = GetValue(jdata, "v");
        if(d != null) {
            lpos[0] = ToFloat(d[0]);
            lpos[1] = ToFloat(d[1]);
            lpos[2] = ToFloat(d[2]);
            userData.SetVelocity(new Vector3(lpos[0], lpos[1], lpos[2]));
        }

        d = GetValue(jdata, "r");
        if(d != null) {
            lpos[0] = ToFloat(d[0]);
            lpos[1] = ToFloat(d[1]);
            lpos[2] = ToFloat(d[2]);
            userData.SetRotation(new Vector3(lpos[0], lpos[1], lpos[2]));
        }

        d = GetValue(jdata, "s");
        if(d != null) {
            userData.SetState((int)d);
        }

        d = GetValue(jdata, "uid");
        if(d != null) {
            userData.SetUID((int)d);
        }

        return true;
    }

    /// <summary>
    /// The time sync runs before the request for all user states. A reply without "serverTime"
    /// skips the sync and still sends the request.
    /// </summary>
    public static void RetEnterNode(JsonData jsondata) {
        RetSyncServerTime(jsondata);
        Debuger.Log("** Enter node ret");
        MapAPI.GetAllUserState();                
    }

	public static void RecvEnterNode(JsonData jsondata) {
        MakeUserData(jsondata, tempUserData);
        if(EvCreateUser != null) {
            EvCreateUser(tempUserData);            
        }
    }

    public static void RetBroadcastPDU(JsonData jsondata) {
    }

    public static void RecvBroadcastPDU (JsonData jsondata) {
        MakeUserData(jsondata, tempUserData);
        if(EvUpdateOtherUser != null) {
            EvUpdateOtherUser(tempUserData);
        }
    }

    public static void RetGetAllUserState(JsonData jsondata) {
        Debuger.Log("** Get All User State Ret");
    }

    public static void RecvGetAllUserState(JsonData jsondata) {
        MakeUserData(jsondata, tempUserData);
        if(EvCreateUser != null) {
            EvCreateUser(tempUserData);
        }
    }

	/// <summary>
	/// The delete event is raised only for an integer "uid". A missing uid, or one of any other
	/// kind, is ignored.
	/// </summary>
	public static void RecvUserLeave(JsonData jsondata) {
        JsonData guid = GetValue(jsondata, "uid");
        if(guid != null && guid.IsInt) {
            if (EvDeleteUser != null) {
                EvDeleteUser((int)guid);
            }
        }
    }   
    
    /// <summary>
    /// The method does nothing when "serverTime" is absent.
    /// </summary>
    public static void RetSyncServerTime (JsonData jsondata) {
        if(!jsondata.Keys.Contains("serverTime")) {
            return;
        }
        /*引擎时间与评台延迟 = 引擎返回时间 - 本地时间的差*/
        TimerUtil.timeDelay = (TimerUtil.millisecond - TimerUtil.gameTime) / 2;//毫秒
        // The cast to int throws if serverTime arrives as a long or a double.
        TimerUtil.serverTime = (int)GetValue(jsondata, "serverTime");
        OutputString.Print("time delay[" + TimerUtil.timeDelay + "]\n");
    }
}

/// <summary>
/// Holds one user's map state. Vector3 is a struct, so every assignment in this class copies the
/// values.
/// </summary>
public class UserVo {
    public Vector3 position;
    public Vector3 rotation;
    public Vector3 targetPos;
    public Vector3 velocity;
    public int state;
    public Int32 uid;

    public UserVo () {
        position = Vector3.zero;
        rotation = Vector3.zero;
        targetPos = Vector3.zero;
        velocity = Vector3.zero;
    	uid = 0;
        state = 0;
    }
    
    /// <summary>
    /// Copies all six fields, which detaches the data from the shared instance the dispatcher
    /// reuses.
    /// </summary>
    public void SetUserVo(UserVo userData) {
        position = userData.position;
        rotation = userData.rotation;
        targetPos = userData.targetPos;
        velocity = userData.velocity;
        state = userData.state;
        uid = userData.uid;
    }

    /// <summary>
    /// p是否超过超过行走的范围
    /// </summary>
    public bool LimitCompare(UserVo targetUserVo) {
        // The differences are measured from this position to the target and made absolute. The
        // result is true when x or z differs by more than 0.7, or y by more than 0.15. For
        // example, dx = 0.5 and dy = 0.2 give true.
        float _x = targetUserVo.position.x - position.x; float _z = targetUserVo.position.z - position.z;
        float _y = targetUserVo.position.y - position.y;
        //取绝对值
        if (_x < 0) _x =  - _x;
        if (_y < 0) _y =  - _y;
        if (_z < 0) _z =  - _z;
        if (_y < 0f) _y =  - _y;
        if (_x > 0.7 || _y > 0.15 || _z > 0.7 || _y > 3f) {
            return true;
        }
        
        return false;
    }
    /// <summary>
    /// Unity's Vector3 inequality is approximate, so a change smaller than about 1e-5 leaves the
    /// old position. SetVelocity and SetUID assign without this check.
    /// </summary>
    public void SetPosition(Vector3 p){
        if(position != p){
            position = p;
        }
    }
    public void SetRotation(Vector3 r){
        if(rotation != r){
            rotation = r;
        }
    }
    public void SetTargetPos(Vector3 t){
        if(targetPos != t){
            targetPos = t;
        }
    }
    public void SetVelocity(Vector3 v){
        velocity = v;
    }
    public void SetState(int s){
        if(state != s){
            state = s;
        }
    }
    public void SetUID(int u) {
        uid = u;
    }
}
