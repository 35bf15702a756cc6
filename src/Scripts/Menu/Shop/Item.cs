/*
 * One shop item as read by XmlSerializer: code is an attribute, and the other fields are child
 * elements.
 */
using System.Xml.Serialization;

public class Item {
	[XmlAttribute("code")]
	public string code;

	[XmlElement("Date")]
	public string date;

	[XmlElement("Type")]
	public string type;

	[XmlElement("Tier")]
	public int tier;

	[XmlElement("Name")]
	public string name;
}
