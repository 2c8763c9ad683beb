/*
 * Drives one pooled enemy on screen. Init caches its components once, Reset sets HP and scale, and
 * ShowEnemy slides the enemy in from the right before it becomes LevelManager's current enemy.
 * Damage comes through ToHurt or ToHurtNoAnim, which both clamp HP at zero and spawn a hit
 * particle. LevelManager watches HP and removes the enemy when it reaches zero. Goblins leave
 * through RunAway instead. Colliders tagged Shell that touch the enemy trigger that shell's
 * Attack.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public enum EnemyType
{
	/// <summary>
	/// Values start at 1, so Goblin is 2 and Boss is 3.
	/// </summary>
	Guard = 1, //守卫
	Goblin, //哥布林
	Boss //Boss
}

//敌人
public class Enemy : MonoBehaviour
{
    //动画名称
    private const string Idle = "DaiJi";
    private const string Hurt = "BeiGongJi";
    private const string Run = "PaoBu";
    
    public Transform mTran; //本身的坐标    
    public Transform Pivot;
    public Transform HUD;

    //动画
    private SkeletonAnimation Anim;

    //碰撞组件
    private PolygonCollider2D Collider;
	private Vector2 center;
	private Vector2 size;
	
	//当前生命值
	public double HP = 0;

    //生命值上限
    public double HPMax = 0;

    //敌人类型
    public EnemyType Type = EnemyType.Guard;

	public string Name;
	
    public void Init () 
	{
        // Component lookups are cached only on the first call; a pooled enemy that is reused skips
        // this block. GetHitPos takes the collider bounds anew, as the enemy moves and is rescaled.
        if (mTran == null)
        {
            mTran = transform;			
			Anim = mTran.GetComponent<SkeletonAnimation>();
			Collider = mTran.GetComponent<PolygonCollider2D>();
            Pivot = mTran.Find("Pivot");
            HUD = mTran.Find("HUD");
		}
		// Takes the object name up to the first '(', so a name such as X(Clone) looks up the
		// localized name for X.
		Name = Internation.GetProperty(this.name.Substring(0, this.name.IndexOf('(')));
    }

    // Update is called once per frame
    void Update()
    {
        //循环播放待机动画
        Spine.TrackEntry trackEntry = Anim.state.GetCurrent(0);
        // Whenever track 0 has no entry, the looping idle animation is set on it.
        if (trackEntry == null)
        {
            Anim.state.SetAnimation(0, Idle, true);
        }
    }

    /// <summary>
    /// 进行伤害
    /// </summary>
    /// <param name="damage"></param>
    public void ToHurt(double damage)
    {
        //扣血
        HP -= damage;
        if (HP < 0)
        {
            HP = 0;
        }

        //播放受伤动画
        Anim.state.SetAnimation(0, Hurt, false);

        //产生粒子效果
        PoolManager.GetParticle(PrefabKey.FX.Hit, GetHitPos(), 2f);
    }

	/// <summary>
	/// A zero pos means no position was given, and a random point on the body is used instead.
	/// </summary>
	public void ToHurtNoAnim(double damage, PrefabKey.FX fx, Vector2 pos)
	{
		//扣血
        HP -= damage;
        if (HP < 0)
        {
            HP = 0;
        }

        //产生粒子效果
        PoolManager.GetParticle(fx, pos == Vector2.zero ? GetHitPos() : pos, 2f);
	}

    /// <summary>
    /// 粒子的产生坐标
    /// </summary>
    /// <returns></returns>
    private Vector2 GetHitPos()
    {
        Vector2 pos = Vector2.zero;
        center = Collider.bounds.center;
        size = Collider.bounds.size;
        // Samples up to 10 random points in the collider's bounding box and keeps the first one
        // inside the polygon. If all 10 miss, the last sample is returned, which still lies inside
        // the box.
        for (int i = 0; i < 10; i++)
        {
            pos = new Vector2(Random.Range(-size.x / 2, size.x / 2), Random.Range(-size.y / 2, size.y / 2));
            pos += center;
            if (Collider.OverlapPoint(pos))
                break;                       
        }
        return pos;
    }

    /// <summary>
    /// 设置是否显示
    /// </summary>
    public void SetVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// 重置生命，大小
    /// </summary>    
    public void Reset(double hp, float size)
    {
		// HP and HPMax both take hp, so the enemy starts at full health; size scales x and y
		// equally.
		HP = HPMax = hp;
        mTran.localScale = new Vector3(size, size, 1f);
    }

    /// <summary>
    /// 显示敌人
    /// </summary>
    public void ShowEnemy()
    {
        //设置父节点为空，断开和HUD的链接，保证位置不偏		
        HUD.parent = null;
        // While it slides in, the enemy is not current, so LevelManager does not check its HP
        // until ShowAction finishes.
        LevelManager.Instance.EnemyCurrent = null;

        float target = 0f;
        if (Type == EnemyType.Boss)
            target = 3.3f;
        else
            target = 3f;
        gameObject.SetActive(true);
        StartCoroutine(ShowAction(target));
    }
    IEnumerator ShowAction(float target)
    {
		float start = 10;
		// Lerps x from 10 toward target by a fraction of the remaining gap each frame. At about 60
		// fps the fraction is near 0.17, so the first step from 10 toward 3 lands near 8.8. The
		// 0.05 margin ends the approach, which would otherwise never quite arrive, and the
		// position is then snapped to target.
		while(start > target + 0.05f)
		{
			start = Mathf.Lerp(start, target, Time.smoothDeltaTime * 10);
			mTran.position = new Vector3(start, -1.82f, 0f);
			yield return 0;
		}
		mTran.position = new Vector3(target, -1.82f, 0f);
        //重新连接HUD
        HUD.parent = mTran;
        LevelManager.Instance.EnemyCurrent = this;
    }

    /// <summary>
    /// 哥布林逃跑
    /// </summary>
    public void RunAway()
    {
        // Mirrors the enemy horizontally and also resets its scale to 1, dropping the size set by
        // Reset.
        mTran.localScale = new Vector3(-1, 1, 1);
        StartCoroutine(RunAction());
    }
    IEnumerator RunAction()
    {
        float posX = mTran.position.x;
        // Moves right at 10 units per second and deactivates the enemy once x reaches 10, the same
        // x at which ShowAction starts.
        while (posX < 10)
        {
            posX += Time.deltaTime * 10;
            mTran.position = new Vector3(posX, -1.82f, 0f);
            yield return 0;
        }
        gameObject.SetActive(false);        
    }

    /// <summary>
    /// 碰撞：受到攻击
    /// </summary>
    /// <param name="collision"></param>
    public void OnTriggerEnter2D(Collider2D collision)
    {        
        if (collision.CompareTag("Shell"))
        {
            // Only colliders tagged Shell count as hits; the shell's own Attack handles what
            // follows.
            collision.GetComponent<Shell>().Attack();
        }
    }
}

/// <summary>
/// 敌人信息
/// </summary>
public class EnemyInfo
{
	//怪物ID
    public int ID;
	//当前生命值
	public double HP;
    //生命值上限
    public double HPMax;

    public EnemyInfo()
    {
    }

    public EnemyInfo(PrefabKey.Enemy id, double hp = 0)
    {
        ID = (int)id;
        HP = HPMax = hp;
    }

	public void Revive()
	{
		HP = HPMax;
	}
}
