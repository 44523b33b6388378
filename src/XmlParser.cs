using System.Xml;
using UnityEngine;

public class XmlParser
{
	public XmlElement root;

	/// <summary>
	/// Reads a whole document; false, with root left as it was, when the text is not XML.
	/// </summary>
	public bool Parse(string xml)
	{
		XmlDocument document = new XmlDocument();
		try
		{
			document.LoadXml(xml);
		}
		catch (XmlException e)
		{
			Debug.Log("xml parse failed:" + e.Message);
			return false;
		}
		root = document.DocumentElement;
		return true;
	}
}
