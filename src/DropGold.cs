/*
 * Animates a dropped gold coin. Init places the coin at a spawn point and kicks it up with a
 * random impulse. The first collision starts a three-second wait, and then the coin flies on a
 * curved iTween path to a fixed world point. The gold is credited at most once: by GetGold when
 * the path ends, or by OnDestroy if the coin still holds gold.
 */
using UnityEngine;

public class DropGold : MonoBehaviour
{
    private Transform mTran;
    private GameObject mGo;

    private double gold;
    private float waitTime;
    private Vector3 target = new Vector3(-5.9f, 2.5f, 0);

    private Rigidbody2D rig;

    public void Init(double g, Transform point)
    {
        // Components are cached on the first Init only, so a reused coin skips the lookups.
        if (mTran == null)
        {
            mTran = transform;
            mGo = gameObject;
            rig = GetComponent<Rigidbody2D>();
        }

        gold = g;
        waitTime = 0;
        Spring(point);
    }

    // Update is called once per frame
    private void Update()
    {
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            if (waitTime <= 0)
            {
                FlyToTarget();
                waitTime = 0;
            }
        }
    }

    private void Spring(Transform point)
    {
        mTran.position = point.position;
        mGo.SetActive(true);

        // The sideways push is 0.3 to 1.6 in a random direction, and the upward push is 2.5 to
        // 5.5.
        float x = Random.Range(0.3f, 1.6f) * (Random.Range(0, 2) == 0 ? 1 : -1);
        float y = Random.Range(2.5f, 5.5f);
        rig.AddForce(new Vector2(x, y), ForceMode2D.Impulse);
    }

    private void FlyToTarget()
    {
        Vector3 self = mTran.position;
        Vector3 to = target;
        Vector3 mid = (to - self) / 2 + self;
        // The midpoint moves by up to 2 in x and 1 in y, so each coin arcs differently.
        mid.x += Random.Range(-2, 2f);
        mid.y += Random.Range(-1, 1f);

        iTween.MoveTo(mGo, iTween.Hash(
            "path", new Vector3[] { self, mid, to },
            "speed",20,
            "easetype", iTween.EaseType.easeOutSine,
            "movetopath", false,
            "oncomplete", "GetGold",
            "oncompletetarget", mGo
        ));
    }

    public void GetGold()
    {
        // The positive-gold guard and the reset to zero stop OnDestroy from crediting the same
        // gold again.
        if (gold > 0)
        {
            #region TwennGold
            UIController.Show(GameUI.TweenGold);
            #endregion
            Data.UsersInfo.Gold += gold;
            GameStat.GetGold(gold);
            gold = 0;
            mGo.SetActive(false);

            #region 获取金币音效
            AudioManager.Play(AudioList.UI_GetGold, 1);
            #endregion
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Zero means not waiting, so only a contact made while idle starts the timer.
        if (waitTime == 0)
        {
            waitTime = 3;
        }
    }

    public void OnDestroy()
    {
        if (gold > 0)
        {
            Data.UsersInfo.Gold += gold;
            GameStat.GetGold(gold);
            gold = 0;
        }
    }
}
