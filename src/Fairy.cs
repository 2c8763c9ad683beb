/*
 * Flies a fairy across the screen on a random linear iTween path, from just outside one edge to
 * just past the other. Leave runs when the path ends. HitFairy stops the tween early, records the
 * hit, plays effects and places a pooled object below the fairy. Both exits call
 * LevelManager.ResetFariy and deactivate the fairy.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Fairy : MonoBehaviour
{
    private const float Left = -6.4f;
    private const float Right = 6.4f;
    private const float Top = 2;
    private const float Bottom = 0;
    private const float Step = 2.56f;

    private SkeletonAnimation Anim;

    public float Speed;

    // 常规出场
    public void Init()
    {
        Anim = gameObject.GetComponent<SkeletonAnimation>();

        Enter();
    }

    public void Enter()
    {
        Vector3[] points = new Vector3[7];
        bool isLeft = Random.Range(0, 2) == 0;
        Vector3 startPoint = new Vector3(isLeft ? Left - 1 : Right + 1, Random.Range(Bottom, Top), 0);
        // Scale x is -1 when the fairy enters from the left, which mirrors the sprite
        // horizontally.
        transform.localScale = new Vector3(isLeft ? -1 : 1, 1, 1);
        transform.position = startPoint;
        gameObject.SetActive(true);

        Anim.state.SetAnimation(0, "animation", true);

        points[0] = startPoint;
        for (int i = 0; i < 5; i++)
        {
            float x = 0;
            if (isLeft)
            {
                // The five waypoints step 2.56 apart plus 2 to 3 extra. From the left, x runs from
                // about -4.4 to -3.4 at i = 0 up to 5.84 to 6.84 at i = 4.
                x = Left + i * Step + Random.Range(2f, 3f);
            }
            else
            {
                x = Right - i * Step - Random.Range(2f, 3f);
            }
            points[i + 1] = new Vector3(x, Random.Range(Bottom, Top), 0);
        }
        points[6] = new Vector3(isLeft ? Right + 1 : Left - 1, Random.Range(Bottom, Top), 0);

        // 飞行路径
        iTween.MoveTo(gameObject, iTween.Hash("path", points, "speed", Speed, "easetype", iTween.EaseType.linear, "movetopath", false, "oncomplete", "Leave", "oncompletetarget", gameObject));
    }

    // 仙女飞走
    private void Leave()
    {
        LevelManager.Instance.ResetFariy();
        gameObject.SetActive(false);
    }

    // 仙女被拍死
    public void HitFairy()
    {
        // Stopping the tween first keeps its completion from calling Leave after the hit.
        iTween.Stop(gameObject);
        LevelManager.Instance.ResetFariy();
        GameStat.GetFairy();
        gameObject.SetActive(false);

        PoolManager.GetParticle(PrefabKey.FX.DeathFairy, transform.position, 3);

        AudioManager.Play(AudioList.FX_ClickFairy, 1);

        GameObject chest = PoolManager.GetObject(600);
        Vector3 chestPos = transform.position;
        chestPos.y -= 0.35f;
        chest.transform.position = chestPos;
        chest.SetActive(true);
    }
}
