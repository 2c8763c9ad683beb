/*
 * Holds prefab references as public static GameObject fields, sorted into nested classes by role:
 * enemies, bosses, heroes, hero summon shells, other objects, skill items, effects and interface
 * pieces. Nothing here loads or assigns them, so each field reads as null until some other code
 * sets it, and code that instantiates from a field has to allow for that. The nested classes only
 * group names, which lets the same field name appear twice without a clash, as Skill.Slash and
 * FX.Slash do. Names line up across groups: the Shell and FX hit fields reuse Hero field names as
 * suffixes.
 */
using UnityEngine;

/// <summary>
/// 预制件列表
/// </summary>
public class PrefabList  {
    /*
     取名规则
     第一个下划线前为动画实体对象，>= 1 个下划线为该对象运行时动画状态。
    */
    /// <summary>
    /// 敌人
    /// </summary>
    public class Enemy
    {
        /// <summary>
        /// Base enemy prefabs; the later fields ending in 2 are variants that reuse these same
        /// names.
        /// </summary>
        public static GameObject ChongNan;
        public static GameObject DiXiaCiKe;
        public static GameObject DiXiaShouWei;
        public static GameObject DuoLuoZhe;
        public static GameObject ErMoErChao;
        public static GameObject ErMoJiShi;
        public static GameObject ErMoNuLi;
        public static GameObject Goblin;
        public static GameObject GuangYaoCao;
        public static GameObject HeiAnShaMan;
        public static GameObject HeiAnYeShou;
        public static GameObject HuiJing;
        public static GameObject JiangShiXiong;
        public static GameObject JueMuZhe;
        public static GameObject JuMo;
        public static GameObject KuangReErMo;
        public static GameObject KuLouGongJianShou;
        public static GameObject KuLouShiBing;
        public static GameObject LianDaoMo;
        public static GameObject MoEr;
        public static GameObject NaiNiu;
        public static GameObject NvJiangShi;
        public static GameObject SheGuai;
        public static GameObject ShuJing;
        public static GameObject WenYiGuai;
        public static GameObject WuYaKongZhiZhe;
        public static GameObject XieErJiaoTu;
        public static GameObject YouMing;
        public static GameObject ZaDanMo;
        public static GameObject ZhaoHuanJiaoTu;
        public static GameObject ZhuanDiMo;

        //话费版
        public static GameObject DiXiaShouWei2;
        /// <summary>
        /// Every field in this second group, starting with DiXiaShouWei2 just above, repeats a base
        /// enemy name with the suffix 2, but not every base enemy has such a copy, so a lookup that
        /// appends 2 to a base name finds no field for ChongNan, Goblin and several others.
        /// </summary>
        public static GameObject ErMoErChao2;
        public static GameObject ErMoJiShi2;
        public static GameObject ErMoNuLi2;
        public static GameObject GuangYaoCao2;
        public static GameObject HeiAnShaMan2;
        public static GameObject HeiAnYeShou2;
        public static GameObject HuiJing2;
        public static GameObject JiangShiXiong2;
        public static GameObject JuMo2;
        public static GameObject KuangReErMo2;
        public static GameObject KuLouGongJianShou2;
        public static GameObject MoEr2;
        public static GameObject NaiNiu2;
        public static GameObject SheGuai2;
        public static GameObject ShuJing2;
        public static GameObject WenYiGuai2;
        public static GameObject WuYaKongZhiZhe2;
        public static GameObject XieErJiaoTu2;
        public static GameObject ZhaoHuanJiaoTu2;
    }

    /// <summary>
    /// Boss
    /// </summary>
    public class Boss
    {
        /// <summary>
        /// Boss prefabs, kept apart from Enemy; none of these names recur in the Enemy group.
        /// </summary>
        public static GameObject BoLo;
        public static GameObject ErMoCuShi;
        public static GameObject FengKuangMoWan;
        public static GameObject FengNuMoWan;
        public static GameObject GangMu;
        public static GameObject HuiZhang;
        public static GameObject KuLouWan;
        public static GameObject MeiHuoMoWan;
        public static GameObject ShiMo;
        public static GameObject YuYanMoWan;
        public static GameObject ZenHenMoWan;
    }

    /// <summary>
    /// 英雄
    /// </summary>
    public class Hero
    {
        /// <summary>
        /// Hero prefabs, twenty in all; their order here matches the Hit_ effect fields in FX one
        /// for one, and the Shell group takes its names from this list.
        /// </summary>
        public static GameObject YeManRen;
        public static GameObject LieMoRen;
        public static GameObject XiaoShanRen;
        public static GameObject FaShi;
        public static GameObject TaiRuiEr;
        public static GameObject WuSeng;
        public static GameObject WuYi;
        public static GameObject KaiEn;
        public static GameObject ZhenZhang;
        public static GameObject YaMaXun;
        public static GameObject ShengJiaoJun;
        public static GameObject YaoJiShi;
        public static GameObject YinYuFaShi;
        public static GameObject HuWeiDuiZhang;
        public static GameObject DeLuYi;
        public static GameObject ZhuBaoShanRen;
        public static GameObject MoNv;
        public static GameObject SiLinFaShi;
        public static GameObject AiDe;
        public static GameObject TianShi;
    }

