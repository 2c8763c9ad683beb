/*
 * Writes tagged messages to the Unity console through one shared queue. Every method, AddQueue
 * included, enqueues and then flushes at once. The lock lets only one thread drain the queue at a
 * time, so messages are printed in the order they were enqueued.
 */
using System.Collections.Concurrent;

/// <summary>
/// 日志输出。AddQueue 可在其他线程调用（如 LeanCloud 的回调），消息排队，由主线程的下一次输出一并打印
/// </summary>
public class Logger
{
    static readonly ConcurrentQueue<string> Queue = new ConcurrentQueue<string>();
    static readonly object Lock = new object();

    /// <summary>
    /// 一般信息
    /// </summary>
    public static void INFO(string msg)
    {
        Print("[INFO] " + msg);
    }

    /// <summary>
    /// 调试信息
    /// </summary>
    public static void Debug(string msg)
    {
        Print("[DEBUG] " + msg);
    }

    /// <summary>
    /// 警告信息
    /// </summary>
    public static void WARM(string msg)
    {
        Print("[WARN] " + msg);
    }

    /// <summary>
    /// 其他线程的消息
    /// </summary>
    public static void AddQueue(string msg)
    {
        Queue.Enqueue("[INFO] " + msg);
        Flush();
    }

    /// <summary>
    /// 打印排队的消息
    /// </summary>
    public static void Flush()
    {
        lock (Lock)
        {
            string msg;
            while (Queue.TryDequeue(out msg))
            {
                UnityEngine.Debug.Log(msg);
            }
        }
    }

    static void Print(string msg)
    {
        Queue.Enqueue(msg);
        Flush();
    }
}
