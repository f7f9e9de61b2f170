/*
 * Contract for a platform SDK: init, channel id, verification and order generation with JSON
 * callbacks, and account login, registration, email and profile calls. It also covers login
 * listeners, visibility and cleanup. Several calls both return JsonData and take a callback.
 */
using System;
using LitJson;

namespace sdk
{
	public interface ISDK
	{
		void Init();

		string getChannelID();

		void Verify (Action<JsonData> _callBack);

		void GenOrder (string fpid,Action<JsonData> _callBack);

		JsonData Login (string userName, string pass , Action<JsonData> _callBack);

		void ResetPass ();

		JsonData Register (string userName, string pass , string email , Action<JsonData> _callBack);

		JsonData AddEmail (string userName, string pass , string email , Action<JsonData> _callBack);

		JsonData Register1 ();

		void onLogin (JsonData data);

		void addOnLogin (Action<JsonData> callback);

		void setShow(bool bl);

		void cleanObj();

		JsonData editProfile (string newPass,string email);
	}
}
