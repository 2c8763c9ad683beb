/// <summary>
/// 时间变化事件
/// </summary>
public delegate void TimeEventHandler(object sender, Timer.Date e);
