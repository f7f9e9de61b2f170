using UnityEngine;
using LitJson;

/// <summary>
/// 邮件系统
/// </summary>
public class User_mail{
    /// <summary>
    /// A null payload leaves every field at its default; a present payload must carry all these
    /// keys, since each cast reads its key directly.
    /// </summary>
    public User_mail (JsonData jsondata) {
        if (jsondata != null) {
            this.id = (int)jsondata ["id"];
            this.mid = (int)jsondata ["mid"];
            // Sender, receiver and prize fields are read as strings, so the payload must send them
            // as strings and not numbers.
            this.sid = (string)jsondata ["sid"];
            this.sname = (string)jsondata ["sname"];
            this.savatar = (string)jsondata ["savatar"];
            this.scareer = (string)jsondata ["scareer"];
			this.uid = (string)jsondata ["uid"];
            this.title = (string)jsondata ["title"];
            this.content = (string)jsondata ["content"];
            this.prizes = (string)jsondata ["prizes"];
            // Time and level fields are read as ints and must arrive as integer JSON values.
            this.time = (int)jsondata ["time"];
            this.startlv = (int)jsondata ["startlv"];
            this.endlv = (int)jsondata ["endlv"];
            this.regtime_s = (int)jsondata ["regtime_s"];
            this.regtime_e = (int)jsondata ["regtime_e"];
            this.starttime = (int)jsondata ["starttime"];
            this.endtime = (int)jsondata ["endtime"];
            this.prizetime = (int)jsondata ["prizetime"];
            this.status = (int)jsondata ["status"];
        }
    }
    /// <summary>
    /// 自增Id
    /// </summary>
    /// <value>The identifier.</value>
    public int id { get; set;}

    /// <summary>
    /// 系统邮件表的id
    /// </summary>
    /// <value>The mid.</value>
    public int mid { get; set;}

    /// <summary>
    /// 发送者标识
    /// </summary>
    /// <value>The sid.</value>
    public string sid { get; set;}

    /// <summary>
    /// 发送者姓名
    /// </summary>
    /// <value>The sname.</value>
    public string sname { get; set;}

    /// <summary>
    /// 发送者头像
    /// </summary>
    /// <value>The savatar.</value>
    public string savatar { get; set;}

    /// <summary>
    /// 发送者职业
    /// </summary>
    /// <value>The scareer.</value>
    public string scareer { get; set;}

    /// <summary>
    /// 收取者Id
    /// </summary>
    /// <value>The uid.</value>
    public string uid { get; set;}

    /// <summary>
    /// 邮件标题
    /// </summary>
    /// <value>The title.</value>
    public string title { get; set;}

    /// <summary>
    /// 邮件内容
    /// </summary>
    /// <value>The content.</value>
    public string content { get; set;}

    /// <summary>
    /// 邮件奖品
    /// </summary>
    /// <value>The prizes.</value>
    public string prizes { get; set;}

    /// <summary>
    /// 发件时间
    /// </summary>
    /// <value>The time.</value>
    public int time { get; set;}

    /// <summary>
    /// 起始等级
    /// </summary>
    /// <value>The startlv.</value>
    public int startlv { get; set;}

    /// <summary>
    /// 截止等级
    /// </summary>
    /// <value>The endlv.</value>
    public int endlv { get; set;}

    /// <summary>
    /// 截止注册时间起始日期
    /// </summary>
    /// <value>The regtime_s.</value>
    public int regtime_s { get; set;}

    /// <summary>
    /// 截止注册时间结束日期
    /// </summary>
    /// <value>The regtime_e.</value>
    public int regtime_e { get; set;}

    /// <summary>
    /// 领取起始日期
    /// </summary>
    /// <value>The starttime.</value>
    public int starttime { get; set;}

    /// <summary>
    /// 领取截止日期
    /// </summary>
    /// <value>The endtime.</value>
    public int endtime { get; set;}

    /// <summary>
    /// 过期时间
    /// </summary>
    /// <value>The prizetime.</value>
    public int prizetime { get; set;}

    /// <summary>
    /// 邮件状态0为已读取1未读取
    /// </summary>
    /// <value>The status.</value>
    public int status { get; set;}

}
