/// <summary>
/// 预设的编号：每个编号等于 ResourceManager.GetResource 里对应预设的键。
/// </summary>
public class PrefabKey
{
    /// <summary>
    /// 敌人
    /// </summary>
    public enum Enemy
    {
        /// <summary>
        /// Enemy keys run from 1 to 51. Keys 31 to 50 repeat names from the first block with a 2
        /// suffix, and Goblin takes 51.
        /// </summary>
        ChongNan = 1,
        DiXiaCiKe = 2,
        DiXiaShouWei = 3,
        DuoLuoZhe = 4,
        ErMoErChao = 5,
        ErMoJiShi = 6,
        ErMoNuLi = 7,
        ZhuanDiMo = 8,
        GuangYaoCao = 9,
        HeiAnShaMan = 10,
        HeiAnYeShou = 11,
        HuiJing = 12,
        JiangShiXiong = 13,
        JueMuZhe = 14,
        JuMo = 15,
        KuangReErMo = 16,
        KuLouGongJianShou = 17,
        KuLouShiBing = 18,
        LianDaoMo = 19,
        MoEr = 20,
        NaiNiu = 21,
        NvJiangShi = 22,
        SheGuai = 23,
        ShuJing = 24,
        WenYiGuai = 25,
        WuYaKongZhiZhe = 26,
        XieErJiaoTu = 27,
        YouMing = 28,
        ZaDanMo = 29,
        ZhaoHuanJiaoTu = 30,

        //话费版
        DiXiaShouWei2 = 31,
        ErMoErChao2 = 32,
        ErMoJiShi2 = 33,
        ErMoNuLi2 = 34,
        GuangYaoCao2 = 35,
        HeiAnShaMan2 = 36,
        HeiAnYeShou2 = 37,
        HuiJing2 = 38,
        JiangShiXiong2 = 39,
        JuMo2 = 40,
        KuangReErMo2 = 41,
        KuLouGongJianShou2 = 42,
        MoEr2 = 43,
        NaiNiu2 = 44,
        SheGuai2 = 45,
        ShuJing2 = 46,
        WenYiGuai2 = 47,
        WuYaKongZhiZhe2 = 48,
        XieErJiaoTu2 = 49,
        ZhaoHuanJiaoTu2 = 50,

        Goblin = 51,
    }

    /// <summary>
    /// Boss
    /// </summary>
    public enum Boss
    {
        /// <summary>
        /// Boss keys start at 100, above every Enemy key, so both enums share one int key space in
        /// GetResource and in PoolManager.
        /// </summary>
        BoLo = 100,
        ErMoCuShi = 101,
        FengKuangMoWan = 102,
        FengNuMoWan = 103,
        GangMu = 104,
        HuiZhang = 105,
        KuLouWan = 106,
        MeiHuoMoWan = 107,
        ShiMo = 108,
        YuYanMoWan = 109,
        ZenHenMoWan = 110,
    }

    /// <summary>
    /// 英雄
    /// </summary>
    public enum Hero
    {
        /// <summary>
        /// Hero keys are 200 plus the hero index, matching Persistence.LoadHero's ID rule. There
        /// are 20 values, from 200 to 219, the same count as UserInfo.HerosLv.
        /// </summary>
        YeManRen = 200,
        LieMoRen = 201,
        XiaoShanRen = 202,
        FaShi = 203,
        TaiRuiEr = 204,
        WuSeng = 205,
        WuYi = 206,
        KaiEn = 207,
        ZhenZhang = 208,
        YaMaXun = 209,
        ShengJiaoJun = 210,
        YaoJiShi = 211,
        YinYuFaShi = 212,
        HuWeiDuiZhang = 213,
        DeLuYi = 214,
        ZhuBaoShanRen = 215,
        MoNv = 216,
        SiLinFaShi = 217,
        AiDe = 218,
        TianShi = 219,
    }

    /// <summary>
    /// 英雄的弹壳，None 为近身攻击
    /// </summary>
    public enum Shell
    {
        /// <summary>
        /// 0 is not a prefab key in any of these ranges, so code can test for None before asking
        /// the pool for an object.
        /// </summary>
        None = 0,
        Shell_AiDe = 300,
        Shell_FaShi = 301,
        Shell_KaiEn = 302,
        Shell_LieMoRen = 303,
        Shell_MoNv = 304,
        Shell_WuYi = 305,
        Shell_XiaoShanRen = 306,
        Shell_YaoJiShi = 307,
        Shell_YinYuFaShi = 308,
        Shell_ZhuBaoShanRen = 309,
    }

    /// <summary>
    /// 技能 道具；Buff 与同名技能共用编号
    /// </summary>
    public enum Skill
    {
        /// <summary>
        /// Null = 0 likewise marks no skill.
        /// </summary>
        Null = 0,
        PowerUp = 400,
        Avatar = 401,
        CritUp = 402,
        SpeedUp = 403,
        CritPowerUp = 404,
        OneKill = 405,
        Slash = 406,
        SuperAttack = 407,

        /// <summary>
        /// Each Buff name is an alias with the same number, so BuffPowerUp == PowerUp and both
        /// convert to 400. Casting 400 back gives a single value, and its ToString may print either
        /// name.
        /// </summary>
        BuffPowerUp = PowerUp,
        BuffAvatar = Avatar,
        BuffCritUp = CritUp,
        BuffSpeedUp = SpeedUp,
        BuffCritPowerUp = CritPowerUp,
    }

    /// <summary>
    /// 界面
    /// </summary>
    public enum UI
    {
        Gold = 500,
        HeroSkillItem = 501,
        TeamItem = 502,
        IconGold = 503,
        /// <summary>
        /// EquipItem 504 and ArtifactItem 511 equal GameObjectType.Equipment and Artifact.
        /// ParamItem 505 and ParamItemLvUp 506 equal the PoolType values. Either enum therefore
        /// reaches the same pool list.
        /// </summary>
        EquipItem = 504,
        ParamItem = 505,
        ParamItemLvUp = 506,
        /// <summary>
        /// DataText is the prefab HUD.Display takes from the pool for damage numbers.
        /// </summary>
        DataText = 507,
        IconChip = 508,
        IconDiamond = 509,
        Soul = 510,
        ArtifactItem = 511,
    }

    /// <summary>
    /// 特效
    /// </summary>
    public enum FX
    {
        /// <summary>
        /// FX keys start at 700. GetParticle expects these prefabs to carry a ParticleSystem
        /// component.
        /// </summary>
        Touch = 700,
        Death = 701,
        Slash = 702,
        Hit = 703,
        DeathFairy = 704,
        /// <summary>
        /// Hit_ keys are the Hero key minus 200, plus 710, in the same order as the Hero enum. For
        /// example, YeManRen 200 gives 710 and TianShi 219 gives 729.
        /// </summary>
        Hit_YeManRen = 710,
        Hit_LieMoRen = 711,
        Hit_XiaoShanRen = 712,
        Hit_FaShi = 713,
        Hit_TaiRuiEr = 714,
        Hit_WuSeng = 715,
        Hit_WuYi = 716,
        Hit_KaiEn = 717,
        Hit_ZhenZhang = 718,
        Hit_YaMaXun = 719,
        Hit_ShengJiaoJun = 720,
        Hit_YaoJiShi = 721,
        Hit_YinYuFaShi = 722,
        Hit_HuWeiDuiZhang = 723,
        Hit_DeLuYi = 724,
        Hit_ZhuBaoShanRen = 725,
        Hit_MoNv = 726,
        Hit_SiLinFaShi = 727,
        Hit_AiDe = 728,
        Hit_TianShi = 729,
    }
}
