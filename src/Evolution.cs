/*
 * Evolution holds one prestige tier: the unlock level, player and hero damage bonuses, and the
 * chip and diamond rewards. EvolutionManager loads the tier table once and keeps the current tier
 * (EvolutionCount - 1) and the next tier (EvolutionCount). Evolute resets the user's progress,
 * grants the next tier's rewards, and recomputes both tiers. Tiers past the end of the table are
 * extrapolated from the last row plus EvoData's per-step increments.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Evolution
{
    [XmlAttribute("ll")]
    public int LockLv;
    [XmlAttribute("pd")]
    public float PlayerDMG;
    [XmlAttribute("hd")]
    public float HeroDMG;
    [XmlAttribute("cp")]
    public int Chip;
    [XmlAttribute("dd")]
    public int Diamond;

    public Evolution() { }

    public Evolution(int lv, float pd, float hd, int chip, int diamond)
    {
        LockLv = lv;
        PlayerDMG = pd;
        HeroDMG = hd;
        Chip = chip;
        Diamond = diamond;
    }
    public void Copy(Evolution evo)
    {
        this.LockLv = evo.LockLv;
        this.PlayerDMG = evo.PlayerDMG;
        this.HeroDMG = evo.HeroDMG;
        this.Chip = evo.Chip;
        this.Diamond = evo.Diamond;
    }
    /// <summary>
    /// Adds lv times EvoData's per-step values. For example, a last-row PlayerDMG of 2.0 with an
    /// increment of 0.5 and lv 3 gives 3.5.
    /// </summary>
    public void Add(EvolutionData evo, int lv)
    {
        this.LockLv += evo.LockLv * lv;
        this.PlayerDMG += evo.PlayerDMG * lv;
        this.HeroDMG += evo.HeroDMG * lv;
        this.Chip += evo.Chip * lv;
        this.Diamond += evo.Diamond * lv;
    }
}
public class EvolutionManager : MonoBehaviour
{
    public static EvolutionData EvoData;
    public static Evolution EvolutionNow;
    public static Evolution EvolutionNext;

    void Start()
    {
        Init();
    }

    /// <summary>
    /// EvolutionNow stays null while EvolutionCount is 0.
    /// </summary>
    public static void Init()
    {
        if (EvoData == null)
        {
            EvoData = Persistence.LoadEvolution();
            if (Data.UsersInfo.EvolutionCount > 0)
            {
                EvolutionNow = GetEvolution(Data.UsersInfo.EvolutionCount - 1);
            }
            EvolutionNext = GetEvolution(Data.UsersInfo.EvolutionCount);
        }
    }
    public static void Evolute()
    {
        Data.UserInfo info = Data.UsersInfo;
        info.EvolutionCount++;
        info.Gold = 0;
        // Rewards are read from EvolutionNext before it is recomputed below. Moving these lines
        // later would grant the following tier's reward instead.
        info.Chip += EvolutionNext.Chip;
        info.Diamond += EvolutionNext.Diamond;
        info.PlayerLevel = 1;
        info.SkillLv = new int[7];
        info.HerosLv = new int[20];
        info.LevelLayer = 1;
        info.SendHeros.Clear();
        EquipManager.ClearUsed();

        PlayerManager.PlayInfo = null;
        HeroManager.HeroInfoList = null;

        if (Data.UsersInfo.EvolutionCount > 0)
        {
            EvolutionNow = GetEvolution(Data.UsersInfo.EvolutionCount - 1);
        }
        EvolutionNext = GetEvolution(Data.UsersInfo.EvolutionCount);

        GameStat.Evolut();
    }
    /// <summary>
    /// Needs a non-empty table. With 5 rows and lv 7, row 4 is copied and lv becomes 7 - 4 = 3
    /// increments. A lv below the count returns the table row itself, not a copy.
    /// </summary>
    public static Evolution GetEvolution(int lv)
    {
        Evolution result = null;
        List<Evolution> evos = EvoData.Evolutions;
        if (lv < evos.Count)
        {
            result = evos[lv];
        }
        else
        {
            Evolution evo = evos[evos.Count - 1];
            lv -= evos.Count - 1;
            result = new Evolution();
            result.Copy(evo);
            result.Add(EvoData, lv);
        }
        return result;
    }
}
