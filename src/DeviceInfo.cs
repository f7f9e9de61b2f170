using UnityEngine;

/// <summary>
/// Device details sent with the game login ("Main.test").
/// </summary>
public class DeviceInfo
{
	public string deviceid = SystemInfo.deviceUniqueIdentifier;
	public string SystemHardward = SystemInfo.deviceModel;
	public string SystemSoftware = SystemInfo.operatingSystem;
	public string resolution = Screen.width + "*" + Screen.height;
	public string network = Application.internetReachability.ToString();
	// 运营商：引擎没有这项信息
	public string TelcomOper = string.Empty;
}
