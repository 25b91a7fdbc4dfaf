/*
 * Turns config bytes into an ArrayList of GameInfo values by copying known attributes into fields.
 * It skips nodes without attributes and drops the entry whose c_name equals REMOVE_GAMENAME.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections;

/// <summary>
/// Parses the recommend-list XML into GameInfo entries, one per element under the ADStore root element.
/// </summary>
public class XQGameXMLParser
{
	public struct GameInfo
	{
		public int c_version;
		public string c_name;
		public string icon_url;
		public Texture2D icon_tex;
		public string url_android;
		public string appid_iphone;
		public string appid_ipad;
	}

	public XQGameXMLParser ()
	{
	
	}


	const string REMOVE_GAMENAME = "Parking3DLimo";

	public ArrayList parseConfigWithBytes (byte[] bytes)
	{
		// Empty input returns an empty list without parsing, and a root not named ADStore also
		// yields an empty list.
		if (bytes.Length == 0) {
			return new ArrayList ();
		}
		ArrayList gameArray = new ArrayList ();
		XmlDocument xml = new XmlDocument ();
		// With no resolver, Load does not fetch external DTDs or entities that the document refers
		// to.
		xml.XmlResolver = null;
		xml.Load (new System.IO.MemoryStream (bytes));
		XmlNode root = xml.DocumentElement;//根节点之下的第一级节点集合
		if (root != null && root.Name == "ADStore") {
			int nNum = root.ChildNodes.Count;//存储数量
			for (int j = 0; j < nNum; j++) {
				// Non-element children such as text or comment nodes have null Attributes and are
				// skipped.
				if (root.ChildNodes [j].Attributes == null) {
					continue;
				}
				// Missing attributes keep their defaults, 0 for c_version and null for the strings
				// and icon_tex; unknown attribute names are ignored.
				GameInfo gameInfo = new GameInfo ();
				for (int i = 0; i < root.ChildNodes [j].Attributes.Count; i++) {
					XmlAttribute attribute = root.ChildNodes [j].Attributes [i];
					switch (attribute.Name) {
					case "c_version":
						// A non-numeric value makes Convert.ToInt32 throw FormatException, which
						// propagates out of this method.
						gameInfo.c_version = Convert.ToInt32 (attribute.Value);
						break;
					case "c_name":
						gameInfo.c_name = attribute.Value;
						break;
					case "icon":
						gameInfo.icon_url = attribute.Value;
						break;
					case "url_android":
						gameInfo.url_android = attribute.Value;
						break;
					case "appid_iphone":
						gameInfo.appid_iphone = attribute.Value;
						break;
					case "appid_ipad":
						gameInfo.appid_ipad = attribute.Value;
						break;
					}
				}
				if (gameInfo.c_name.Equals (REMOVE_GAMENAME)) {
					continue;
				}
				gameArray.Add (gameInfo);
			}
		}
		return gameArray;
	}
}
