/*
 * Loads a keyed string table from XML in the Text of a prefab from the "language" bundle. Init
 * instantiates that prefab, and its Awake fills the static dictionary, so Get finds nothing before
 * then.
 */
using System.Xml;

using UnityEngine;

using UnityEngine.UI;

public class Language : MonoBehaviour {

	static System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
	static public void Init() {
		GameObject go = LoadManager.GetBundleAsset<GameObject>("language", "language");
		Instantiate(go);
	}

	void Awake() {
		DontDestroyOnLoad(gameObject);

		string childText = transform.GetComponent<Text>().text;
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(new System.IO.StringReader(childText));
		XmlNodeList childNodes = doc.SelectSingleNode("root").ChildNodes;

		foreach (XmlElement childElement in childNodes) {
			// A repeated key keeps the last element's text.
			dic[childElement.GetAttribute("key")] = childElement.InnerText;
		}
	}
	/// <summary>
	/// Each '#' in the stored text is replaced by the next argument in order: "a#b#c" with
	/// ("1","2") gives "a1b2c", and extra arguments are ignored.
	/// </summary>
	static public string Get(string key,params string[] replaceStrings) {
		string res;
		if (key == null || !dic.TryGetValue(key, out res) || res == null)
			return string.Empty;
		if(replaceStrings != null && replaceStrings.Length > 0) {
			string[] text = res.Split('#');
			if (text.Length <= 1)
				return res;
			string rtn = string.Empty;
			for (int i = 0, len = text.Length; i < len; i++) {
				rtn += text[i] + (i < replaceStrings.Length ? replaceStrings[i] : string.Empty);
			}
			return rtn;
		}
		return res;
	}
}
