/*
 * Pooled projectile launched by HeroAI: ToFly sends it along a three-point arc toward a random
 * point at x = 3 and remembers the hero. Attack, when called, stops the tween, has the hero deal
 * damage at the shell's position and deactivates it. Reaching the end of the path only deactivates
 * it.
 */
using UnityEngine;

public class Shell : MonoBehaviour {

    public HeroAI Hero;

    public void ToFly(HeroAI hero)
    {
        Hero = hero;
        Rigidbody2D rig = GetComponent<Rigidbody2D>();
        rig.velocity = Vector2.zero;
        transform.rotation = Quaternion.identity;

        Vector2 start = transform.position, end = new Vector3(3.0f, Random.Range(-1.5f,0), 0), mid;
        mid = (end - start) / 2 + start;
        // The midpoint sits halfway along x, but its height is random, which varies the arc.
        mid.y = Random.Range(-0.8f, -0.3f);

        Vector3[] path = new Vector3[3];
        path[0] = start;
        path[1] = mid;
        path[2] = end;

        iTween.MoveTo(gameObject, iTween.Hash("path",path, "speed",12f,"easetype",iTween.EaseType.easeInOutSine
            , "movetopath", false,"oncomplete","DestoryShell","oncompletetarget",gameObject));
    }

    public void Attack()
    {
        iTween.Stop(gameObject);
        Hero.AttackRange(transform.position);
        gameObject.SetActive(false);

        AudioManager.Play(AudioList.FX_Hit);
    }

    public void DestoryShell()
    {
        gameObject.SetActive(false);
    }
}
