/*
 * Holds a list of drop entries, each pairing a DropType with a float Param, a During value and an
 * int Change.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using XmlTools;

public class DropData
{
	public List<DropInfo> Infos;
}

[System.Serializable]
public class DropInfo
{
	public enum DropType
	{
		Gold,
		Chip,
		Diamond,
		Avatar,
		PowerUp,
		CritUp,
		CritPowerUp,
		SpeedUp
	}

	public DropType Type;
	public float Param;
	public float During;
	public int Change;
}
