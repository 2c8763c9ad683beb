/*
 * Static store for the equipment catalog and the user's owned equips, sorted into three lists.
 * EquipsBag holds unowned non-artifacts, EquipsUesd holds anything with an owner, and ArtifactList
 * holds unowned artifacts. Init builds these once from Persistence and Data.UsersInfo.Equips, and
 * SaveEquips flattens them back into ID/Lv/Owner records. MatchPlayer and MatchHero fill the
 * equipment slots by Owner. EquipPlayer, EquipHero and the Equip overloads add level stats into
 * the AddState objects of the player or hero. The lists are null until Init runs, so every other
 * method depends on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipManager : MonoBehaviour
{
    /// <summary>
    /// Catalog templates; the GetEquip overloads copy an entry from here and add user-specific Lv
    /// and Owner.
    /// </summary>
    public static List<Equip> EquipList;
    public static List<Equip> EquipsBag;
    /// <summary>
    /// Items whose Owner is not None: either OwnerType.Player or a hero's Index + 1.
    /// </summary>
    public static List<Equip> EquipsUesd;
    public static List<Equip> ArtifactList;

    void Start()
    {
        Init();
    }
    /// <summary>
    /// The null check on EquipList makes Init run once, even if Start is called from several
    /// instances. A rebuild needs EquipList set back to null.
    /// </summary>
    public static void Init()
    {
        if (EquipList != null)
        {
            return;
        }
        EquipList = Persistence.LoadEquips();
        List<Data.Equip> datas = Data.UsersInfo.Equips;
        EquipsBag = new List<Equip>();
        EquipsUesd = new List<Equip>();
        ArtifactList = new List<Equip>();
        for (int i = 0; i < datas.Count; i++)
        {
            Data.Equip data = datas[i];
            Equip equip = GetEquip(data);
            // The owner test comes first, so an artifact with an owner goes into EquipsUesd. Only
            // unowned artifacts reach ArtifactList.
            if (equip.Owner == (int)OwnerType.None)
            {
                if (equip.Type == EquipType.Artifact)
                {
                    ArtifactList.Add(equip);
                }
                else
                {
                    EquipsBag.Add(equip);
                }
            }
            else
            {
                EquipsUesd.Add(equip);
            }
        }
        Logger.INFO("初始化装备数据");
    }
    /// <summary>
    /// Replaces Data.UsersInfo.Equips with a new list holding bag, used and artifact items in that
    /// order. Init sorts them by Owner again on load.
    /// </summary>
    public static void SaveEquips()
    {
        List<Data.Equip> datas = new List<Data.Equip>();
        for(int i=0;i<EquipsBag.Count;i++)
        {
            Equip equip = EquipsBag[i];
            datas.Add(new Data.Equip(equip.ID, equip.Lv, equip.Owner));
        }
        for (int i = 0; i < EquipsUesd.Count; i++)
        {
            Equip equip = EquipsUesd[i];
            datas.Add(new Data.Equip(equip.ID, equip.Lv,equip.Owner));
        }
        for (int i = 0; i < ArtifactList.Count; i++)
        {
            Equip equip = ArtifactList[i];
            datas.Add(new Data.Equip(equip.ID, equip.Lv, equip.Owner));
        }
        Data.UsersInfo.Equips = datas;
    }
    /// <summary>
    /// There is no break, so with duplicate catalog IDs the last match wins. Returns null when no
    /// entry has the ID. data.Lv must be a valid index into Levels. The Levels list reference is
    /// shared, so every copy of an ID sees the same level rows.
    /// </summary>
    public static Equip GetEquip(Data.Equip data)
    {
        Equip result = null;
        for (int i = 0; i < EquipList.Count; i++)
        {
            Equip equip = EquipList[i];
              if(equip.ID==data.ID)
            {
                result = new Equip();
                result.ID = equip.ID;
                result.Icon = equip.Icon;
                result.Name = equip.Name;
                result.Type = equip.Type;
                result.Lv = data.Lv;
                result.Owner = data.Owner;
                result.Levels = equip.Levels;
                result.Level = equip.Levels[data.Lv];
            }    
        }
        return result;
    }
    /// <summary>
    /// Like the overload above, but it stops at the first match and always starts unowned.
    /// </summary>
    public static Equip GetEquip(int id,int lv)
    {
        Equip result = null;
        for (int i = 0; i < EquipList.Count; i++)
        {
            Equip equip = EquipList[i];
            if (equip.ID == id)
            {
                result = new Equip();
                result.ID = equip.ID;
                result.Icon = equip.Icon;
                result.Name = equip.Name;
                result.Type = equip.Type;
                result.Lv = lv;
                result.Owner = (int)OwnerType.None;
                result.Levels = equip.Levels;
                result.Level = equip.Levels[lv];
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Moves every owned item back to the bag with Owner set to None; Evolute calls this on
    /// evolution.
    /// </summary>
    public static void ClearUsed()
    {
        for (int i = 0; i < EquipsUesd.Count; i++)
        {
            Equip equip = EquipsUesd[i];
            equip.Owner = (int)OwnerType.None;
        }
        EquipsBag.AddRange(EquipsUesd);
        EquipsUesd.Clear();
    }
    /// <summary>
    /// Clears all four slots first so old pieces do not stay. If two owned items share a type, the
    /// later one wins. This only assigns slots; stats are added by EquipPlayer.
    /// </summary>
    public static void MatchPlayer(PlayerInfo player)
    {
        player.Shoe = player.Chest = player.Weapon = player.Hat = null;
        for (int i = 0; i < EquipsUesd.Count; i++)
        {
            Equip equip = EquipsUesd[i];
            if (equip.Owner == (int)OwnerType.Player)
            {
                switch (equip.Type)
                {
                    case EquipType.Weapon: player.Weapon = equip; break;
                    case EquipType.Chest: player.Chest = equip; break;
                    case EquipType.Hat: player.Hat = equip; break;
                    case EquipType.Shoe: player.Shoe = equip; break;
                }
            }
        }
    }
    /// <summary>
    /// Adds each filled slot's level, then a suit bonus only when all four slots are filled, then
    /// every artifact in ArtifactList. It only adds, so StatePlayer should be reset before calling
    /// it.
    /// </summary>
    public static void EquipPlayer(PlayerInfo player)
    {
        if (player.Weapon != null)
        {
            Equip(player, player.Weapon.Level);
        }
        if (player.Chest != null)
        {
            Equip(player, player.Chest.Level);
        }
        if (player.Hat != null)
        {
            Equip(player, player.Hat.Level);
        }
        if (player.Shoe != null)
        {
            Equip(player, player.Shoe.Level);
        }
        if(player.Weapon!=null&&player.Chest != null && player.Hat != null && player.Shoe != null)
        {
            Equip(player, Config.Instance.SuitParam*player.GetSuitParam());
        }
        for (int i = 0; i < ArtifactList.Count; i++)
        {
            Equip equip = ArtifactList[i];
            Equip(player,equip.Level);
        }
    }
    /// <summary>
    /// Only positive values are added. TeamDMG and TeamSpeed are ignored for the player.
    /// </summary>
    public static void Equip(PlayerInfo player, EquipLevel level)
    {
        if (level.Damge > 0)
        {
            player.StatePlayer.Damage += level.Damge;
        }
        if (level.DamageIncrease > 0)
        {
            player.StatePlayer.DamageIncrease += level.DamageIncrease;
        }
        if (level.Crit > 0)
        {
            player.StatePlayer.Crit += level.Crit;
        }
        if (level.CritDamage > 0)
        {
            player.StatePlayer.CritDamage += level.CritDamage;
        }
        if (level.BossDMG > 0)
        {
            player.StatePlayer.BossDMG += level.BossDMG;
        }
        if (level.SkillCD > 0)
        {
            player.StatePlayer.SkillCD += level.SkillCD;
        }
        if (level.SkillDuring > 0)
        {
            player.StatePlayer.SkillDuring += level.SkillDuring;
        }
        if (level.GoldIncrease > 0)
        {
            player.StatePlayer.GoldIncrease += level.GoldIncrease;
        }
        if (level.ChipIncrease > 0)
        {
            player.StatePlayer.ChipIncrease += level.ChipIncrease;
        }
        if (level.SoulIncrease > 0)
        {
            player.StatePlayer.SoulIncrease += level.SoulIncrease;
        }
    }
    /// <summary>
    /// Hero Index 0 matches owner value 1. Unlike MatchPlayer, this also adds each piece's stats at
    /// once, so calling EquipHero afterwards adds the piece levels a second time.
    /// </summary>
    public static void MatchHero(HeroInfo hero)
    {
        hero.Shoe = hero.Chest = hero.Weapon = hero.Hat = null;
        int owner = hero.Index + 1;
        for (int i = 0; i < EquipsUesd.Count; i++)
        {
            Equip equip = EquipsUesd[i];
            if (equip.Owner == owner)
            {
                switch (equip.Type)
                {
                    case EquipType.Weapon: hero.Weapon = equip;
                        Equip(hero, hero.Weapon.Level);
                        break;
                    case EquipType.Chest: hero.Chest = equip;
                        Equip(hero, hero.Chest.Level);
                        break;
                    case EquipType.Hat: hero.Hat = equip;
                        Equip(hero, hero.Hat.Level);
                        break;
                    case EquipType.Shoe: hero.Shoe = equip;
                        Equip(hero, hero.Shoe.Level);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Same slot and suit steps as EquipPlayer, but there is no artifact pass for heroes.
    /// </summary>
    public static void EquipHero(HeroInfo hero)
    {
        if (hero.Weapon != null)
        {
            Equip(hero, hero.Weapon.Level);
        }
        if (hero.Chest != null)
        {
            Equip(hero, hero.Chest.Level);
        }
        if (hero.Hat != null)
        {
            Equip(hero, hero.Hat.Level);
        }
        if (hero.Shoe != null)
        {
            Equip(hero, hero.Shoe.Level);
        }        
        if (hero.Weapon != null && hero.Chest != null && hero.Hat != null && hero.Shoe != null)
        {
            Equip(hero, Config.Instance.SuitParam * hero.GetSuitParam());
        }
    }
    /// <summary>
    /// TeamDMG and TeamSpeed feed StateHero's DamageIncrease and SpeedUp, while the gold, soul and
    /// chip bonuses go to hero.StatePlayer. The level's DamageIncrease, Crit, CritDamage and
    /// SkillCD are not used for heroes.
    /// </summary>
    public static void Equip(HeroInfo hero, EquipLevel level)
    {
        if (level.Damge > 0)
        {
            hero.StateHero.Damage += level.Damge;
        }
        if (level.TeamDMG > 0)
        {
            hero.StateHero.DamageIncrease += level.TeamDMG;
        }
        if (level.TeamSpeed > 0)
        {
            hero.StateHero.SpeedUp += level.TeamSpeed;
        }
        if (level.BossDMG > 0)
        {
            hero.StateHero.BossDMG += level.BossDMG;
        }
        if (level.GoldIncrease > 0)
        {
            hero.StatePlayer.GoldIncrease += level.GoldIncrease;
        }
        if (level.SoulIncrease > 0)
        {
            hero.StatePlayer.SoulIncrease += level.SoulIncrease;
        }
        if (level.ChipIncrease > 0)
        {
            hero.StatePlayer.ChipIncrease += level.ChipIncrease;
        }
    }
}
