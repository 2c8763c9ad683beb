using UnityEngine;

/// <summary>
/// 攻击事件：伤害显示位置，是否暴击，伤害值
/// </summary>
public delegate void AttackEvent(Transform hud, bool isCrit, double damage);
