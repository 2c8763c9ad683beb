using System.Xml.Serialization;
 
/// <summary>
/// 英雄强化属性
/// </summary>
public class HeroSkill
{
    /// <summary>
    /// 开启等级
    /// </summary>
    [XmlAttribute("ll")]
    public int LockLv = 0;

    /// <summary>
    /// 显示信息,图片
    /// </summary>
    [XmlAttribute("sn")]
    public string SpriteName;

    /// <summary>
    /// 显示信息,图片
    /// </summary>
    [XmlAttribute("il")]
    public int IconLv;

    /// <summary>
    /// 显示信息,名称
    /// </summary>
    [XmlAttribute("ne")]
    public string Name;

    /// <summary>
    /// 显示信息,技能描述
    /// </summary>
    [XmlAttribute("dc")]
    public string Desc;

    /// <summary>
    /// 英雄攻击力增加
    /// </summary>
    [XmlAttribute("pu")]
    public float PowerUp;

    /// <summary>
    /// 加速,英雄属性
    /// </summary>
    [XmlAttribute("su")]
    public float SpeedUp;

    /// <summary>
    /// 英雄对BOSS伤害增加
    /// </summary>
    [XmlAttribute("bd")]
    public float BossDMG;

    //--------------------这部分都是玩家属性-------------

    /// <summary>
    /// 攻击力增加
    /// </summary>
    [XmlAttribute("pd")]
    public float PlayerDMG;

    /// <summary>
    /// 暴击率,增加
    /// </summary>
    [XmlAttribute("pc")]
    public float PlayerCrit;

    /// <summary>
    /// 暴击增幅,玩家属性,自己技能的暴击增加
    /// </summary>
    [XmlAttribute("pcd")]
    public float PlayerCritDamage;

    /// <summary>
    /// 对BOSS伤害增加
    /// </summary>
    [XmlAttribute("pbd")]
    public float PlayerBossDMG;

    /// <summary>
    /// CD缩短
    /// </summary>
    [XmlAttribute("sc")]
    public float SkillCD;

    /// <summary>
    /// 技能持续时间增加
    /// </summary>
    [XmlAttribute("sd")]
    public float SkillDuring;

    /// <summary>
    /// 金币增加,战斗关卡生效
    /// </summary>
    [XmlAttribute("gi")]
    public float GoldIncrease;

    /// <summary>
    /// 碎片增加,别的关卡生效
    /// </summary>
    [XmlAttribute("ci")]
    public float ChipIncrease;

    /// <summary>
    /// 魂力增加,寻宝,附魄测试
    /// </summary>
    [XmlAttribute("si")]
    public float SoulIncrease;

    //--------------------队伍属性-------------

    /// <summary>
    /// 英雄出场伤害增加
    /// </summary>
    [XmlAttribute("td")]
    public float TeamDMG;

    /// <summary>
    /// 加速,队伍属性
    /// </summary>
    [XmlAttribute("ts")]
    public float TeamSpeed;

    /// <summary>
    /// 对BOSS伤害增加
    /// </summary>
    [XmlAttribute("tbd")]
    public float TeamBossDMG;

    //----------------------构造函数------------------------


    public HeroSkill()
    {

    }

    //金币,战能,速度
    public HeroSkill(int lv,string sprite, float pu, float su, float gu)
    {
        LockLv = lv;
        SpriteName = sprite;
        PowerUp = pu;
        SpeedUp = su;
        GoldIncrease = gu;
        Name = "HeroSkillName";
        Desc = "HeroSkillDesc";
    }

    //队伍加成
    public HeroSkill(int lv, string sprite,float pu,float su )
    {
        LockLv = lv;
        SpriteName = sprite;
        TeamDMG = pu;
        TeamSpeed = su;
        Name = "HeroSkillName";
        Desc = "HeroSkillDesc";
    }

    //玩家增幅
    public HeroSkill(int lv, string sprite,float d,float c,float cd,float bd)
    {
        LockLv = lv;
        SpriteName = sprite;
        Name = "HeroSkillName";
        Desc = "HeroSkillDesc";

        PlayerDMG = d;
        PlayerCrit = c;
        PlayerCritDamage = cd;
        PlayerBossDMG = bd;
    }
}
