/*
 * Holds the stage table and runs one stage at a time. Init loads all stages and the endless
 * factors once. LoadLevel returns a table stage or, past the end of the table, a cycled stage
 * whose numbers are scaled by the endless factors. Each frame Update advances the time limit,
 * detects the current enemy's death, pays out soul and gold, and picks the next spawn: a regular
 * enemy, at most one goblin per stage, or the boss once the soul quota would be met. A boss kill
 * or PassLevel unlocks the next stage and raises PassEvent, and NextLevel then loads it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 关卡信息
/// </summary>
public class LevelInfo
{	
	//对应的层数
	public int Layer; 
	//使用的场景
	public string SceneName;	
	//关卡时间限制
	public int TimeLimit;
	//已进行时间
	public float TimeOver;
	//要杀死的怪物数量
	public int SoulMax;
	//已杀怪物数量
	public int Souls;
	//离线收益 - 金币	
	public double GoldOffline;
	//离线收益 - DSP
	public double DSPOffline;
	//Boss的ID
	public int Boss;
	//怪物的生命值
	public double EnemyHP;
	//怪物金币奖励
	public double EnemyGolds;
	//怪物灵魂奖励
	public int EnemySouls;
	//怪物的大小
	public float EnemySize;	
	//Boss的生命值
	public double BossHP;
    //Boss金币奖励
    public double BossGolds;
    //Boss的大小
    public float BossSize;
	//哥布林出现概率
	public int GoblinChange;
	//哥布林持续时间
	public float GoblinDuring;
	//哥布林的生命值
	public double GoblingHp;
	//哥布林金币奖励
	public double GoblingGolds;
    //掉落物列表
    public List<DropItem> DropItems = new List<DropItem>();
	//敌人列表
	public List<byte> Enemys = new List<byte>();
	
	public LevelInfo()
	{
	}
		
	/// <summary>
	/// Copies the stage settings into a new object. Layer, TimeOver and Souls start at zero.
	/// DropItems and Enemys refer to the same lists as the source, so changing their contents
	/// changes both objects.
	/// </summary>
	public LevelInfo Copy()
	{
		return new LevelInfo()
		{
			SceneName = this.SceneName,
			TimeLimit = this.TimeLimit,
			SoulMax = this.SoulMax,
			GoldOffline = this.GoldOffline,
			DSPOffline = this.DSPOffline,
			DropItems = this.DropItems,
			Enemys = this.Enemys,
			Boss = this.Boss,
			EnemyHP = this.EnemyHP,
			EnemyGolds = this.EnemyGolds,
			EnemySouls = this.EnemySouls,
			EnemySize = this.EnemySize,
			BossHP = this.BossHP,
			BossGolds = this.BossGolds,
			BossSize = this.BossSize,
			GoblinChange = this.GoblinChange,
			GoblinDuring = this.GoblinDuring,
			GoblingHp = this.GoblingHp,
			GoblingGolds = this.GoblingGolds
		};
	}		
	
	/// <summary>
	/// Writes this level's scaled economy and HP values onto newLevel and returns it. newLevel
	/// keeps its own scene, time limit, soul quota, enemy list, boss and sizes. LoadLevel calls
	/// this on the scaled copy of the last table stage.
	/// </summary>
	public LevelInfo Paste(LevelInfo newLevel)
	{				
		//循环层数需要重置的数据
		newLevel.GoldOffline = this.GoldOffline;
		newLevel.DSPOffline = this.DSPOffline;
		newLevel.EnemyHP = this.EnemyHP;			
		newLevel.EnemyGolds = this.EnemyGolds;	
		newLevel.BossHP = this.BossHP;		
		newLevel.BossGolds = this.BossGolds;
		newLevel.GoblingHp = this.GoblingHp;		
		newLevel.GoblingGolds = this.GoblingGolds;				
		newLevel.DropItems = this.DropItems;
		return newLevel;
	}
	
	/// <summary>
	/// 关卡压力为Endless的power次方
	/// </summary>	
	public void AddEndless(LevelEndless end, int power)
	{
		// Each value is multiplied by its factor raised to power. With an EnemyHP factor of 1.5
		// and power 2, enemy HP grows by 2.25 times. Sizes, time limit and quota are not scaled.
		GoldOffline *= MathUtils.Pow(end.GoldOffline, power);
		DSPOffline *= MathUtils.Pow(end.DSPOffline, power);
		EnemyHP *= MathUtils.Pow(end.EnemyHP, power);		
		EnemyGolds *= MathUtils.Pow(end.EnemyGolds, power);
		BossHP *= MathUtils.Pow(end.BossHP, power);
		BossGolds *= MathUtils.Pow(end.BossGolds, power);
		GoblingHp *= MathUtils.Pow(end.GoblingHp, power);
		GoblingGolds *= MathUtils.Pow(end.GoblingGolds, power);
	}

	/// <summary>
	/// 重置
	/// </summary>
	public void Reset()
	{
		// Only progress is cleared; configured values stay as they are.
		TimeOver = 0;
		Souls = 0;
    }
}

/// <summary>
/// 关卡管理器
/// </summary>
public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Raised when a stage is cleared, either by a boss kill or by PassLevel; DelegateManager
    /// clears it when it wakes.
    /// </summary>
    public static PassEvent PassEvent;
    public static ShowChest ShowChest;

    //实例
    public static LevelManager Instance;

    //关卡列表
    public static List<LevelInfo> LevelList;   
    //无尽关卡
    private static LevelEndless Endless;

	//当前关卡
    public LevelInfo LevelCurrent;
    //当前敌人
    public Enemy EnemyCurrent;
    //游戏进行中
    public bool GamePlay;
    //游戏结束
    public bool GameOver;
	//下一次仙女出现时间量
	private float FairyTime = 0;
	//掉落数据
	private DropData DropData;
	//哥布林出现中
	private bool GoblinAppear;
	//哥布林持续时间
	public float GoblinTime;
    //启用无限关卡
    private bool isEndless;

    //配置数据
    private Config Cfg;

    //场景变化动画
    private Animation SceneAnim;
    //场景转换精灵
    private SpriteRenderer SceneSprite;
    private SpriteRenderer SceneBgSprite;
    //移动时的精灵
    private Transform PlayerIcon;

    //进入的关卡
	public static int LevelNumber = 1;
    
    /// <summary>
    /// 初始化关卡
    /// </summary>
    public static void Init()
    {
        // The loading runs only once, because LevelList is static and stays filled after the first
        // call.
        if (LevelList == null)
        {
            LevelList = Persistence.LoadAllLevel();
            Endless = Persistence.LoadLevelEndless();
            for (int i = 0; i < LevelList.Count; i++)
            {
                LevelInfo li = LevelList[i];
                List<DropItem> items = li.DropItems;
                // DropItems Change values are cumulative thresholds, so an item's own chance is
                // its threshold minus the previous one. Walking from the end lets RemoveAt run
                // without shifting entries not yet visited, and each comparison still sees the
                // original previous entry. Thresholds 100, 100, 300 drop the second item, whose
                // own chance is 0.
                for (int di = items.Count - 1; di >= 0; di--)
                {
                    DropItem info = items[di];
                    int pre = 0;
                    //一个掉落物前一级的掉率不是物品概率
                    if (di > 0)
                    {
                        //当前掉落物减掉前一级概率为实际概率
                        pre = items[di - 1].Change;
                    }
                    if (info.Change - pre <= 0)
                    {
						//	概率小于等于0则丢弃
						items.RemoveAt(di);
					}
				}
			}
		}
	}
	
	//---------------------------------------------------------
	
	/// <summary>
	/// 加载并生成相应层级的关卡
	/// layer从0开始
	/// </summary>
	/// <param name="layer">Layer.</param>
	public static LevelInfo LoadLevel(int layer)
	{
		LevelInfo level = null;
		// layer is 0-based. Inside the table, the stored LevelInfo itself is returned, so Reset
		// clears its progress in place.
		if (layer < LevelList.Count)
		{
			level = LevelList[layer];
		}
		else
		{
			// Past the table, the last stage is scaled by the endless factors to the power of how
			// far beyond it layer is, and the table is cycled for the layout. With 50 stages and
			// layer 52: stage 49 is scaled with power 3, stage 52 % 50 = 2 is copied, and the
			// scaled HP, gold, offline and drop values are pasted onto that copy.
			LevelInfo newLevel = LevelList[LevelList.Count - 1].Copy();
			newLevel.AddEndless(Endless, layer - (LevelList.Count - 1));
			level = LevelList[layer % LevelList.Count].Copy();			
			newLevel.Paste(level);
		}
		level.Reset ();
		return level;
	}
	
    // Use this for initialization
    void Start()
    {
        Init();
        Instance = this;
        Cfg = Config.Instance;
		// LevelNumber 0 marks a challenge stage built by ChallengeManager; any other value is a
		// 1-based table position.
		if(LevelNumber == 0)
		{
			LevelCurrent = ChallengeManager.CreateLevelInfo();
        }
        else
        {
			LevelCurrent = LoadLevel (LevelNumber - 1);
        }

		DropData = Persistence.LoadDrop ();
        SceneAnim = GameObject.Find("Scene").GetComponent<Animation>();
        SceneSprite = SceneAnim.transform.GetComponent<SpriteRenderer>();
        // The scene sprite is loaded from Resources under Scene/ plus SceneName.
        SceneSprite.sprite = Resources.Load<Sprite>("Scene/" + LevelCurrent.SceneName);
        SceneBgSprite = SceneSprite.transform.GetChild(0).GetComponent<SpriteRenderer>();
        SceneBgSprite.gameObject.SetActive(false);
        PlayerIcon = GameObject.Find("MainUI/Main/LevelBar/Player").transform;
        ResetFariy();
    }

    // Update is called once per frame
    void Update()
    {
        //游戏进行中
        if (GamePlay == false)
            return;
        //判定时间
        if (isEndless == false && LevelCurrent.TimeOver < LevelCurrent.TimeLimit)
        {
            // The clock stands still until the first-game guide flag is set.
            if (Data.UsersInfo.Guide_FirstGame)
                LevelCurrent.TimeOver += Time.deltaTime;
            // When the limit is passed, a challenge ends in failure. A normal stage instead
            // switches to endless mode with the clock pinned at the limit, and a visible boss is
            // hidden and replaced by a regular enemy. From then on every kill spawns a regular
            // enemy.
            if (LevelCurrent.TimeOver > LevelCurrent.TimeLimit)
            {
				if (LevelNumber == 0)
				{
					GameUI.Notice (Internation.GetProperty ("NoticeChaFailed").Replace ("\\n", "\n"));
					GamePlay = false;
					GameOver = true;
				}
				else
				{
					isEndless = true;
					LevelCurrent.TimeOver = LevelCurrent.TimeLimit;
					//进入无尽模式，不生成Boss	
					GameUI.Notice (Internation.GetProperty ("NoticeTimeUp").Replace("\\n","\n"));
					if (EnemyCurrent != null && EnemyCurrent.Type == EnemyType.Boss)
					{
						EnemyCurrent.SetVisible (false);
						EnemyCurrent = null;
					}
					if (EnemyCurrent == null)
					{
						GeneratEnemy ();
					}
				}				
            }
        }
        //判定当前怪物是否杀死，没有则自动生成

        if (EnemyCurrent != null && EnemyCurrent.HP <= 0)
        {
			// A challenge has only the boss, so any kill completes it.
			if (LevelNumber == 0)
			{	//	试炼
				ChallengeManager.Finish();
				GameUI.Notice(Internation.GetProperty("NoticeChaSuccess").Replace("\\n", "\n"));
				KillEnemy();
				GamePlay = false;
				GameOver = true;
			}
			else
			{
            //全部杀死，判定生成敌人还是Boss
            EnemyType et = EnemyCurrent.Type;
            KillEnemy();
            switch (et)
            {                
                case EnemyType.Goblin:
                case EnemyType.Guard:
                    //判断当前灵魂值是否大于层数灵魂要求
                    int soul = LevelCurrent.EnemySouls;
                    //如果有灵魂增量，则获得灵魂增加
                    if (GlobalState.PlayerState.SoulIncrease > 0)
                    {
                        // SoulIncrease is a fraction added on top and then truncated: EnemySouls 2
                        // with SoulIncrease 0.5 gives 3. Souls is not raised here, because GetSoul
                        // adds the same amount, so this check counts the kill in advance. Souls 7
                        // plus a gain of 3 against SoulMax 10 gives 10, which is not below 10, so
                        // the boss comes next.
                        soul += (int)(soul * GlobalState.PlayerState.SoulIncrease);
                    }
                    //-- 无限层级判定为true
                    if (isEndless == true || LevelCurrent.Souls + soul < LevelCurrent.SoulMax)
                    {
                        GeneratEnemy();
                    }
                    else
                    {
                        GenerateBoss();
                    }
                    break;                                    
                case EnemyType.Boss:
                    // Play stops until NextLevel. The unlock only ever moves forward, so replaying
                    // an earlier stage leaves LevelLayer as it is.
                    GamePlay = false;
                    //更新玩家当前解锁的关数
                    if (LevelNumber >= Data.UsersInfo.LevelLayer)
                    {
                        Data.UsersInfo.LevelLayer = LevelNumber + 1;
                        //统计 - 通过关卡
                        GameStat.PassLevel();
                    }
                    if (PassEvent != null) PassEvent();
                    break;
            }
			}
        }


        //生成仙女
        GenerateFairy();

        //哥布林判断
        if (GoblinTime > 0)
        {
            // When a goblin's time runs out it runs off instead of dying, so no gold or soul is
            // paid, and a regular enemy replaces it. GenerateGold sets GoblinTime to 0 on every
            // kill, so a goblin killed in time never reaches this point.
            GoblinTime -= Time.deltaTime;
            if (GoblinTime <= 0)
            {
                GoblinTime = 0;
                EnemyCurrent.RunAway();
                EnemyCurrent = null;
                //生成下一个怪物
                GeneratEnemy();
            }
        }
    }

    /// <summary>
    /// 获得灵魂
    /// </summary>
    public void GetSoul()
    {
        // Applies the same truncated SoulIncrease as Update's quota check and caps Souls at
        // SoulMax.
        int soul = LevelCurrent.EnemySouls;
        if (GlobalState.PlayerState.SoulIncrease > 0)
        {
            soul += (int)(soul * GlobalState.PlayerState.SoulIncrease);
        }
        LevelCurrent.Souls += soul;
        if (LevelCurrent.Souls > LevelCurrent.SoulMax)
            LevelCurrent.Souls = LevelCurrent.SoulMax;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
		// A challenge starts straight away with the boss.
		if (LevelNumber == 0)
		{
			GenerateBoss();
		}
		else
		{
        	GeneratEnemy();
        }
        GamePlay = true;

        if (Data.UsersInfo.Guide_FirstGame == false)
        {
            //新手
            GuideManager.Instance.BeginGuide(Guide.GuideType.FirstGame);
        }
    }

    /// <summary>
    /// 点击闯关按钮
    /// </summary>
    public void NextLevel()
    {                
        //循环层数增加
        LevelNumber++;
        //每一关初始哥布林时间
        GoblinAppear = false;
        isEndless = false;
        //之前的场景
        LevelInfo oLevel = LevelCurrent;
        //加载关卡
		LevelCurrent = LoadLevel (LevelNumber - 1);
        //重置仙女时间
        ResetFariy();        
        // GoblinAppear is already cleared at this point, so the new stage's first enemy may be a
        // goblin.
        GeneratEnemy();
        //场景变化时播放切换动画
        if (oLevel.SceneName != LevelCurrent.SceneName)
        {
            // The old sprite moves to the background renderer, so the ChangeScene animation has
            // both the old and the new scene to show.
            SceneBgSprite.sprite = SceneSprite.sprite;
            SceneSprite.sprite = Resources.Load<Sprite>("Scene/" + LevelCurrent.SceneName);
            SceneAnim.Play("ChangeScene");
        }
        
        // Progress, including a LevelLayer raised by the boss kill, is saved before play resumes.
        Data.SaveData();
        GamePlay = true;
    }

    /// <summary>
    /// 重置仙女
    /// </summary>
    public void ResetFariy()
    {
        //根据区间生成随机时间
        FairyTime = Random.Range(Cfg.FairyDuring.x, Cfg.FairyDuring.y);
    }

    /// <summary>
    /// 杀死当前敌人
    /// </summary>
    private void KillEnemy()
    {        
        // EnemyCurrent is cleared before the payouts; otherwise Update would see the same zero HP
        // next frame and pay again.
        Enemy tempEnemy = EnemyCurrent;
        EnemyCurrent = null;        
        //消失
        tempEnemy.SetVisible(false);
        //生成金币
        Vector3 v3 = tempEnemy.mTran.position;
        // The death effect is placed at y 0, directly below the enemy's x.
        v3.y = 0f;
        PoolManager.GetParticle(PrefabKey.FX.Death, v3, 3f);     
        AudioClip ac = null;
        switch (tempEnemy.Type)
        {
            case EnemyType.Guard:
                ac = AudioList.FX_DeathEnemy;
                break;
            case EnemyType.Goblin:
                ac = AudioList.FX_DeathGoblin;
                break;
            case EnemyType.Boss:
                ac = AudioList.FX_DeathBoss;
                break;
        }
        AudioManager.Play(ac, 1f);
        GenerateSoul(tempEnemy);
        GenerateGold(tempEnemy);
        //统计 - 杀怪
        GameStat.KillEnemy(tempEnemy);
    }

    /// <summary>
    /// 停止游戏
    /// </summary>
    public void StopGame()
    {
        GamePlay = false;       
        EnemyCurrent = null;
    }
    
    /// <summary>
    /// 生成敌人
    /// </summary>
    private void GeneratEnemy()
    {
        //1 - 100的几率
        if (GoblinAppear == false && Random.Range(1, 100) <= LevelCurrent.GoblinChange)
        {
            // Unity's integer Random.Range excludes its upper bound, so the roll is 1 to 99 and
            // GoblinChange works as a percentage. GoblinAppear allows one goblin per stage. The
            // goblin uses the regular enemy size and starts its escape timer.
            GameObject go = PoolManager.GetObject((int)PrefabKey.Enemy.Goblin);
            Enemy ne = go.GetComponent<Enemy>();
            ne.Type = EnemyType.Goblin;
            ne.Init();
            ne.Reset(LevelCurrent.GoblingHp, LevelCurrent.EnemySize);
            ne.ShowEnemy();
            GoblinTime = LevelCurrent.GoblinDuring;
            GoblinAppear = true;
        }
        else
        {
            // Regular enemies use a pool key picked uniformly from the stage's Enemys list.
            // Neither branch sets EnemyCurrent; ShowEnemy sets it once the slide-in ends.
            byte enemyKey = LevelCurrent.Enemys[Random.Range(0, LevelCurrent.Enemys.Count)];
            //取得对象池对象
            GameObject go = PoolManager.GetObject(enemyKey);
            Enemy ne = go.GetComponent<Enemy>();
            ne.Type = EnemyType.Guard;
            ne.Init();
            //重置怪物数据
            ne.Reset(LevelCurrent.EnemyHP, LevelCurrent.EnemySize);
            //显示怪物
            ne.ShowEnemy();
        }
    }

    /// <summary>
    /// 生成Boss
    /// </summary>
    private void GenerateBoss()
    {
        //取得对象池物体
        GameObject go = PoolManager.GetObject(LevelCurrent.Boss);
        // EnemyCurrent is set at once, but ShowEnemy clears it again until the boss finishes
        // sliding in.
        EnemyCurrent = go.GetComponent<Enemy>();
        EnemyCurrent.Type = EnemyType.Boss;
        EnemyCurrent.Init();
        EnemyCurrent.Reset(LevelCurrent.BossHP, LevelCurrent.BossSize);
        EnemyCurrent.ShowEnemy();
        GameUI.Notice("Boss");
    }

    /// <summary>
    /// 生成仙女
    /// </summary>
    private void GenerateFairy()
    {
        // FairyTime counts down only while it is positive. CreateFairy sets it to -1, which halts
        // the countdown until ResetFariy is called, as NextLevel does. A missed roll starts a new
        // random wait.
        if (FairyTime > 0)
        {
            FairyTime -= Time.deltaTime;
            if (FairyTime <= 0)
            {
                //概率产生仙女
                if (Random.Range(0, 100) <= Cfg.FairyChange)
                {
                    // The roll is 0 to 99 and is compared with <=, so FairyChange 30 succeeds on
                    // 31 of 100 rolls.
                    CreateFairy();
                }
                else
                {
                    ResetFariy();
                }
            }
        }
    }

    /// <summary>
    /// 产生仙女
    /// </summary>
    public void CreateFairy()
    {
        FairyTime = -1;
        GameObject go = PoolManager.GetObject(601);
        go.GetComponent<Fairy>().Init();
    }

    /// <summary>
    /// 生成宝箱打击结果
    /// </summary>
    public void GenerateChest(Transform chest)
    {
        //随机获得一个掉落结果
        DropInfo info = null;
		// Infos hold cumulative thresholds, and the first whose Change is at least the 0 to 99
		// roll is picked. Thresholds 40, 70 and 100 therefore split 41, 30 and 29 percent.
		int random = Random.Range(0, 100);
		for (int i = 0; i < DropData.Infos.Count; i++)
		{
			if (DropData.Infos[i].Change >= random)
			{
				info = DropData.Infos[i];
				break;
			}
		}
        //添加Buff结果
        SkillInfo skill = new SkillInfo();
        // Param and During are copied for every result, but the skill is only used for the buff
        // types; gold, chip and diamond set buff to false.
        skill.Param = info.Param;
        skill.During = info.During;
        bool buff = true;
        //随机道具掉落物
        switch (info.Type)
        {
            case DropInfo.DropType.Gold:
                buff = false;
                // Chest gold is Param times the stage's per-enemy gold, so it grows with the
                // stage.
                double gold = info.Param * LevelCurrent.EnemyGolds;
                Data.UsersInfo.Gold += gold;
                GameStat.GetGold(gold);
                break;
			case DropInfo.DropType.Chip:
				buff = false;
				Data.UsersInfo.Chip += (int)info.Param;
				GameStat.GetChip ((int)info.Param);
				break;
            case DropInfo.DropType.Diamond:
				buff = false;
                Data.UsersInfo.Diamond += (int)info.Param;
                GameStat.GetDiamond((int)info.Param);
                break;
            case DropInfo.DropType.Avatar:
                skill.ID = (int)PrefabKey.Skill.BuffAvatar;
                break;
            case DropInfo.DropType.CritPowerUp:
                skill.ID = (int)PrefabKey.Skill.BuffCritPowerUp;
                break;
            case DropInfo.DropType.CritUp:
                skill.ID = (int)PrefabKey.Skill.BuffCritUp;
                break;
            case DropInfo.DropType.PowerUp:
                skill.ID = (int)PrefabKey.Skill.BuffPowerUp;
                break;
            case DropInfo.DropType.SpeedUp:
                skill.ID = (int)PrefabKey.Skill.BuffSpeedUp;
                break;
        }
        //使用BUff
        if (buff)
        {
            // The buff borrows the icon of the player's skill with the same ID; with no match,
            // SpriteName stays as it was created.
            List<SkillInfo> skills = PlayerManager.PlayInfo.Skills;
            for (int i = 0; i < skills.Count; i++)
            {
                SkillInfo si = skills[i];
                if (si.ID == skill.ID)
                {
                    skill.SpriteName = si.SpriteName;
                    break;
                }
            }
            SkillManager.Instance.UseSkill(skill);
        }
        //播放结果UI动画
        if (ShowChest != null) ShowChest(chest, info);
        AudioManager.Play(AudioList.UI_Enter, 1f);
    }

    /// <summary>
    /// 生成金币
    /// </summary>
    private void GenerateGold(Enemy enemy)
    {        
        int number = 0;
        double value = 0;
        //重置哥布林时间
        GoblinTime = 0;
        switch (enemy.Type)
        {
            case EnemyType.Guard:
                // Coin counts are inclusive ranges, hence the +1 on the exclusive integer
                // Random.Range.
                number = Random.Range(Cfg.EnemyGoldMin, Cfg.EnemyGoldMax + 1);
                value = LevelCurrent.EnemyGolds;
                break;
            case EnemyType.Goblin:
                number = Random.Range(Cfg.GoblinGoldMin, Cfg.GoblinGoldMax + 1);
                value = LevelCurrent.GoblingGolds;
                break;
            case EnemyType.Boss:
                number = Random.Range(Cfg.BossGoldMin, Cfg.BossGoldMax + 1);
                value = LevelCurrent.BossGolds;
                break;
        }
        //金币增加
        if (GlobalState.PlayerState.GoldIncrease > 0)
        {
            // GoldIncrease is a fraction added on top, and the total is then split evenly.
            // BossGolds 1000 with GoldIncrease 0.2 and 6 coins gives 1200, or 200 per coin.
            value += value * GlobalState.PlayerState.GoldIncrease;
        }                
        //平分掉落金币到每一个金币上
        value = value / number;
        // The count is decremented before the test, so the body runs exactly number times.
        while ((number = number - 1) >= 0)
        {
            GameObject go = PoolManager.GetObject((int)PrefabKey.UI.Gold);
            go.GetComponent<DropGold>().Init(value, enemy.Pivot);
        }
        AudioManager.Play(AudioList.FX_DropGold, 1f);
    }

    /// <summary>
    /// 生成灵魂
    /// </summary>
    private void GenerateSoul(Enemy enemy)
    {
        // Bosses drop no soul. Other enemies send one from their position to the player icon on
        // the level bar, whose position is converted to world space with z flattened to 0.
        if (enemy.Type != EnemyType.Boss)
        {
            Vector3 targetPos = HUD.GetWorldPos(PlayerIcon);
            targetPos.z = 0;
            GameObject go = PoolManager.GetObject((int)PrefabKey.UI.Soul);
            go.GetComponent<DropSoul>().Init(enemy.mTran.position, targetPos);
        }
    }

    /// <summary>
    /// 生成掉落物
    /// </summary>
    /// <returns></returns>
    public DropItem GenerateDropItem()
    {        
        // Modifies LevelCurrent.DropItems in place. For a table stage that list belongs to
        // LevelList, and cycled copies share it too, so removals carry over to later visits.
        List<Equip> artifacts = EquipManager.ArtifactList;
        List<DropItem> items = LevelCurrent.DropItems;
        int total = 0;
        // Equip entries whose ItemID appears in ArtifactList are removed. Their share, the
        // difference between their Change and that of the entry before them in the list, is
        // collected in total.
        for (int di = items.Count - 1; di >= 0; di--)
        {
            DropItem info = items[di];
            if (info.Type == DropItem.DropType.Equip)
            {
                for (int u = 0, c = artifacts.Count; u < c; u++)
                {
                    if (artifacts[u].ID == info.ItemID)
                    {
                        if (di > 0)
                        {
                            total += info.Change - items[di - 1].Change;
                        }
                        else
                        {
                            total += info.Change;
                        }
                        items.RemoveAt(di);
						break;
					}
				}
			}
		}
		//如果总概率大于0
		if (total > 0)
		{			
			// The collected share is divided evenly with integer division and added to every
			// remaining threshold. The last threshold is then forced to 1000, so the roll below
			// always finds an entry.
			total /= items.Count;
			//平分概率到每个格子
			for (int di = items.Count - 1; di >= 0; di--)
			{
				items[di].Change += total;
			}
			//设置最后一个格子的概率为1000，防止小数问题
			items[items.Count - 1].Change = 1000;
		}
		
		DropItem item = null;
        // Rolls 0 to 999 and takes the first entry whose cumulative Change reaches the roll; the
        // result is null when none does.
        total = Random.Range(0, 1000);
		for (int di = 0; di < items.Count; di++)
		{
			DropItem info = items[di];
			if (info.Change >= total)
			{
				item = info;
				break;
			}
		} 	
        return item;
    }

    /// <summary>
    /// 获得金币压制倍数
    /// </summary>
    /// <returns></returns>
    public double GetGoldPower()
    {
        // Past the table, the gold multiplier is Endless.EnemyGolds raised to the number of stages
        // beyond it, the same exponent LoadLevel uses. With 50 stages, LevelNumber 53 gives power
        // 3.
        double power = 1;
        if (LevelNumber > LevelList.Count)
        {
            power = MathUtils.Pow(Endless.EnemyGolds, LevelNumber - LevelList.Count);
        }
        return power;
    }

    /// <summary>
    /// 获得芯片压制倍速
    /// </summary>
    /// <returns></returns>
    public double GetChipPower()
    {
        // Unlike gold, chips grow linearly: Endless.Chip times the number of stages beyond the
        // table, and 0 inside it.
        double power = 0;
        if (LevelNumber > LevelList.Count)
        {
            power = Endless.Chip * (LevelNumber - LevelList.Count);
        }
        return power;
    }

    /// <summary>
    /// 跳过关卡
    /// </summary>
    public void PassLevel()
    {
        //清除BOSS                
        if (EnemyCurrent != null)
        {
            // The enemy object is destroyed outright, not deactivated as KillEnemy does.
            DestroyImmediate(EnemyCurrent.gameObject);
        }
        EnemyCurrent = null;
        GamePlay = false;
        //更新玩家当前解锁的关数
        if (LevelNumber >= Data.UsersInfo.LevelLayer)
        {
            Data.UsersInfo.LevelLayer = LevelNumber + 1;
            //统计 - 通过关卡
            GameStat.PassLevel();
        }
        // Unlocks the next stage and raises PassEvent exactly as a boss kill does in Update, but
        // pays no gold or soul.
        if (PassEvent != null) PassEvent();
    }
}
