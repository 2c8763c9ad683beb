/*
 * Controls the player character. Each frame it reads new touches and turns a touch on a "Touch"
 * collider into a combo attack, or a touch on a "Fairy" collider into HitFairy. It also restores
 * idle, drains the DPS readout and shakes the camera. In super-attack mode, set by SetSuperAttack,
 * the held button attacks repeatedly. Slash blocks input until the skeleton event deals the skill
 * damage.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class PlayerCtl : MonoBehaviour
{
    private const float OffsetMin = 0.3f;
    private const float OffsetMax = 0.7f;

    private const string IDLE = "DaiJi";
    private const string ATTACK = "GongJi";
    private const string ZHANGSHA = "ZhangSha";
    private const string TRAIL = "animation";

    /// <summary>
    /// Raised after damaging hits by this class and by AvatarAI. It passes the enemy's HUD, whether
    /// the hit counts as critical, and the damage.
    /// </summary>
    public static AttackEvent AttackEvent;
    public static PlayerCtl Instance;
    private LevelManager LevelMgr;
    private PlayerData PlayData;
    private PlayerInfo PlayInfo;

    private SkeletonAnimation anim;
    private SkeletonAnimation[] WeaponTrails;
    private SkeletonAnimation animOK;
    public iTween.EaseType EaseType = iTween.EaseType.linear;

    private int AttackIndex;
    private int ComboMax;
    private int SlashPower;

    public double DPS;
    private double TotalDPS;

    /// <summary>
    /// Input runs only when both flags are true. Slash clears canTouch, and the slash event
    /// restores it.
    /// </summary>
    public bool canTouch = true;
    public bool canTouch2 = true;
    private bool isSuperAttack;
    private bool KeepSuperAttack;

    private float AttackRate;
    private float LastTime;

    public Slot Weapon;

    public GameObject CritUp;
    public GameObject SpeedUp;
    public GameObject CritPowerUp;

    // 暴击概率倍数
    public int CritRandom = 100;

    // 震屏
    public float ShakeTime;
    public float ShakeDuring = 0.4f;
    public float ShakeStrength = 0.1f;
    private Vector3 DefaultPos = new Vector3(0, 0, -10);
    private Vector3 DeltaPos;
    private Transform MainCamera;

    // 战斗开始
    private void Start()
    {
        Instance = this;
        LevelMgr = LevelManager.Instance;
        PlayData = PlayerManager.PlayData;
        PlayInfo = PlayerManager.PlayInfo;

        anim = GetComponent<SkeletonAnimation>();
        // The trail count is fixed at five, so the object needs at least five children with a
        // SkeletonAnimation, and the combo runs from 1 to 5.
        WeaponTrails = new SkeletonAnimation[5];
        for (int i = 0; i < WeaponTrails.Length; i++)
        {
            WeaponTrails[i] = transform.GetChild(i).GetComponent<SkeletonAnimation>();
        }
        ComboMax = WeaponTrails.Length;

        animOK = GameObject.Find("OneKeyKill").GetComponent<SkeletonAnimation>();

        MainCamera = Camera.main.transform;

        CritUp = transform.Find("Fx/CritUp").gameObject;
        SpeedUp = transform.Find("Fx/SpeedUp").gameObject;
        CritPowerUp = transform.Find("Fx/CritPowerUp").gameObject;

        Weapon = anim.skeleton.FindSlot("WuQi");
        anim.state.Event += Event;
    }

    // 战斗刷新
    private void Update()
    {
        TouchHandle();
        Shake();

        // When track 0 has no current entry, the idle loop is started.
        TrackEntry state = anim.state.GetCurrent(0);
        if (state == null)
        {
            anim.state.SetAnimation(0, IDLE, true);
        }

        if (DPS > 0)
        {
            // DPS equals TotalDPS right after each hit, so this drains it to zero in one second; a
            // 300 hit drains at 300 per second.
            DPS -= TotalDPS * Time.deltaTime;
            if (DPS < 0)
            {
                DPS = 0;
            }
        }
    }

    #region 点击拍苍蝇
    private void TouchHandle()
    {
        if (!canTouch || !canTouch2) return;

        // 开大
        if (isSuperAttack)
        {
            // In super-attack mode, taps are handled only by SuperAttack.
            SuperAttack();
            return;
        }

        if (Input.touchCount >= 1)
        {
            // Only the first two touches are read, and only in their Began phase, so a held finger
            // attacks once.
            for (int i = 0; i < 2 && i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    Touch(touch.position);
                }
            }
        }
    }

    private void Touch(Vector3 touchPosition)
    {
        Ray touchRay = Camera.main.ScreenPointToRay(touchPosition);
        RaycastHit2D hit = Physics2D.GetRayIntersection(touchRay, 1000f, Layer.TouchMask);
        if (hit.transform != null)
        {
            GameObject target = hit.transform.gameObject;
            if (target.CompareTag("Touch"))
            {
                Vector3 touchWorld = Camera.main.ScreenToWorldPoint(touchPosition);
                touchWorld.z = 0;
                // The hit effect lands 0.3 to 0.7 units off the touch on each axis, with each sign
                // picked at random.
                touchWorld.x += Random.Range(OffsetMin, OffsetMax) * (Random.Range(0, 2) == 0 ? 1 : -1);
                touchWorld.y += Random.Range(OffsetMin, OffsetMax) * (Random.Range(0, 2) == 0 ? 1 : -1);
                PoolManager.GetParticle(PrefabKey.FX.Touch, touchWorld, 1);
                Attack();
                GameStat.Click();
            }
            else if (target.CompareTag("Fairy"))
            {
                target.GetComponent<Fairy>().HitFairy();
                GameStat.Click();
            }
        }
    }

    private void TouchFairy(Vector3 touchPosition)
    {
        Ray touchRay = Camera.main.ScreenPointToRay(touchPosition); RaycastHit2D hit = Physics2D.GetRayIntersection(touchRay, 1000f, Layer.TouchMask);
        if (hit.transform != null)
        {
            GameObject target = hit.transform.gameObject;
            if (target.CompareTag("Fairy"))
            {
                target.GetComponent<Fairy>().HitFairy();
                GameStat.Click();
            }
        }
    }
    #endregion

    #region 玩家攻击
    // 普通攻击
    public void Attack()
    {
        // The pre-increment wraps after ComboMax, giving 1 to 5 and then 1 again. The index
        // completes the animation name, "GongJi1" to "GongJi5", and picks trail index minus one.
        if (++AttackIndex > ComboMax)
        {
            AttackIndex = 1;
        }

        anim.state.SetAnimation(0, ATTACK + AttackIndex, false);
        WeaponTrails[AttackIndex - 1].state.SetAnimation(0, TRAIL, false);

        // 攻击敌人
        if (LevelMgr.EnemyCurrent != null)
        {
            double damage = PlayInfo.Damage;

            // With CritRandom at 100 the roll is 0 to 99, so a Crit of 30 under CritMax crits 30%
            // of the time.
            bool isCrit = Random.Range(0, CritRandom) < Mathf.Clamp(PlayInfo.Crit, 0, PlayData.CritMax);
            if (isCrit)
            {
                // A crit adds Damage times CritDamage to the base. Damage 100 and CritDamage 2
                // give 300, and a BossDMG of 0.5 against a boss then makes 450.
                damage += PlayInfo.Damage * PlayInfo.CritDamage;
            }

            if (LevelMgr.EnemyCurrent.Type == EnemyType.Boss && PlayInfo.BossDMG > 0)
            {
                damage += damage * PlayInfo.BossDMG;
            }

            LevelMgr.EnemyCurrent.ToHurt(damage);
            TotalDPS = DPS += damage;
            GameStat.Damage(damage);

            // The current enemy is read again after ToHurt, so the event is skipped when no enemy
            // is current after the hit.
            if (AttackEvent != null && LevelMgr.EnemyCurrent != null)
            {
                AttackEvent(LevelMgr.EnemyCurrent.HUD, isCrit, damage);
            }
        }

        AudioClip clip = null;
        switch (AttackIndex)
        {
            case 1: clip = AudioList.FX_Combo1; break;
            case 2: clip = AudioList.FX_Combo2; break;
            case 3: clip = AudioList.FX_Combo3; break;
            // Combo steps 2 and 4 share one clip.
            case 4: clip = AudioList.FX_Combo2; break;
            case 5: clip = AudioList.FX_Combo4; break;
        }
        AudioManager.Play(clip, 1);
    }

    // 开大
    private void SuperAttack()
    {
        // A press also tries once to hit a fairy at the pointer.
        if (Input.GetMouseButtonDown(0))
        {
            KeepSuperAttack = true;
            TouchFairy(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            KeepSuperAttack = false;
        }

        // While the button stays held, an attack fires every AttackRate seconds, and the timer is
        // reset before each attack.
        if (KeepSuperAttack)
        {
            LastTime -= Time.deltaTime;
            if (LastTime <= 0)
            {
                LastTime = AttackRate;
                Attack();
            }
        }
    }

    // 秒杀当前敌人
    public void OneKill()
    {
        if (LevelMgr.EnemyCurrent != null)
        {
            // The damage equals the enemy's remaining HP. It is reported as critical but is not
            // added to DPS.
            double damage = LevelMgr.EnemyCurrent.HP;
            LevelMgr.EnemyCurrent.ToHurt(damage);

            animOK.state.SetAnimation(0, ATTACK, false);

            AudioManager.Play(AudioList.FX_OneKill, 1);

            if (AttackEvent != null && LevelMgr.EnemyCurrent != null)
            {
                AttackEvent(LevelMgr.EnemyCurrent.HUD, true, damage);
            }
        }
    }

    public void SetSuperAttack(bool used, int count)
    {
        isSuperAttack = used;
        if (isSuperAttack)
        {
            // Count 10 gives one attack every 0.1 s. Turning the mode off leaves the rate
            // unchanged.
            AttackRate = 1f / count;
            LastTime = AttackRate;
        }
    }

    // 千斤闸
    public void Slash(int power)
    {
        SlashPower = power;

        anim.state.SetAnimation(0, ZHANGSHA, false);
        canTouch = false;
    }

    private void Complete(Spine.AnimationState state, int trackIndex, int loopCount)
    {

    }

    private void Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // This runs for every skeleton event, but it deals damage only when the animation state's
        // string form equals ZHANGSHA. Touch input comes back only through this branch.
        if (state.ToString() == ZHANGSHA)
        {
            PoolManager.GetParticle(PrefabKey.FX.Slash, transform.position, 5);

            if (LevelMgr.EnemyCurrent != null)
            {
                // Slash damage is Damage times power: 100 × 5 gives 500, and the boss bonus
                // applies after that. The hit always counts as critical.
                double damage = PlayInfo.Damage * SlashPower;

                if (LevelMgr.EnemyCurrent.Type == EnemyType.Boss && PlayInfo.BossDMG > 0)
                {
                    damage += damage * PlayInfo.BossDMG;
                }

                LevelMgr.EnemyCurrent.ToHurt(damage);
                TotalDPS = DPS += damage;
                GameStat.Damage(damage);

                if (AttackEvent != null && LevelMgr.EnemyCurrent != null)
                {
                    AttackEvent(LevelMgr.EnemyCurrent.HUD, true, damage);
                }
            }

            ForceShake();
            canTouch = true;
        }
    }
    #endregion

    #region 摄像机震屏
    #region Method
    public void ForceShake()
    {
        // This restarts the shake at ShakeDuring seconds, even if a shake is already running.
        ShakeTime = ShakeDuring;
    }

    private void Shake()
    {
        if (ShakeTime > 0)
        {
            ShakeTime -= Time.deltaTime;
            // The camera snaps back to DefaultPos each frame before a fresh random offset of up to
            // ShakeStrength. Offsets therefore never add up, and the last frame ends exactly on
            // DefaultPos.
            MainCamera.position = DefaultPos;
            if (ShakeTime > 0)
            {
                DeltaPos = Random.insideUnitCircle * ShakeStrength;
                DeltaPos.z = 0;
                MainCamera.position += DeltaPos;
            }
        }
    }
    #endregion
    #endregion
}
