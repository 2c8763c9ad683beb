/// <summary>
/// 广播消息
/// </summary>
public delegate void Notice(string msg);
