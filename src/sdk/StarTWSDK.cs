/*
 * Channel variant of StarBaseSDK reporting channel id "2". base.Init then rebuilds host from ip
 * and starts the SDK login.
 */
using UnityEngine;
using LitJson;
using UI;
namespace sdk
{
    class StarTWSDK : StarBaseSDK
    {
        public override void Init()
        {
            host = "http://203.0.113.10/auth/amfphp/Services/Server.php";
            base.Init();
        }

        public override string getChannelID()
        {
			 
            return "2";
        }
    }
}
