using UnityEngine;

public class ResourceManager : MonoBehaviour
{
    static bool IsInitSetting = false;

    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        if (!IsInitSetting)
        {
            int i = 0;
            GameObject[] temp = Resources.LoadAll<GameObject>("Prefabs/Enemy");
            PrefabList.Enemy.ChongNan = temp[i++];
            PrefabList.Enemy.DiXiaCiKe = temp[i++];
            PrefabList.Enemy.DiXiaShouWei = temp[i++];
            PrefabList.Enemy.DiXiaShouWei2 = temp[i++];
            PrefabList.Enemy.DuoLuoZhe = temp[i++];
            PrefabList.Enemy.ErMoErChao = temp[i++];
            PrefabList.Enemy.ErMoErChao2 = temp[i++];
            PrefabList.Enemy.ErMoJiShi = temp[i++];
            PrefabList.Enemy.ErMoJiShi2 = temp[i++];
            PrefabList.Enemy.ErMoNuLi = temp[i++];
            PrefabList.Enemy.ErMoNuLi2 = temp[i++];
            PrefabList.Enemy.Goblin = temp[i++];
            PrefabList.Enemy.GuangYaoCao = temp[i++];
            PrefabList.Enemy.GuangYaoCao2 = temp[i++];
            PrefabList.Enemy.HeiAnShaMan = temp[i++];
            PrefabList.Enemy.HeiAnShaMan2 = temp[i++];
            PrefabList.Enemy.HeiAnYeShou = temp[i++];
            PrefabList.Enemy.HeiAnYeShou2 = temp[i++];
            PrefabList.Enemy.HuiJing = temp[i++];
            PrefabList.Enemy.HuiJing2 = temp[i++];
            PrefabList.Enemy.JiangShiXiong = temp[i++];
            PrefabList.Enemy.JiangShiXiong2 = temp[i++];
            PrefabList.Enemy.JueMuZhe = temp[i++];
            PrefabList.Enemy.JuMo = temp[i++];
            PrefabList.Enemy.JuMo2 = temp[i++];
            PrefabList.Enemy.KuangReErMo = temp[i++];
            PrefabList.Enemy.KuangReErMo2 = temp[i++];
            PrefabList.Enemy.KuLouGongJianShou = temp[i++];
            PrefabList.Enemy.KuLouGongJianShou2 = temp[i++];
            PrefabList.Enemy.KuLouShiBing = temp[i++];
            PrefabList.Enemy.LianDaoMo = temp[i++];
            PrefabList.Enemy.MoEr = temp[i++];
            PrefabList.Enemy.MoEr2 = temp[i++];
            PrefabList.Enemy.NaiNiu = temp[i++];
            PrefabList.Enemy.NaiNiu2 = temp[i++];
            PrefabList.Enemy.NvJiangShi = temp[i++];
            PrefabList.Enemy.SheGuai = temp[i++];
            PrefabList.Enemy.SheGuai2 = temp[i++];
            PrefabList.Enemy.ShuJing = temp[i++];
            PrefabList.Enemy.ShuJing2 = temp[i++];
            PrefabList.Enemy.WenYiGuai = temp[i++];
            PrefabList.Enemy.WenYiGuai2 = temp[i++];
            PrefabList.Enemy.WuYaKongZhiZhe = temp[i++];
            PrefabList.Enemy.WuYaKongZhiZhe2 = temp[i++];
            PrefabList.Enemy.XieErJiaoTu = temp[i++];
            PrefabList.Enemy.XieErJiaoTu2 = temp[i++];
            PrefabList.Enemy.YouMing = temp[i++];
            PrefabList.Enemy.ZaDanMo = temp[i++];
            PrefabList.Enemy.ZhaoHuanJiaoTu = temp[i++];
            PrefabList.Enemy.ZhaoHuanJiaoTu2 = temp[i++];
            PrefabList.Enemy.ZhuanDiMo = temp[i++];


            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/Boss");
            PrefabList.Boss.BoLo = temp[i++];
            PrefabList.Boss.ErMoCuShi = temp[i++];
            PrefabList.Boss.FengKuangMoWan = temp[i++];
            PrefabList.Boss.FengNuMoWan = temp[i++];
            PrefabList.Boss.GangMu = temp[i++];
            PrefabList.Boss.HuiZhang = temp[i++];
            PrefabList.Boss.KuLouWan = temp[i++];
            PrefabList.Boss.MeiHuoMoWan = temp[i++];
            PrefabList.Boss.ShiMo = temp[i++];
            PrefabList.Boss.YuYanMoWan = temp[i++];
            PrefabList.Boss.ZenHenMoWan = temp[i++];

            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/Hero");
            PrefabList.Hero.AiDe = temp[i++];
            PrefabList.Hero.DeLuYi = temp[i++];
            PrefabList.Hero.FaShi = temp[i++];
            PrefabList.Hero.HuWeiDuiZhang = temp[i++];
            PrefabList.Hero.KaiEn = temp[i++];
            PrefabList.Hero.LieMoRen = temp[i++];
            PrefabList.Hero.MoNv = temp[i++];
            PrefabList.Hero.ShengJiaoJun = temp[i++];
            PrefabList.Hero.SiLinFaShi = temp[i++];
            PrefabList.Hero.TaiRuiEr = temp[i++];
            PrefabList.Hero.TianShi = temp[i++];
            PrefabList.Hero.WuSeng = temp[i++];
            PrefabList.Hero.WuYi = temp[i++];
            PrefabList.Hero.XiaoShanRen = temp[i++];
            PrefabList.Hero.YaMaXun = temp[i++];
            PrefabList.Hero.YaoJiShi = temp[i++];
            PrefabList.Hero.YeManRen = temp[i++];
            PrefabList.Hero.YinYuFaShi = temp[i++];
            PrefabList.Hero.ZhenZhang = temp[i++];
            PrefabList.Hero.ZhuBaoShanRen = temp[i++];

            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/Shell");
            PrefabList.Shell.Shell_AiDe = temp[i++];
            PrefabList.Shell.Shell_FaShi = temp[i++];
            PrefabList.Shell.Shell_KaiEn = temp[i++];
            PrefabList.Shell.Shell_LieMoRen = temp[i++];
            PrefabList.Shell.Shell_MoNv = temp[i++];
            PrefabList.Shell.Shell_WuYi = temp[i++];
            PrefabList.Shell.Shell_XiaoShanRen = temp[i++];
            PrefabList.Shell.Shell_YaoJiShi = temp[i++];
            PrefabList.Shell.Shell_YinYuFaShi = temp[i++];
            PrefabList.Shell.Shell_ZhuBaoShanRen = temp[i++];

            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/Skill");
            PrefabList.Skill.Avatar = temp[i++];
            PrefabList.Skill.CritPowerUp = temp[i++];
            PrefabList.Skill.CritUp = temp[i++];
            PrefabList.Skill.OneKill = temp[i++];
            PrefabList.Skill.PowerUp = temp[i++];
            PrefabList.Skill.Slash = temp[i++];
            PrefabList.Skill.SpeedUp = temp[i++];
            PrefabList.Skill.SuperAttack = temp[i++];

            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/FX");
            PrefabList.FX.Hit_YeManRen = temp[i++];
            PrefabList.FX.Hit_LieMoRen = temp[i++];
            PrefabList.FX.Hit_XiaoShanRen = temp[i++];
            PrefabList.FX.Hit_FaShi = temp[i++];
            PrefabList.FX.Hit_TaiRuiEr = temp[i++];
            PrefabList.FX.Hit_WuSeng = temp[i++];
            PrefabList.FX.Hit_WuYi = temp[i++];
            PrefabList.FX.Hit_KaiEn = temp[i++];
            PrefabList.FX.Hit_ZhenZhang = temp[i++];
            PrefabList.FX.Hit_YaMaXun = temp[i++];
            PrefabList.FX.Hit_ShengJiaoJun = temp[i++];
            PrefabList.FX.Hit_YaoJiShi = temp[i++];
            PrefabList.FX.Hit_YinYuFaShi = temp[i++];
            PrefabList.FX.Hit_HuWeiDuiZhang = temp[i++];
            PrefabList.FX.Hit_DeLuYi = temp[i++];
            PrefabList.FX.Hit_ZhuBaoShanRen = temp[i++];
            PrefabList.FX.Hit_MoNv = temp[i++];
            PrefabList.FX.Hit_SiLinFaShi = temp[i++];
            PrefabList.FX.Hit_AiDe = temp[i++];
            PrefabList.FX.Hit_TianShi = temp[i++];
            PrefabList.FX.Death = temp[i++];
            PrefabList.FX.DeathFairy = temp[i++];
            PrefabList.FX.Hit = temp[i++];
            PrefabList.FX.Slash = temp[i++];
            PrefabList.FX.Touch = temp[i++];

            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/UI");
            PrefabList.UI.ArtifactItem = temp[i++];
            PrefabList.UI.DataText = temp[i++];
            PrefabList.UI.EquipItem = temp[i++];
            PrefabList.UI.Gold = temp[i++];
            PrefabList.UI.HeroItem = temp[i++];
            PrefabList.UI.HeroSkillItem = temp[i++];
            PrefabList.UI.IconChip = temp[i++];
            PrefabList.UI.IconDiamond = temp[i++];
            PrefabList.UI.IconGold = temp[i++];
            PrefabList.UI.LevelItem = temp[i++];
            PrefabList.UI.LevelItemCenter = temp[i++];
            PrefabList.UI.ParamItem = temp[i++];
            PrefabList.UI.ParamItemLvUp = temp[i++];
            PrefabList.UI.RankItem = temp[i++];
            PrefabList.UI.SkillItem = temp[i++];
            PrefabList.UI.Soul = temp[i++];
            PrefabList.UI.TaskItem = temp[i++];
            PrefabList.UI.TeamHero = temp[i++];
            PrefabList.UI.TeamItem = temp[i++];

            i = 0;
            temp = Resources.LoadAll<GameObject>("Prefabs/Other");
            PrefabList.Other.Chest = temp[i++];
            PrefabList.Other.Fairy = temp[i++];

            i = 0;
            AudioClip[] temp1 = Resources.LoadAll<AudioClip>("Audio/UI");
            AudioList.UI_Clcik = temp1[i++];
            AudioList.UI_Close = temp1[i++];
            AudioList.UI_CountDown = temp1[i++];
            AudioList.UI_Enter = temp1[i++];
            AudioList.UI_Equip = temp1[i++];
            AudioList.UI_EquipLvUp = temp1[i++];
            AudioList.UI_GetChip = temp1[i++];
            AudioList.UI_GetDiamond = temp1[i++];
            AudioList.UI_GetGold = temp1[i++];
            AudioList.UI_Leave = temp1[i++];
            AudioList.UI_LevelUp = temp1[i++];
            AudioList.UI_Notice01 = temp1[i++];
            AudioList.UI_Notice02 = temp1[i++];
            AudioList.UI_Notice03 = temp1[i++];
            AudioList.UI_OpenChest = temp1[i++];
            AudioList.UI_ShowChest = temp1[i++];
            AudioList.UI_ShowWin = temp1[i++];
            AudioList.UI_Slide = temp1[i++];

            i = 0;
            AudioClip[] temp2 = Resources.LoadAll<AudioClip>("Audio/FX");
            AudioList.FX_ClickFairy = temp2[i++];
            AudioList.FX_Combo1 = temp2[i++];
            AudioList.FX_Combo2 = temp2[i++];
            AudioList.FX_Combo3 = temp2[i++];
            AudioList.FX_Combo4 = temp2[i++];
            AudioList.FX_DeathBoss = temp2[i++];
            AudioList.FX_DeathEnemy = temp2[i++];
            AudioList.FX_DeathGoblin = temp2[i++];
            AudioList.FX_DropGold = temp2[i++];
            AudioList.FX_Hit = temp2[i++];
            AudioList.FX_OneKill = temp2[i++];
            AudioList.FX_Skill1 = temp2[i++];
            AudioList.FX_Skill2 = temp2[i++];
            AudioList.FX_Skill3 = temp2[i++];
            AudioList.FX_Skill4 = temp2[i++];

            Resources.UnloadUnusedAssets();

            IsInitSetting = true;
            Config.Instance = Persistence.LoadConfig();
            Data.LoadData();
            GameStat.Stats = Data.Stats;
            Internation.LoadLanguage();
            Logger.INFO("加载游戏配置");
        }

    }

    public static GameObject GetResource(int key)
    {
        GameObject prefab = null;
        switch (key)
        {
            // 敌人预设
            case 1:
                prefab = PrefabList.Enemy.ChongNan;
                break;
            case 2:
                prefab = PrefabList.Enemy.DiXiaCiKe;
                break;
            case 3:
                prefab = PrefabList.Enemy.DiXiaShouWei;
                break;
            case 31:
                prefab = PrefabList.Enemy.DiXiaShouWei2;
                break;
            case 4:
                prefab = PrefabList.Enemy.DuoLuoZhe;
                break;
            case 5:
                prefab = PrefabList.Enemy.ErMoErChao;
                break;
            case 32:
                prefab = PrefabList.Enemy.ErMoErChao2;
                break;
            case 6:
                prefab = PrefabList.Enemy.ErMoJiShi;
                break;
            case 33:
                prefab = PrefabList.Enemy.ErMoJiShi2;
                break;
            case 7:
                prefab = PrefabList.Enemy.ErMoNuLi;
                break;
            case 34:
                prefab = PrefabList.Enemy.ErMoNuLi2;
                break;
            case 51:
                prefab = PrefabList.Enemy.Goblin;
                break;
            case 9:
                prefab = PrefabList.Enemy.GuangYaoCao;
                break;
            case 35:
                prefab = PrefabList.Enemy.GuangYaoCao2;
                break;
            case 10:
                prefab = PrefabList.Enemy.HeiAnShaMan;
                break;
            case 36:
                prefab = PrefabList.Enemy.HeiAnShaMan2;
                break;
            case 11:
                prefab = PrefabList.Enemy.HeiAnYeShou;
                break;
            case 37:
                prefab = PrefabList.Enemy.HeiAnYeShou2;
                break;
            case 12:
                prefab = PrefabList.Enemy.HuiJing;
                break;
            case 38:
                prefab = PrefabList.Enemy.HuiJing2;
                break;
            case 13:
                prefab = PrefabList.Enemy.JiangShiXiong;
                break;
            case 39:
                prefab = PrefabList.Enemy.JiangShiXiong2;
                break;
            case 14:
                prefab = PrefabList.Enemy.JueMuZhe;
                break;
            case 15:
                prefab = PrefabList.Enemy.JuMo;
                break;
            case 40:
                prefab = PrefabList.Enemy.JuMo2;
                break;
            case 16:
                prefab = PrefabList.Enemy.KuangReErMo;
                break;
            case 41:
                prefab = PrefabList.Enemy.KuangReErMo2;
                break;
            case 17:
                prefab = PrefabList.Enemy.KuLouGongJianShou;
                break;
            case 42:
                prefab = PrefabList.Enemy.KuLouGongJianShou2;
                break;
            case 18:
                prefab = PrefabList.Enemy.KuLouShiBing;
                break;
            case 19:
                prefab = PrefabList.Enemy.LianDaoMo;
                break;
            case 20:
                prefab = PrefabList.Enemy.MoEr;
                break;
            case 43:
                prefab = PrefabList.Enemy.MoEr2;
                break;
            case 21:
                prefab = PrefabList.Enemy.NaiNiu;
                break;
            case 44:
                prefab = PrefabList.Enemy.NaiNiu2;
                break;
            case 22:
                prefab = PrefabList.Enemy.NvJiangShi;
                break;
            case 23:
                prefab = PrefabList.Enemy.SheGuai;
                break;
            case 45:
                prefab = PrefabList.Enemy.SheGuai2;
                break;
            case 24:
                prefab = PrefabList.Enemy.ShuJing;
                break;
            case 46:
                prefab = PrefabList.Enemy.ShuJing2;
                break;
            case 25:
                prefab = PrefabList.Enemy.WenYiGuai;
                break;
            case 47:
                prefab = PrefabList.Enemy.WenYiGuai2;
                break;
            case 26:
                prefab = PrefabList.Enemy.WuYaKongZhiZhe;
                break;
            case 48:
                prefab = PrefabList.Enemy.WuYaKongZhiZhe2;
                break;
            case 27:
                prefab = PrefabList.Enemy.XieErJiaoTu;
                break;
            case 49:
                prefab = PrefabList.Enemy.XieErJiaoTu2;
                break;
            case 28:
                prefab = PrefabList.Enemy.YouMing;
                break;
            case 29:
                prefab = PrefabList.Enemy.ZaDanMo;
                break;
            case 30:
                prefab = PrefabList.Enemy.ZhaoHuanJiaoTu;
                break;
            case 50:
                prefab = PrefabList.Enemy.ZhaoHuanJiaoTu2;
                break;
            case 8:
                prefab = PrefabList.Enemy.ZhuanDiMo;
                break;

            // BOSS预设
            case 100:
                prefab = PrefabList.Boss.BoLo;
                break;
            case 101:
                prefab = PrefabList.Boss.ErMoCuShi;
                break;
            case 102:
                prefab = PrefabList.Boss.FengKuangMoWan;
                break;
            case 103:
                prefab = PrefabList.Boss.FengNuMoWan;
                break;
            case 104:
                prefab = PrefabList.Boss.GangMu;
                break;
            case 105:
                prefab = PrefabList.Boss.HuiZhang;
                break;
            case 106:
                prefab = PrefabList.Boss.KuLouWan;
                break;
            case 107:
                prefab = PrefabList.Boss.MeiHuoMoWan;
                break;
            case 108:
                prefab = PrefabList.Boss.ShiMo;
                break;

            case 109:
                prefab = PrefabList.Boss.YuYanMoWan;
                break;

            case 110:
                prefab = PrefabList.Boss.ZenHenMoWan;
                break;

            // 英雄预设
            case 200:
                prefab = PrefabList.Hero.YeManRen;
                break;
            case 201:
                prefab = PrefabList.Hero.LieMoRen;
                break;
            case 202:
                prefab = PrefabList.Hero.XiaoShanRen;
                break;
            case 203:
                prefab = PrefabList.Hero.FaShi;
                break;
            case 204:
                prefab = PrefabList.Hero.TaiRuiEr;
                break;
            case 205:
                prefab = PrefabList.Hero.WuSeng;
                break;
            case 206:
                prefab = PrefabList.Hero.WuYi;
                break;
            case 207:
                prefab = PrefabList.Hero.KaiEn;
                break;
            case 208:
                prefab = PrefabList.Hero.ZhenZhang;
                break;
            case 209:
                prefab = PrefabList.Hero.YaMaXun;
                break;
            case 210:
                prefab = PrefabList.Hero.ShengJiaoJun;
                break;
            case 211:
                prefab = PrefabList.Hero.YaoJiShi;
                break;
            case 212:
                prefab = PrefabList.Hero.YinYuFaShi;
                break;
            case 213:
                prefab = PrefabList.Hero.HuWeiDuiZhang;
                break;
            case 214:
                prefab = PrefabList.Hero.DeLuYi;
                break;
            case 215:
                prefab = PrefabList.Hero.ZhuBaoShanRen;
                break;
            case 216:
                prefab = PrefabList.Hero.MoNv;
                break;
            case 217:
                prefab = PrefabList.Hero.SiLinFaShi;
                break;
            case 218:
                prefab = PrefabList.Hero.AiDe;
                break;
            case 219:
                prefab = PrefabList.Hero.TianShi;
                break;

            // 英雄壳预设
            case 300:
                prefab = PrefabList.Shell.Shell_AiDe;
                break;
            case 301:
                prefab = PrefabList.Shell.Shell_FaShi;
                break;
            case 302:
                prefab = PrefabList.Shell.Shell_KaiEn;
                break;
            case 303:
                prefab = PrefabList.Shell.Shell_LieMoRen;
                break;
            case 304:
                prefab = PrefabList.Shell.Shell_MoNv;
                break;
            case 305:
                prefab = PrefabList.Shell.Shell_WuYi;
                break;
            case 306:
                prefab = PrefabList.Shell.Shell_XiaoShanRen;
                break;
            case 307:
                prefab = PrefabList.Shell.Shell_YaoJiShi;
                break;
            case 308:
                prefab = PrefabList.Shell.Shell_YinYuFaShi;
                break;
            case 309:
                prefab = PrefabList.Shell.Shell_ZhuBaoShanRen;
                break;

            // 技能预设
            case 401:
                prefab = PrefabList.Skill.Avatar;
                break;
            case 404:
                prefab = PrefabList.Skill.CritPowerUp;
                break;
            case 402:
                prefab = PrefabList.Skill.CritUp;
                break;
            case 400:
                prefab = PrefabList.Skill.PowerUp;
                break;
            case 403:
                prefab = PrefabList.Skill.SpeedUp;
                break;
            case 406:
                prefab = PrefabList.Skill.Slash;
                break;
            case 405:
                prefab = PrefabList.Skill.OneKill;
                break;
            case 407:
                prefab = PrefabList.Skill.SuperAttack;
                break;
            //其他UI预设
            case 500:
                prefab = PrefabList.UI.Gold;
                break;
            case 510:
                prefab = PrefabList.UI.Soul;
                break;
            case 508:
                prefab = PrefabList.UI.IconChip;
                break;
            case 509:
                prefab = PrefabList.UI.IconDiamond;
                break;
            case 503:
                prefab = PrefabList.UI.IconGold;
                break;
            case 501:
                prefab = PrefabList.UI.HeroSkillItem;
                break;
            case 502:
                prefab = PrefabList.UI.TeamItem;
                break;
            case 504:
                prefab = PrefabList.UI.EquipItem;
                break;
            case 505:
                prefab = PrefabList.UI.ParamItem;
                break;
            case 506:
                prefab = PrefabList.UI.ParamItemLvUp;
                break;
            case 507:
                prefab = PrefabList.UI.DataText;
                break;
            case 511:
                prefab = PrefabList.UI.ArtifactItem;
                break;
            //其他场景物体预设
            case 600:
                prefab = PrefabList.Other.Chest;
                break;
            case 601:
                prefab = PrefabList.Other.Fairy;
                break;
            //特效预设
            case 700:
                prefab = PrefabList.FX.Touch;
                break;
            case 701:
                prefab = PrefabList.FX.Death;
                break;
            case 702:
                prefab = PrefabList.FX.Slash;
                break;
            case 704:
                prefab = PrefabList.FX.DeathFairy;
                break;
            case 703:
                prefab = PrefabList.FX.Hit;
                break;
            case 710:
                prefab = PrefabList.FX.Hit_YeManRen;
                break;
            case 711:
                prefab = PrefabList.FX.Hit_LieMoRen;
                break;
            case 712:
                prefab = PrefabList.FX.Hit_XiaoShanRen;
                break;
            case 713:
                prefab = PrefabList.FX.Hit_FaShi;
                break;
            case 714:
                prefab = PrefabList.FX.Hit_TaiRuiEr;
                break;
            case 715:
                prefab = PrefabList.FX.Hit_WuSeng;
                break;
            case 716:
                prefab = PrefabList.FX.Hit_WuYi;
                break;
            case 717:
                prefab = PrefabList.FX.Hit_KaiEn;
                break;
            case 718:
                prefab = PrefabList.FX.Hit_ZhenZhang;
                break;
            case 719:
                prefab = PrefabList.FX.Hit_YaMaXun;
                break;
            case 720:
                prefab = PrefabList.FX.Hit_ShengJiaoJun;
                break;
            case 721:
                prefab = PrefabList.FX.Hit_YaoJiShi;
                break;
            case 722:
                prefab = PrefabList.FX.Hit_YinYuFaShi;
                break;
            case 723:
                prefab = PrefabList.FX.Hit_HuWeiDuiZhang;
                break;
            case 724:
                prefab = PrefabList.FX.Hit_DeLuYi;
                break;
            case 725:
                prefab = PrefabList.FX.Hit_ZhuBaoShanRen;
                break;
            case 726:
                prefab = PrefabList.FX.Hit_MoNv;
                break;
            case 727:
                prefab = PrefabList.FX.Hit_SiLinFaShi;
                break;
            case 728:
                prefab = PrefabList.FX.Hit_AiDe;
                break;
            case 729:
                prefab = PrefabList.FX.Hit_TianShi;
                break;

            default:
                prefab = null;
                if (key >= 800)
                {
                    Debug.LogError(string.Format("Key:{0} is not found", key));
                }
                break;
        }
        return prefab;
    }
}
