/*
 * Scalar fields serialize as short XML attributes; the Evolutions list, lacking one, becomes child
 * elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class EvolutionData {

	/// <summary>
	/// Changing these attribute keys stops earlier saved XML from loading into these fields.
	/// </summary>
	[XmlAttribute ("ll")]
	public int LockLv;
	
	//公共属性
	[XmlAttribute ("pd")]
	public float PlayerDMG;
	
	[XmlAttribute ("hd")]
	public float HeroDMG;

	[XmlAttribute ("cp")]
	public int Chip;

	[XmlAttribute ("dd")]
	public int Diamond;
	
	//加成属性
	public List<Evolution> Evolutions;
	

}
