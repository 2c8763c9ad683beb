/*
 * Pairs a reward kind with an amount, serialized to XML as attributes tp and va.
 */
using UnityEngine;
using System.Xml.Serialization;
using LeanCloud;
using Newtonsoft.Json.Linq;

public class Reward {
	[XmlAttribute("tp")] public RewardType Type;
	[XmlAttribute("va")] public double Value;
	[XmlIgnore] public int Hex;
    [XmlAttribute("rt")] private RewardType rewardType;

    /// <summary>
    /// XmlSerializer needs a parameterless constructor to create instances.
    /// </summary>
    public Reward()
    {
    }

    public Reward(RewardType type, double v)
    {
        this.Type = type;
        this.Value = v;
    }
}
