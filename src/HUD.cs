/*
 * Shows floating damage numbers over world objects and converts positions between the world and
 * the UI. Display takes a pooled text object, places it over the target with Follow and registers
 * it. Update then raises and fades each entry every frame, and hides it when its time is up, which
 * makes it available to PoolManager again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗界面的HUD：在敌人头顶显示上升的伤害数字，并提供UI与世界坐标的换算
/// </summary>
public class HUD : MonoBehaviour
{
    //UI按1280x720设计，UI坐标为距屏幕中心的像素
    const float UIHeight = 720f;
    //上升文字的持续时间与速度（像素/秒）
    const float During = 0.8f;
    const float RiseSpeed = 120f;

    class Item
    {
        public GameObject Go;
        public UILabel Label;
        public float Time;
    }
    List<Item> Items = new List<Item>();

    /// <summary>
    /// 在目标位置显示文字
    /// </summary>
    /// <param name="target">世界中的显示位置</param>
    /// <param name="type">动画方式</param>
    /// <param name="style">样式：Crit 暴击，Damage 普通伤害</param>
    /// <param name="text">文字</param>
    /// <param name="offset">UI坐标偏移</param>
    public void Display(Transform target, HUDType type, string style, string text, Vector2 offset)
    {
        GameObject go = PoolManager.GetObject((int)PrefabKey.UI.DataText);
        Transform t = go.transform;
        t.parent = transform;
        // Crit text is drawn 1.5 times larger and in red; any other style string gets normal size
        // and white.
        t.localScale = style == "Crit" ? Vector3.one * 1.5f : Vector3.one;
        Follow(t, target);
        // The offset is added after Follow, in local UI units, so it shifts the text relative to
        // the target's screen point.
        t.localPosition += (Vector3)offset;

        UILabel label = go.GetComponent<UILabel>();
        label.text = text;
        label.color = style == "Crit" ? ColorTool.Red : ColorTool.White;
        label.alpha = 1;
        go.SetActive(true);

        // Time starts at 0, so the entry is timed from this frame.
        Items.Add(new Item { Go = go, Label = label });
    }

    void Update()
    {
        // The loop runs backwards so that RemoveAt does not skip the next entry.
        for (int i = Items.Count - 1; i >= 0; i--)
        {
            Item item = Items[i];
            item.Time += Time.deltaTime;
            item.Go.transform.localPosition += new Vector3(0, RiseSpeed * Time.deltaTime, 0);
            // Alpha falls linearly: 0.4 s into the 0.8 s it is 0.5, and the entry goes once Time
            // reaches During.
            item.Label.alpha = 1 - item.Time / During;
            if (item.Time >= During)
            {
                // The object is deactivated rather than destroyed, which hands it back to the
                // pool, since PoolManager reuses any inactive instance.
                item.Go.SetActive(false);
                Items.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 把UI元素放到世界物体的屏幕位置上
    /// </summary>
    public static void Follow(Transform ui, Transform target)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(target.position);
        // For example, on a 1080-pixel-high screen the scale is 720/1080 = 0.667, so a point 300
        // pixels right of centre lands at x = 200.
        float scale = UIHeight / Screen.height;
        Vector3 pos = new Vector3((screen.x - Screen.width / 2f) * scale, (screen.y - Screen.height / 2f) * scale, ui.position.z);
        ui.position = pos;
    }

    /// <summary>
    /// UI元素在世界中的位置
    /// </summary>
    public static Vector3 GetWorldPos(Transform ui)
    {
        float scale = UIHeight / Screen.height;
        Vector3 pos = ui.position;
        Vector3 screen = new Vector3(pos.x / scale + Screen.width / 2f, pos.y / scale + Screen.height / 2f, 0);
        // This inverts Follow's mapping before the main camera turns the screen point into a world
        // point.
        return Camera.main.ScreenToWorldPoint(screen);
    }
}