    /// <summary>
    /// 英雄召唤晶片
    /// </summary>
    public class Shell
    {
        /// <summary>
        /// Summon shell prefabs; each name is Shell_ plus a Hero field name, covering ten of the
        /// twenty heroes, so heroes such as YeManRen and TianShi have no shell here.
        /// </summary>
        public static GameObject Shell_AiDe;
        public static GameObject Shell_FaShi;
        public static GameObject Shell_KaiEn;
        public static GameObject Shell_LieMoRen;
        public static GameObject Shell_MoNv;
        public static GameObject Shell_WuYi;
        public static GameObject Shell_XiaoShanRen;
        public static GameObject Shell_YaoJiShi;
        public static GameObject Shell_YinYuFaShi;
        public static GameObject Shell_ZhuBaoShanRen;
    }

    /// <summary>
    /// Chest and Fairy prefabs, which belong to none of the role groups and have no summary of
    /// their own.
    /// </summary>
    public class Other
    {
        public static GameObject Chest;
        public static GameObject Fairy;
    }

    /// <summary>
    /// 技能 道具
    /// </summary>
    public class Skill
    {
        /// <summary>
        /// Skill item prefabs; the eight names match, one for one, the eight subclasses of Skill:
        /// PowerUp, Avatar, CritUp, SpeedUp, CritPowerUp, OneKill, Slash and SuperAttack.
        /// </summary>
        public static GameObject PowerUp;
        public static GameObject Avatar;
        public static GameObject CritUp;
        public static GameObject SpeedUp;
        public static GameObject CritPowerUp;
        public static GameObject OneKill;
        public static GameObject Slash;
        public static GameObject SuperAttack;
    }

    /// <summary>
    /// 动画
    /// 游戏内的动画效果
    /// </summary>
    public class FX
    {
        /// <summary>
        /// Effect prefabs: four general ones, then a plain Hit field followed by one Hit_ field per
        /// hero.
        /// </summary>
        public static GameObject Touch;
        public static GameObject Death;
        public static GameObject Slash;
        public static GameObject DeathFairy;
        public static GameObject Hit;
        /// <summary>
        /// Each Hit_ suffix is a Hero field name, in the same order as the Hero group, so a hero
        /// and its hit effect can be paired by name.
        /// </summary>
        public static GameObject Hit_YeManRen;
        public static GameObject Hit_LieMoRen;
        public static GameObject Hit_XiaoShanRen;
        public static GameObject Hit_FaShi;
        public static GameObject Hit_TaiRuiEr;
        public static GameObject Hit_WuSeng;
        public static GameObject Hit_WuYi;
        public static GameObject Hit_KaiEn;
        public static GameObject Hit_ZhenZhang;
        public static GameObject Hit_YaMaXun;
        public static GameObject Hit_ShengJiaoJun;
        public static GameObject Hit_YaoJiShi;
        public static GameObject Hit_YinYuFaShi;
        public static GameObject Hit_HuWeiDuiZhang;
        public static GameObject Hit_DeLuYi;
        public static GameObject Hit_ZhuBaoShanRen;
        public static GameObject Hit_MoNv;
        public static GameObject Hit_SiLinFaShi;
        public static GameObject Hit_AiDe;
        public static GameObject Hit_TianShi;
    }

    /// <summary>
    /// 界面
    /// </summary>
    public class UI
    {
        /// <summary>
        /// Interface prefabs: currency icons and list items for levels, skills, heroes, teams,
        /// tasks, equipment, parameters, ranks and artifacts.
        /// </summary>
        public static GameObject Gold;
        public static GameObject IconGold;
        public static GameObject IconChip;
        public static GameObject IconDiamond;
        public static GameObject LevelItem;
        public static GameObject LevelItemCenter;
        public static GameObject SkillItem;
        public static GameObject HeroItem;
        public static GameObject HeroSkillItem;
        public static GameObject TeamHero;
        public static GameObject TeamItem;
        public static GameObject TaskItem;
        public static GameObject EquipItem;
        public static GameObject ParamItem;
        public static GameObject ParamItemLvUp;
        public static GameObject DataText;
        public static GameObject RankItem;
        public static GameObject ArtifactItem;
        public static GameObject Soul;
    }
}
