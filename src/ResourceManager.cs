/*
 * Loads prefabs and audio clips from fixed Resources folders once at game start and stores each
 * one in a static PrefabList or AudioList field by its position in the loaded array, then loads
 * config, saved data, stats and language. Init fills those fields and GetResource reads them,
 * turning an integer key into one stored prefab through a switch, so keys only resolve after Init
 * has run. The keys come in bands by kind: enemies 1–51, bosses 100–110, heroes 200–219, shells
 * 300–309, skills 400–407, UI 500–511, scene objects 600–601 and effects 700–704 and 710–729.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so nothing here needs an instance in a scene: Unity calls Init through
/// its attribute, and callers use GetResource through the class name.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    /// <summary>
    /// Guards Init so the loading and assignment run at most once per process, even if Init were
    /// reached a second time.
    /// </summary>
    static bool IsInitSetting = false;

    /// <summary>
    /// With no load type given, Unity runs this after the first scene has loaded, so scene code
    /// that runs before that point sees the PrefabList and AudioList fields before they are
    /// assigned.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        // Everything below sits inside this check, so a repeat call returns without reloading and
        // without resetting the config or data.
        if (!IsInitSetting)
        {
            // One cursor serves every folder: each prefabs[i++] reads the current slot and then
            // moves on, so the first assignment takes index 0, the second index 1, and so on.
            int i = 0;
            // Assignment is purely positional, so the array from this folder must list its prefabs
            // in exactly the order of the lines below. Adding, removing or renaming a prefab in
            // the folder can move every later entry onto the wrong field without any error.
            GameObject[] prefabs = Resources.LoadAll<GameObject>("Prefabs/Enemy");
            // Example: here i is 0, so this reads prefabs[0] and leaves i at 1 for the next line.
            PrefabList.Enemy.ChongNan = prefabs[i++];
            PrefabList.Enemy.DiXiaCiKe = prefabs[i++];
            PrefabList.Enemy.DiXiaShouWei = prefabs[i++];
            PrefabList.Enemy.DiXiaShouWei2 = prefabs[i++];
            PrefabList.Enemy.DuoLuoZhe = prefabs[i++];
            PrefabList.Enemy.ErMoErChao = prefabs[i++];
            PrefabList.Enemy.ErMoErChao2 = prefabs[i++];
            PrefabList.Enemy.ErMoJiShi = prefabs[i++];
            PrefabList.Enemy.ErMoJiShi2 = prefabs[i++];
            PrefabList.Enemy.ErMoNuLi = prefabs[i++];
            PrefabList.Enemy.ErMoNuLi2 = prefabs[i++];
            PrefabList.Enemy.Goblin = prefabs[i++];
            PrefabList.Enemy.GuangYaoCao = prefabs[i++];
            PrefabList.Enemy.GuangYaoCao2 = prefabs[i++];
            PrefabList.Enemy.HeiAnShaMan = prefabs[i++];
            PrefabList.Enemy.HeiAnShaMan2 = prefabs[i++];
            PrefabList.Enemy.HeiAnYeShou = prefabs[i++];
            PrefabList.Enemy.HeiAnYeShou2 = prefabs[i++];
            PrefabList.Enemy.HuiJing = prefabs[i++];
            PrefabList.Enemy.HuiJing2 = prefabs[i++];
            PrefabList.Enemy.JiangShiXiong = prefabs[i++];
            PrefabList.Enemy.JiangShiXiong2 = prefabs[i++];
            PrefabList.Enemy.JueMuZhe = prefabs[i++];
            PrefabList.Enemy.JuMo = prefabs[i++];
            PrefabList.Enemy.JuMo2 = prefabs[i++];
            PrefabList.Enemy.KuangReErMo = prefabs[i++];
            PrefabList.Enemy.KuangReErMo2 = prefabs[i++];
            PrefabList.Enemy.KuLouGongJianShou = prefabs[i++];
            PrefabList.Enemy.KuLouGongJianShou2 = prefabs[i++];
            PrefabList.Enemy.KuLouShiBing = prefabs[i++];
            PrefabList.Enemy.LianDaoMo = prefabs[i++];
            PrefabList.Enemy.MoEr = prefabs[i++];
            PrefabList.Enemy.MoEr2 = prefabs[i++];
            PrefabList.Enemy.NaiNiu = prefabs[i++];
            PrefabList.Enemy.NaiNiu2 = prefabs[i++];
            PrefabList.Enemy.NvJiangShi = prefabs[i++];
            PrefabList.Enemy.SheGuai = prefabs[i++];
            PrefabList.Enemy.SheGuai2 = prefabs[i++];
            PrefabList.Enemy.ShuJing = prefabs[i++];
            PrefabList.Enemy.ShuJing2 = prefabs[i++];
            PrefabList.Enemy.WenYiGuai = prefabs[i++];
            PrefabList.Enemy.WenYiGuai2 = prefabs[i++];
            PrefabList.Enemy.WuYaKongZhiZhe = prefabs[i++];
            PrefabList.Enemy.WuYaKongZhiZhe2 = prefabs[i++];
            PrefabList.Enemy.XieErJiaoTu = prefabs[i++];
            PrefabList.Enemy.XieErJiaoTu2 = prefabs[i++];
            PrefabList.Enemy.YouMing = prefabs[i++];
            PrefabList.Enemy.ZaDanMo = prefabs[i++];
            PrefabList.Enemy.ZhaoHuanJiaoTu = prefabs[i++];
            PrefabList.Enemy.ZhaoHuanJiaoTu2 = prefabs[i++];
            // This is the 51st read from the enemy array. If the folder holds fewer prefabs, one
            // of these reads throws IndexOutOfRangeException and Init stops there, before
            // IsInitSetting is set and before the config and data loads. Extra prefabs are simply
            // never assigned.
            PrefabList.Enemy.ZhuanDiMo = prefabs[i++];


            // Each LoadAll returns a fresh array that starts at index 0, so the cursor must be
            // reset before every folder. Otherwise reads would start past the first entries.
            i = 0;
            // Eleven boss prefabs are read here. GetResource maps them in this same order to keys
            // 100 through 110.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/Boss");
            PrefabList.Boss.BoLo = prefabs[i++];
            PrefabList.Boss.ErMoCuShi = prefabs[i++];
            PrefabList.Boss.FengKuangMoWan = prefabs[i++];
            PrefabList.Boss.FengNuMoWan = prefabs[i++];
            PrefabList.Boss.GangMu = prefabs[i++];
            PrefabList.Boss.HuiZhang = prefabs[i++];
            PrefabList.Boss.KuLouWan = prefabs[i++];
            PrefabList.Boss.MeiHuoMoWan = prefabs[i++];
            PrefabList.Boss.ShiMo = prefabs[i++];
            PrefabList.Boss.YuYanMoWan = prefabs[i++];
            PrefabList.Boss.ZenHenMoWan = prefabs[i++];

            i = 0;
            // The hero fields are read in this listed order, but GetResource uses its own key
            // order, for example key 200 is YeManRen, which is read here as the 17th entry. Keys
            // are tied to field names, not to array positions.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/Hero");
            PrefabList.Hero.AiDe = prefabs[i++];
            PrefabList.Hero.DeLuYi = prefabs[i++];
            PrefabList.Hero.FaShi = prefabs[i++];
            PrefabList.Hero.HuWeiDuiZhang = prefabs[i++];
            PrefabList.Hero.KaiEn = prefabs[i++];
            PrefabList.Hero.LieMoRen = prefabs[i++];
            PrefabList.Hero.MoNv = prefabs[i++];
            PrefabList.Hero.ShengJiaoJun = prefabs[i++];
            PrefabList.Hero.SiLinFaShi = prefabs[i++];
            PrefabList.Hero.TaiRuiEr = prefabs[i++];
            PrefabList.Hero.TianShi = prefabs[i++];
            PrefabList.Hero.WuSeng = prefabs[i++];
            PrefabList.Hero.WuYi = prefabs[i++];
            PrefabList.Hero.XiaoShanRen = prefabs[i++];
            PrefabList.Hero.YaMaXun = prefabs[i++];
            PrefabList.Hero.YaoJiShi = prefabs[i++];
            PrefabList.Hero.YeManRen = prefabs[i++];
            PrefabList.Hero.YinYuFaShi = prefabs[i++];
            PrefabList.Hero.ZhenZhang = prefabs[i++];
            PrefabList.Hero.ZhuBaoShanRen = prefabs[i++];

            i = 0;
            // Ten shell prefabs are read, one for each hero that has a Shell_ field. GetResource
            // gives them keys 300–309 in this same order.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/Shell");
            PrefabList.Shell.Shell_AiDe = prefabs[i++];
            PrefabList.Shell.Shell_FaShi = prefabs[i++];
            PrefabList.Shell.Shell_KaiEn = prefabs[i++];
            PrefabList.Shell.Shell_LieMoRen = prefabs[i++];
            PrefabList.Shell.Shell_MoNv = prefabs[i++];
            PrefabList.Shell.Shell_WuYi = prefabs[i++];
            PrefabList.Shell.Shell_XiaoShanRen = prefabs[i++];
            PrefabList.Shell.Shell_YaoJiShi = prefabs[i++];
            PrefabList.Shell.Shell_YinYuFaShi = prefabs[i++];
            PrefabList.Shell.Shell_ZhuBaoShanRen = prefabs[i++];

            i = 0;
            // Eight skill prefabs are read. Their keys in GetResource do not follow this order:
            // PowerUp, read fifth here, is key 400.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/Skill");
            PrefabList.Skill.Avatar = prefabs[i++];
            PrefabList.Skill.CritPowerUp = prefabs[i++];
            PrefabList.Skill.CritUp = prefabs[i++];
            PrefabList.Skill.OneKill = prefabs[i++];
            PrefabList.Skill.PowerUp = prefabs[i++];
            PrefabList.Skill.Slash = prefabs[i++];
            PrefabList.Skill.SpeedUp = prefabs[i++];
            PrefabList.Skill.SuperAttack = prefabs[i++];

            i = 0;
            // The effect list is not in name order. The twenty Hit_ entries come first, in the
            // same sequence as hero keys 200–219, followed by Death, DeathFairy, Hit, Slash and
            // Touch, so the folder's array must line up with exactly this layout.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/FX");
            PrefabList.FX.Hit_YeManRen = prefabs[i++];
            PrefabList.FX.Hit_LieMoRen = prefabs[i++];
            PrefabList.FX.Hit_XiaoShanRen = prefabs[i++];
            PrefabList.FX.Hit_FaShi = prefabs[i++];
            PrefabList.FX.Hit_TaiRuiEr = prefabs[i++];
            PrefabList.FX.Hit_WuSeng = prefabs[i++];
            PrefabList.FX.Hit_WuYi = prefabs[i++];
            PrefabList.FX.Hit_KaiEn = prefabs[i++];
            PrefabList.FX.Hit_ZhenZhang = prefabs[i++];
            PrefabList.FX.Hit_YaMaXun = prefabs[i++];
            PrefabList.FX.Hit_ShengJiaoJun = prefabs[i++];
            PrefabList.FX.Hit_YaoJiShi = prefabs[i++];
            PrefabList.FX.Hit_YinYuFaShi = prefabs[i++];
            PrefabList.FX.Hit_HuWeiDuiZhang = prefabs[i++];
            PrefabList.FX.Hit_DeLuYi = prefabs[i++];
            PrefabList.FX.Hit_ZhuBaoShanRen = prefabs[i++];
            PrefabList.FX.Hit_MoNv = prefabs[i++];
            PrefabList.FX.Hit_SiLinFaShi = prefabs[i++];
            PrefabList.FX.Hit_AiDe = prefabs[i++];
            PrefabList.FX.Hit_TianShi = prefabs[i++];
            PrefabList.FX.Death = prefabs[i++];
            PrefabList.FX.DeathFairy = prefabs[i++];
            PrefabList.FX.Hit = prefabs[i++];
            PrefabList.FX.Slash = prefabs[i++];
            PrefabList.FX.Touch = prefabs[i++];

            i = 0;
            // Nineteen UI prefabs are read. Only twelve of them have a key in GetResource. The
            // rest, such as HeroItem, LevelItem and RankItem, can only be reached through their
            // PrefabList.UI fields.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/UI");
            PrefabList.UI.ArtifactItem = prefabs[i++];
            PrefabList.UI.DataText = prefabs[i++];
            PrefabList.UI.EquipItem = prefabs[i++];
            PrefabList.UI.Gold = prefabs[i++];
            PrefabList.UI.HeroItem = prefabs[i++];
            PrefabList.UI.HeroSkillItem = prefabs[i++];
            PrefabList.UI.IconChip = prefabs[i++];
            PrefabList.UI.IconDiamond = prefabs[i++];
            PrefabList.UI.IconGold = prefabs[i++];
            PrefabList.UI.LevelItem = prefabs[i++];
            PrefabList.UI.LevelItemCenter = prefabs[i++];
            PrefabList.UI.ParamItem = prefabs[i++];
            PrefabList.UI.ParamItemLvUp = prefabs[i++];
            PrefabList.UI.RankItem = prefabs[i++];
            PrefabList.UI.SkillItem = prefabs[i++];
            PrefabList.UI.Soul = prefabs[i++];
            PrefabList.UI.TaskItem = prefabs[i++];
            PrefabList.UI.TeamHero = prefabs[i++];
            PrefabList.UI.TeamItem = prefabs[i++];

            i = 0;
            // Only two positions are read here. Any further prefabs in this folder are loaded but
            // not kept in any field.
            prefabs = Resources.LoadAll<GameObject>("Prefabs/Other");
            PrefabList.Other.Chest = prefabs[i++];
            PrefabList.Other.Fairy = prefabs[i++];

            i = 0;
            // Audio uses the same positional scheme, with its own array: eighteen UI clips, so the
            // folder's order must match these eighteen lines.
            AudioClip[] uiClips = Resources.LoadAll<AudioClip>("Audio/UI");
            AudioList.UI_Clcik = uiClips[i++];
            AudioList.UI_Close = uiClips[i++];
            AudioList.UI_CountDown = uiClips[i++];
            AudioList.UI_Enter = uiClips[i++];
            AudioList.UI_Equip = uiClips[i++];
            AudioList.UI_EquipLvUp = uiClips[i++];
            AudioList.UI_GetChip = uiClips[i++];
            AudioList.UI_GetDiamond = uiClips[i++];
            AudioList.UI_GetGold = uiClips[i++];
            AudioList.UI_Leave = uiClips[i++];
            AudioList.UI_LevelUp = uiClips[i++];
            AudioList.UI_Notice01 = uiClips[i++];
            AudioList.UI_Notice02 = uiClips[i++];
            AudioList.UI_Notice03 = uiClips[i++];
            AudioList.UI_OpenChest = uiClips[i++];
            AudioList.UI_ShowChest = uiClips[i++];
            AudioList.UI_ShowWin = uiClips[i++];
            AudioList.UI_Slide = uiClips[i++];

            i = 0;
            // Fifteen effect clips follow the same rule. The numbered Combo and Skill clips depend
            // on their folder order just as the prefabs do.
            AudioClip[] fxClips = Resources.LoadAll<AudioClip>("Audio/FX");
            AudioList.FX_ClickFairy = fxClips[i++];
            AudioList.FX_Combo1 = fxClips[i++];
            AudioList.FX_Combo2 = fxClips[i++];
            AudioList.FX_Combo3 = fxClips[i++];
            AudioList.FX_Combo4 = fxClips[i++];
            AudioList.FX_DeathBoss = fxClips[i++];
            AudioList.FX_DeathEnemy = fxClips[i++];
            AudioList.FX_DeathGoblin = fxClips[i++];
            AudioList.FX_DropGold = fxClips[i++];
            AudioList.FX_Hit = fxClips[i++];
            AudioList.FX_OneKill = fxClips[i++];
            AudioList.FX_Skill1 = fxClips[i++];
            AudioList.FX_Skill2 = fxClips[i++];
            AudioList.FX_Skill3 = fxClips[i++];
            AudioList.FX_Skill4 = fxClips[i++];

            // The prefabs and clips kept above stay referenced by static fields, so this call only
            // frees assets that nothing holds, such as extra entries loaded but not assigned. It
            // returns an AsyncOperation that is not awaited, so Init goes on while the unload
            // runs.
            Resources.UnloadUnusedAssets();

            // The flag is set before the config and data loads. If one of those calls throws, the
            // flag stays true and a later Init would not retry them.
            IsInitSetting = true;
            // Config comes first, before the saved data and language are loaded.
            Config.Instance = Persistence.LoadConfig();
            Data.LoadData();
            // GameStat.Stats is read from Data.Stats only after Data.LoadData has run, so moving
            // this line above LoadData would give it the value from before the load.
            GameStat.Stats = Data.Stats;
            // Language loading comes last, after config and data.
            Internation.LoadLanguage();
            Logger.INFO("加载游戏配置");
        }

    }

    /// <summary>
    /// Returns the stored prefab for a numeric key by reading the fields that Init assigned. It
    /// returns null for keys it does not know and for fields that are still unassigned, so callers
    /// must check for null before instantiating.
    /// </summary>
    public static GameObject GetResource(int key)
    {
        // Starting at null means any path that does not assign a prefab still returns null.
        GameObject prefab = null;
        // Keys are matched exactly, and case order inside the switch does not matter. This is why
        // bands like the skills can be listed out of numeric order.
        switch (key)
        {
            // 敌人预设
            case 1:
                // Enemy keys 1–30 are the base enemies and 31–50 are the variant fields ending in
                // 2, with Goblin alone at 51.
                prefab = PrefabList.Enemy.ChongNan;
                break;
            case 2:
                prefab = PrefabList.Enemy.DiXiaCiKe;
                break;
            case 3:
                prefab = PrefabList.Enemy.DiXiaShouWei;
                break;
            // Each variant key pairs with its base key: DiXiaShouWei is 3 and its variant is 31.
            // Ten base enemies have no variant, which leaves twenty variant keys from 31 to 50.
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
            // Goblin sits outside both runs at 51, while its field is read twelfth from the enemy
            // folder.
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
            // ZhuanDiMo is read last from the enemy folder but has key 8, filling the gap between
            // keys 7 and 9.
            case 8:
                prefab = PrefabList.Enemy.ZhuanDiMo;
                break;

            // BOSS预设
            case 100:
                // Bosses take 100–110 in the same order as they are read from the Boss folder.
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
                // Hero keys 200–219 follow their own order, which the Hit_ effect keys 710–729
                // repeat one for one.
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
                // Shell keys 300–309 follow the same order as the fields are read from the Shell
                // folder.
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
                // Skill keys run 400–407 but are listed out of order here. Key 400 is PowerUp and
                // 407 is SuperAttack.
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
                // UI keys run 500–511, and several loaded UI prefabs have no key at all.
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
                // Only two scene-object keys exist, 600 for Chest and 601 for Fairy. Any other 6xx
                // key falls to the default.
                prefab = PrefabList.Other.Chest;
                break;
            case 601:
                prefab = PrefabList.Other.Fairy;
                break;
            //特效预设
            case 700:
                // Effect keys 700–704 cover the shared effects, with 703 Hit listed after 704
                // DeathFairy. Keys 705–709 have no case.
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
            // A hero's hit effect key is its hero key plus 510. For example, hero 200 YeManRen
            // pairs with 710 Hit_YeManRen, and hero 219 TianShi pairs with 729.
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
                // This assignment keeps the return value null for any key without a case.
                prefab = null;
                // Only keys of 800 and above are logged. An unknown key below 800, such as 52, 111
                // or 730, returns null silently, while key 850 logs "Key:850 is not found".
                if (key >= 800)
                {
                    Debug.LogError(string.Format("Key:{0} is not found", key));
                }
                break;
        }
        // A single exit returns either the matched field's current value or null.
        return prefab;
    }
}
