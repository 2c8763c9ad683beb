/*
 * Declares DropItem, a serializable drop record whose fields are saved under short XML attribute
 * names; Hex carries XmlIgnore and is never written.
 */
using System;
using System.Xml.Serialization;
using XmlTools;


[Serializable]
public class DropItem
{
	public enum DropType
	{
		Gold,
		Chip,
		Equip,
	}

	[XmlAttribute("ii")]
	public int ItemID;
	[XmlIgnore]
	public int Hex;
	[XmlAttribute("lv")]
	public int Lv;
	[XmlAttribute("pa")]
	public double Param;
	[XmlAttribute("tp")]
	public DropType Type;
	[XmlAttribute("ce")]
	public int Change;
}
