/*
 * Live combat stats and equipment for the player. Reset restores the base damage, crit and crit
 * damage. SetState feeds each equipped item into both the player and the global AddState.
 * GetSuitParam scores the equipped set.
 */
using System.Collections.Generic;

public class PlayerInfo
{
    public double Damage;
    public double Default_Damage;

    public int Crit;
    public int Default_Crit;

    public float CritDamage;
    public float Default_CritDamage;

    public float BossDMG;

    public AddState StatePlayer = new AddState(AddState.StateType.Player);
    public AddState StateGlobal = new AddState(AddState.StateType.Global);

    public Equip Weapon;
    public Equip Chest;
    public Equip Hat;
    public Equip Shoe;
    public List<SkillInfo> Skills;

    public void Reset()
    {
        StatePlayer.Reset();
        StateGlobal.Reset();

        // The Default_ fields keep the base values next to the live ones. Damage comes from the
        // level table through GetDMG.
        Default_Damage = Damage = PlayerManager.GetDMG(Data.UsersInfo.PlayerLevel);
        Default_Crit = Crit = PlayerManager.PlayData.InitCrit;
        Default_CritDamage = CritDamage = PlayerManager.PlayData.CritDamage;
        BossDMG = 0;
    }

    public void SetState()
    {
        if (Weapon != null)
        {
            StatePlayer.SetEquip(Weapon);
            StateGlobal.SetEquip(Weapon);
        }

        if (Chest != null)
        {
            StatePlayer.SetEquip(Chest);
            StateGlobal.SetEquip(Chest);
        }

        if (Hat != null)
        {
            StatePlayer.SetEquip(Hat);
            StateGlobal.SetEquip(Hat);
        }

        if (Shoe != null)
        {
            StatePlayer.SetEquip(Shoe);
            StateGlobal.SetEquip(Shoe);
        }
    }

    public float GetSuitParam()
    {
        int count = 0;

        if (Weapon != null) count += Weapon.Lv + 1;
        if (Chest != null) count += Chest.Lv + 1;
        if (Hat != null) count += Hat.Lv + 1;
        if (Shoe != null) count += Shoe.Lv + 1;

        // Each equipped item counts its Lv plus one. A Lv 4 weapon and a Lv 2 hat give 8 / 20 =
        // 0.4, and four Lv 4 items give 1.0.
        return count / 20.0f;
    }
}
