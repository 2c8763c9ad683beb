/*
 * Drives one hero in battle: a countdown on its HeroInfo starts the attack animation, and a Spine
 * animation event deals the damage. Init must run before Update, which relies on Info, anim and
 * LevelMgr set there. When the event fires, a hero with no shell type hurts the current enemy
 * directly. Otherwise a pooled projectile is launched, and it calls AttackRange on impact. An idle
 * loop is restarted whenever track 0 has no animation.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class HeroAI : MonoBehaviour
{
    //动画
    public SkeletonAnimation anim;
    private const string IDLE = "DaiJi";
    private const string ATTACK = "GongJi";

    //数据
    public HeroInfo Info;

    public PrefabKey.Shell Shell;
    public PrefabKey.FX Fx;
    public Transform AttackPoint;
    public AudioClip AttackClip;

    private LevelManager LevelMgr;

    public void Init(HeroInfo info)
    {
        Info = info;
        // Starting with a full interval delays the first attack by one AttackDuring.
        Info.AttackCD = Info.AttackDuring;

        anim = GetComponent<SkeletonAnimation>();
        // The handler reacts to every event this skeleton raises, so each event key in an
        // animation produces one hit or one projectile.
        anim.state.Event += Event;
        AttackPoint = transform.Find("AttackPoint");

        LevelMgr = LevelManager.Instance;
    }

    void Update()
    {
        //计算攻击时间
        Info.AttackCD -= Time.deltaTime;
        if (Info.AttackCD <= 0)
        {
            // The timer restarts even when there is no enemy or the guide is helping, so skipped
            // attacks do not pile up.
            Info.AttackCD = Info.AttackDuring;
            if (LevelMgr.EnemyCurrent != null && !GuideManager.Instance.Helping)
            {
                //执行一次动画
                anim.state.SetAnimation(0, ATTACK, false);
                if (AttackClip != null)
                {
                    AudioManager.Play(AttackClip);
                }
            }
        }
        TrackEntry track = anim.state.GetCurrent(0);
        if (track == null)
        {
            //切换待机
            anim.state.SetAnimation(0, IDLE, true);
        }
    }

    private void Attack()
    {
        Enemy enemy = LevelMgr.EnemyCurrent;
        if (enemy != null && enemy.HP > 0)
        {
            double damage = Info.Damage;
            //计算伤害
            if (enemy.Type == EnemyType.Boss && Info.BossDMG > 0)
            {
                // BossDMG is a fraction added on top: damage 200 with BossDMG 0.5 gives 300
                // against a boss.
                damage = damage + damage * Info.BossDMG;
            }
            enemy.ToHurtNoAnim(damage, Fx, Vector2.zero);
        }
    }

    public void AttackRange(Vector2 pos)
    {
        Enemy enemy = LevelMgr.EnemyCurrent;
        if (enemy != null && enemy.HP > 0)
        {
            double damage = Info.Damage;
            //计算伤害
            if (enemy.Type == EnemyType.Boss && Info.BossDMG > 0)
            {
                damage = damage + damage * Info.BossDMG;
            }
            LevelMgr.EnemyCurrent.ToHurtNoAnim(damage, Fx, pos);
        }
    }

    private void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (Shell == PrefabKey.Shell.None)
        {
            Attack();
        }
        else
        {
            // The shell type's numeric value doubles as the pool key.
            GameObject go = PoolManager.GetObject((int)Shell);
            if (AttackPoint)
            {
                go.transform.position = AttackPoint.position;
            }
            else
            {
                go.transform.position = transform.position;
            }
            go.SetActive(true);
            go.GetComponent<Shell>().ToFly(this);
        }
    }
}
