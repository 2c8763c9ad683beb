/*
 * Timed power-up skills. A Skill component hides its object on first init; UseSkill loads KeepTime
 * from During and LastTime from CD, then calls the subclass StartSkill. Update counts KeepTime
 * down each frame and, when it reaches zero, calls EndSkill and hides the object. Subclasses
 * change player or hero stats in StartSkill and undo the same amount in EndSkill. A skill whose
 * During is 0 never reaches EndSkill, which fits the instant ones whose EndSkill is empty.
 */
using UnityEngine;
using Spine.Unity;

public abstract class Skill : MonoBehaviour
{
    public SkillInfo Info;
    protected GameObject mGo;
    protected Transform mTran;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        // mGo doubles as the done flag, so calling Init(info) before Start and then Start itself
        // hides the object only once.
        if (mGo == null)
        {
            mGo = gameObject;
            mTran = transform;

            mGo.SetActive(false);
        }
    }

    public void Init(SkillInfo info)
    {
        this.Info = info;

        Init();
    }

    private void Update()
    {
        // Info must be set before the first Update; at 60 frames per second, a During of 5 ends
        // after about 300 frames.
        if (Info.KeepTime > 0)
        {
            Info.KeepTime -= Time.deltaTime;
            if (Info.KeepTime <= 0)
            {
                Info.KeepTime = 0;
                EndSkill();
                mGo.SetActive(false);
            }
        }//显示道具的持续时间 else 永久拥有该道具
    }

    public void UseSkill()
    {
        Info.KeepTime = Info.During;
        // LastTime is set to the full cooldown here but is not counted down in this class.
        Info.LastTime = Info.CD;

        StartSkill();
    }
    public abstract void StartSkill();
    public abstract void EndSkill();
}
public class Avatar : Skill
{
    public override void StartSkill()
    {
        AvatarAI.Instance.Play((int)Info.Param);
        
    }

    public override void EndSkill()
    {
        AvatarAI.Instance.Stop();
    }
}
public class CritPowerUp : Skill
{
    public override void StartSkill()
    {
        PlayerManager.PlayInfo.CritDamage += Info.Param;
        PlayerCtl.Instance.CritPowerUp.SetActive(true);
    }

    public override void EndSkill()
    {
        PlayerManager.PlayInfo.CritDamage -= Info.Param;
        PlayerCtl.Instance.CritPowerUp.SetActive(false);
    }
}
public class CritUp : Skill
{
    public override void StartSkill()
    {
        // Param is truncated to int in both directions, so 5.7 adds and later removes 5, and Crit
        // returns to its old value.
        PlayerManager.PlayInfo.Crit += (int)Info.Param;
        PlayerCtl.Instance.CritUp.SetActive(true);
    }

    public override void EndSkill()
    {
        PlayerManager.PlayInfo.Crit -= (int)Info.Param;
        PlayerCtl.Instance.CritUp.SetActive(false);
    }
}
public class OneKill : Skill
{
    public override void StartSkill()
    {
        if (LevelManager.Instance.EnemyCurrent)
        {
            PlayerCtl.Instance.OneKill();

            GameStat.OneKillCount();
        }
    }

    public override void EndSkill() { }
}
public class PowerUp : Skill
{
    public override void StartSkill()
    {
        // The bonus scales from Default_Damage: 100 with Param 2 adds 200. The end subtracts the
        // same product, which restores Damage only if Default_Damage has not changed in the
        // meantime.
        PlayerManager.PlayInfo.Damage += PlayerManager.PlayInfo.Default_Damage * Info.Param;

        PlayerCtl.Instance.Weapon.SetColor(ColorTool.Red);
    }

    public override void EndSkill()
    {
        PlayerManager.PlayInfo.Damage -= PlayerManager.PlayInfo.Default_Damage * Info.Param;

        PlayerCtl.Instance.Weapon.SetColor(ColorTool.White);
    }
}
public class Slash : Skill
{
    public override void StartSkill()
    {
            PlayerCtl.Instance.Slash((int)Info.Param);
    }

    public override void EndSkill() { }
}
public class SpeedUp : Skill
{
    public override void StartSkill()
    {
        // Start and end each walk the SendHeros array as it stands at that moment, and
        // SetAttackDuring recomputes attack timing after each SpeedUp change.
        HeroAI[] heroAI = HeroManager.Instance.SendHeros;

        //所有英雄加速
        for (int i = 0; i < heroAI.Length; i++)
        {
            HeroInfo info = heroAI[i].Info;
            info.SpeedUp += Info.Param;
            info.SetAttackDuring();
        }

        PlayerCtl.Instance.SpeedUp.SetActive(true);
    }

    public override void EndSkill()
    {
        HeroAI[] heroAI = HeroManager.Instance.SendHeros;

        //所有英雄恢复速度
        for (int i = 0; i < heroAI.Length; i++)
        {
            HeroInfo info = heroAI[i].Info;
            info.SpeedUp -= Info.Param;
            info.SetAttackDuring();
        }

        PlayerCtl.Instance.SpeedUp.SetActive(false);
    }
}
public class SuperAttack : Skill
{
    public override void StartSkill()
    {
        PlayerCtl.Instance.SetSuperAttack(true, (int)Info.Param);
    }

    public override void EndSkill()
    {
        PlayerCtl.Instance.SetSuperAttack(false, 0);
    }
}
