/*
 * Reads a property-list style XML file into a string-keyed dictionary. Load clears old entries,
 * parses the file with XmlParser, and walks the children of the first dict element as alternating
 * key and value nodes. Nested dict elements become PList instances and array elements become
 * List<object>. Any other element becomes its inner text, with entities decoded, as a string.
 */
using System.Collections.Generic;
using System.Xml;


public class PList : Dictionary<string, System.Object>
{
	public	PList()
	{
	
	}
	
	public PList( string file )
	{
		Load( file );
	}
	
	public void Load ( string file )
	{
		// Cleanup first.
		Clear();
		XmlParser parser = new XmlParser();
		if(null != parser && parser.Parse(file))
		{
			XmlElement root = parser.root;
			XmlNode dict = root.GetElementsByTagName("dict").Item(0);
			Parse(this,dict.ChildNodes);
		}
	}
	
	void Parse( PList dict, XmlNodeList elements )
	{
		// Children are taken in pairs, key node then value node. If a key repeats, the later value
		// overwrites the earlier one.
		for (int i=0; i<elements.Count; i+=2)
		{
			XmlNode key = elements.Item(i);
			XmlNode val = elements.Item(i+1);
			dict[key.InnerXml] = ParseValue(val);
		}
	}
	
	System.Collections.Generic.List<System.Object> ParseArray( XmlNodeList elements )
	{
		List<System.Object> array = new List<System.Object>();
		
		foreach(XmlNode val in elements)
		{
			System.Object v = ParseValue(val);
			array.Add(v);
		}
		return array;
	}
	
	System.Object ParseValue( XmlNode val )
	{
        switch (val.Name.ToString())
		{
		case "dict":
			PList dict = new PList();
			Parse(dict, val.ChildNodes);
			return dict;
		case "array":
			List<System.Object> array = ParseArray( val.ChildNodes );
			return array;
		default:
			return praseXMLValue(val.InnerXml);
		}
	}

    /// <summary>
    /// Entities are decoded first, so an escaped &amp;lt;r&amp;gt; in the file also turns into a
    /// line break, as does &lt;R&gt;. Each double space is replaced once, in a single pass: four
    /// spaces become two, and three become two.
    /// </summary>
    public static string praseXMLValue(string value)
    {
        value = value.Replace("&#39;", "'");
        value = value.Replace("&amp;", "&");
        value = value.Replace("&quot;", "\"");
        value = value.Replace("&apos;", "'");
        value = value.Replace("&lt;", "<");
        value = value.Replace("&gt;", ">");
        value = value.Replace("<R>", "<r>");
        value = value.Replace("<r>", "\n");
        value = value.Replace("  ", " ");
        return value;
    }
	
}
