using UnityEngine;

/// <summary>
/// 宝箱飞行至顶部后的通知
/// </summary>
public delegate void ShowChest(Transform chest, DropInfo info);
