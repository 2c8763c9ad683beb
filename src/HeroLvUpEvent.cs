/// <summary>
/// 英雄升级事件
/// </summary>
public delegate void HeroLvUpEvent();
