/*
 * Runs an automatic clone attacker. Start hides the clone until Play sets an attack interval and
 * shows it, and from then on Update strikes the current enemy whenever the interval runs out. Each
 * strike steps through numbered attack animations and one weapon-trail child per step. Damage
 * comes from the shared PlayerInfo stats, goes to the enemy's ToHurt and is reported through
 * PlayerCtl's static AttackEvent. DPS is a readout that jumps by each hit and then drains to zero
 * within one second.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class AvatarAI : MonoBehaviour
{
    private const string ATTACK = "GongJi";
    private const string TRAIL = "animation";

    public static AvatarAI Instance;
    private LevelManager LevelMgr;
    private PlayerData PlayData;
    private PlayerInfo PlayInfo;

    private SkeletonAnimation anim;
    private SkeletonAnimation[] WeaponTrails;
    public Color AvatarColor;

    private int AttackIndex;
    private int ComboMax;

    private float AttackRate;
    private float LastTime;

    // 分身攻击表现
    public double DPS;
    private double TotalDPS;

    // 战斗开始
    private void Start()
    {
        Instance = this;
        LevelMgr = LevelManager.Instance;
        PlayData = PlayerManager.PlayData;
        PlayInfo = PlayerManager.PlayInfo;

        anim = GetComponent<SkeletonAnimation>();
        // There is one trail per child transform, so every child needs a SkeletonAnimation, and
        // the child count sets the combo length.
        WeaponTrails = new SkeletonAnimation[transform.childCount];
        for (int i = 0; i < WeaponTrails.Length; i++)
        {
            WeaponTrails[i] = transform.GetChild(i).GetComponent<SkeletonAnimation>();
        }
        ComboMax = WeaponTrails.Length;

        var slots = anim.skeleton.Slots;
        for (int i = 0; i < slots.Count; i++)
        {
            slots.Items[i].SetColor(AvatarColor);
        }

        gameObject.SetActive(false);
    }

    public void Play(int count)
    {
        // This is the number of seconds between hits: count 4 gives 0.25 s. The first hit lands
        // one full interval after Play.
        AttackRate = 1f / count;
        LastTime = AttackRate;
        gameObject.SetActive(true);
    }

    public void Stop()
    {
        TotalDPS = DPS = 0;

        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    // 战斗刷新
    private void Update()
    {
        LastTime -= Time.deltaTime;
        if (LastTime <= 0)
        {
            Attack();
        }

        if (DPS > 0)
        {
            // After each hit TotalDPS equals DPS, so this drains it linearly to zero in one
            // second; a 100 hit drains at 100 per second.
            DPS -= TotalDPS * Time.deltaTime;
            if (DPS < 0)
            {
                DPS = 0;
            }
        }
    }

    private void Attack()
    {
        if (++AttackIndex > ComboMax)
        {
            AttackIndex = 1;
        }

        anim.state.SetAnimation(0, ATTACK + AttackIndex, false);
        WeaponTrails[AttackIndex - 1].state.SetAnimation(0, TRAIL, false);

        LastTime = AttackRate;

        // 攻击敌人
        if (LevelMgr.EnemyCurrent != null)
        {
            double damage = PlayInfo.Damage;

            // Random.Range over ints yields 0 to 99, so a Crit of 25, clamped to CritMax, crits
            // 25% of the time. Here a crit replaces damage with Damage times CritDamage.
            bool isCrit = Random.Range(0, 100) < Mathf.Clamp(PlayInfo.Crit, 0, PlayData.CritMax);
            if (isCrit)
            {
                damage = PlayInfo.Damage * PlayInfo.CritDamage;
            }

            if (LevelMgr.EnemyCurrent.Type == EnemyType.Boss && PlayInfo.BossDMG > 0)
            {
                damage += damage * PlayInfo.BossDMG;
            }

            LevelMgr.EnemyCurrent.ToHurt(damage);
            TotalDPS = DPS += damage;

            if (PlayerCtl.AttackEvent != null && LevelMgr.EnemyCurrent != null)
            {
                PlayerCtl.AttackEvent(LevelMgr.EnemyCurrent.HUD, isCrit, damage);
            }
        }
    }
}
