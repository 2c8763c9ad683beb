/// <summary>
/// 通关事件
/// </summary>
public delegate void PassEvent();
