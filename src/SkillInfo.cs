/*
 * Holds one skill's configuration for XmlSerializer under the short attribute names Ul, Du, CD,
 * SN, Pa and UC. The XmlIgnore fields carry runtime state, such as the KeepTime countdown and the
 * LastTime cooldown that Skill sets.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

public class SkillInfo
{
    /// <summary>
    /// ID has no XmlAttribute, so the serializer reads and writes it as a child element.
    /// </summary>
    public int ID;
    /// <summary>
    /// 解锁条件
    /// </summary>
    [XmlAttribute("Ul")]
    public int Unlock;

    /// <summary>
    /// 持续时间
    /// </summary>
    [XmlAttribute("Du")]
    public float During;
    [XmlIgnore]
    public float KeepTime;
    [XmlIgnore]
    public float During_Default;

    /// <summary>
    /// 冷却时间
    /// </summary>
    [XmlAttribute("CD")]
    public float CD;
    [XmlIgnore]
    public float LastTime;//冷却时间
    [XmlIgnore]
    public float CD_Default;

    [XmlAttribute("SN")]
    public string SpriteName;

    /// <summary>
    /// 附加的参数
    /// </summary>
    [XmlAttribute("Pa")]
    public float Param;
    /// <summary>
    /// 锻造花费
    /// </summary>
    [XmlAttribute("UC")]
    public double UpgradeCost;

    [XmlIgnore]
    public int UpgradeHex;

    /// <summary>
    /// 搭配技能
    /// </summary>
    [XmlIgnore]
    public List<SkillInfo> Skills;

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances.
    /// </summary>
    public SkillInfo() { }

    public SkillInfo(PrefabKey.Skill id, string spriteName)
    {
        this.ID = (int)id;
        this.SpriteName = spriteName;
    }

    public SkillInfo(byte id, string spriteName) {
        this.ID = id;
        this.SpriteName = spriteName;
    }
}
