/*
 * Reuses instances per prefab key. GetObject returns the first inactive instance in that key's
 * list or instantiates ResourceManager's prefab, and anything that hides an object makes it
 * available again. TimingCollect schedules a hide after a delay, using two parallel lists that
 * must stay index-aligned. Their countdown runs in the Update of one persistent PoolManager
 * object, created on the first timed request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按预设编号交出一个闲置（未激活）的实例，没有就新建一个，交出时为激活状态；
/// 物体被隐藏即回到池中，随场景销毁的实例从池中去掉
/// </summary>
public class PoolManager : MonoBehaviour
{
    private static Dictionary<int, List<GameObject>> Pools = new Dictionary<int, List<GameObject>>();

    //定时回收的物体及其剩余时间
    private static List<GameObject> TimingObjects = new List<GameObject>();
    private static List<float> TimingLeft = new List<float>();

    private static PoolManager Instance;

    public static GameObject GetObject(int key)
    {
        List<GameObject> pool;
        if (!Pools.TryGetValue(key, out pool))
        {
            pool = new List<GameObject>();
            Pools.Add(key, pool);
        }
        //去掉随场景销毁的实例
        pool.RemoveAll(item => item == null);

        // The test uses activeSelf, not activeInHierarchy, so an object hidden only through an
        // inactive parent still counts as in use.
        for (int i = 0; i < pool.Count; i++)
        {
            GameObject go = pool[i];
            if (!go.activeSelf)
            {
                // Any pending timed hide is cancelled first; otherwise an old timer could
                // deactivate the object while its new user still holds it.
                CancelTiming(go);
                go.SetActive(true);
                return go;
            }
        }

        GameObject obj = Object.Instantiate(ResourceManager.GetResource(key));
        obj.SetActive(true);
        pool.Add(obj);
        return obj;
    }

    public static GameObject GetObject(GameObjectType type)
    {
        return GetObject((int)type);
    }

    public static GameObject GetObject(PoolType type)
    {
        return GetObject((int)type);
    }

    /// <summary>
    /// 在位置上播放特效，seconds 秒后回收
    /// </summary>
    public static void GetParticle(PrefabKey.FX fx, Vector3 position, float seconds)
    {
        GameObject go = GetObject((int)fx);
        go.transform.position = position;
        go.GetComponent<ParticleSystem>().Play();
        TimingCollect(seconds, go);
    }

    /// <summary>
    /// seconds 秒后回收（隐藏）物体
    /// </summary>
    public static void TimingCollect(float seconds, GameObject go)
    {
        // Instance is static and the runner survives scene loads, so one runner serves all later
        // calls.
        if (Instance == null)
        {
            GameObject runner = new GameObject("PoolManager");
            DontDestroyOnLoad(runner);
            Instance = runner.AddComponent<PoolManager>();
        }
        // Rescheduling replaces an object's timer instead of adding a second one. For example,
        // TimingCollect(2, go) followed by TimingCollect(5, go) hides go after 5 s.
        CancelTiming(go);
        TimingObjects.Add(go);
        TimingLeft.Add(seconds);
    }

    private static void CancelTiming(GameObject go)
    {
        for (int i = TimingObjects.Count - 1; i >= 0; i--)
        {
            if (ReferenceEquals(TimingObjects[i], go))
            {
                TimingObjects.RemoveAt(i);
                TimingLeft.RemoveAt(i);
            }
        }
    }

    void Update()
    {
        for (int i = TimingObjects.Count - 1; i >= 0; i--)
        {
            GameObject go = TimingObjects[i];
            TimingLeft[i] -= Time.deltaTime;
            // go == null catches objects destroyed with their scene; because Time.deltaTime is
            // used, timers stop while timeScale is 0.
            if (go == null || TimingLeft[i] <= 0)
            {
                TimingObjects.RemoveAt(i);
                TimingLeft.RemoveAt(i);
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }
}
