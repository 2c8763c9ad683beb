using UnityEngine;

public class Shell : MonoBehaviour {

    public HeroAI Hero;

    public void ToFly(HeroAI hero)
    {
        Hero = hero;
        Rigidbody2D rig = GetComponent<Rigidbody2D>();
        rig.velocity = Vector2.zero;
        transform.rotation = Quaternion.identity;

        Vector2 v1 = transform.position, v2 = new Vector3(3.0f, Random.Range(-1.5f,0), 0), v3;
        v3 = (v2 - v1) / 2 + v1;
        v3.y = Random.Range(-0.8f, -0.3f);

        Vector3[] path = new Vector3[3];
        path[0] = v1;
        path[1] = v3;
        path[2] = v2;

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
