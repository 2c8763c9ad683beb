/*
 * Defines serializable achievement tasks and a static TaskManager that keeps one current task per
 * TaskType. Init loads the task table once and picks each slot's tier from the saved level. Notify
 * advances a slot, GetReward moves it to the next tier, and SaveTasks writes the counts back.
 * MaxDps keeps a maximum instead of a sum.
 */
using UnityEngine;
using System.Xml.Serialization;

[XmlInclude (typeof(MaxDps))]
public class Task
{
	/// <summary>
	/// 任务类型
	/// </summary>
	[XmlAttribute ("ty")]
	public TaskType Type;

	[XmlAttribute ("de")]
	public string Desc;

	/// <summary>
	/// 目标值
	/// </summary>
	[XmlAttribute ("to")]
	public double total;

	/// <summary>
	/// 计数
	/// </summary>
	[XmlAttribute ("co")]
	public double count;

	/// <summary>
	/// 16进制颜色值
	/// </summary>
	[XmlIgnore]
	public int Hex;

	/// <summary>
	/// 是否完成
	/// </summary>
	[XmlIgnore]
	public bool isFinish;

	/// <summary>
	/// 是否领取
	/// </summary>
	[XmlIgnore]
	public bool isGet;

	/// <summary>
	/// 奖励钻石
	/// </summary>
	[XmlAttribute ("di")]
	public int Diamond;

	/// <summary>
	/// 更新任务进度
	/// </summary>
	public virtual void Notify (double co)
	{
		count += co;
		if (count >= total) {
			isFinish = true;
		}
	}

	public virtual string GetProgress ()
	{
		// Targets of 1000 or more show both numbers in short form; smaller targets print them as
		// they are.
		if (total >= 1000) {
			return string.Format ("{0}/{1}", GHTool.ShowDoubleInShortString (count), GHTool.ShowDoubleInShortString (total));
		} else {
			return string.Format ("{0}/{1}", count, total);
		}
	}
}


public class MaxDps : Task
{		
	public override void Notify (double co)
	{
		// Once finished, the task ignores further reports; otherwise count becomes the larger of
		// itself and co.
		if (isFinish || count >= total) {
			return;
		}
		//DPS不是count+=，而是赋值
		if (co > count) {
			count = co;
		}

		if (count >= total) {
			isFinish = true;
		}
	}
}

public class TaskManager : MonoBehaviour
{
	public static TaskData TaskData;

	public static Task[] Tasks;

	// Use this for initialization
	void Start ()
	{
		Init ();		
	}

	public static void Init ()
	{
		// TaskData works as the loaded flag; clearing it forces the next Init to reload.
		if (TaskData != null) {
			return;
		}

		TaskData = Persistence.LoadTask ();
		Data.Task[] infos = Data.UsersInfo.Tasks;

		Tasks = new Task[infos.Length];
		for (int i = 0; i < Tasks.Length; i++) {
			Data.Task info = infos [i];
			Task t = null;
			// Saved levels above 4 still use tier 4, the last one, and isGet comes from the saved
			// all-finished flag.
			if (info.Level > 4) {
				t = TaskData.Tasks [i] [4];
				t.isGet = info.isFin;
			} else {
				t = TaskData.Tasks [i] [info.Level];
			}
			t.count = info.Count;
			// Finished state is derived from the saved count, not stored.
			t.isFinish = t.count >= t.total;
			Tasks [i] = t;
		}
		Logger.INFO ("初始化任务列表");
	}

	public static void SaveTasks ()
	{
		Data.Task[] infos = Data.UsersInfo.Tasks;

		for (int i = Tasks.Length - 1; i >= 0; i--) {
			// Only the counts are written back; levels are updated directly in GetReward.
			infos [i].Count = Tasks [i].count;			
		}	
	}


	/// <summary>
	/// 更新成就
	/// </summary>
	/// <param name="type">类型</param>
	/// <param name="count">计数</param>
	public static void Notify (TaskType type, double count = 1)
	{	
		// The TaskType value is the slot index, so Tasks must follow the enum order.
		int index = (int)type;

		Task task = Tasks [index];

		task.Notify (count);
	}

	/// <summary>
	/// 领取了，就升一级。
	/// </summary>
	public static Task GetReward (Task task)
	{
		Task nextTask = null;

		int index = (int)task.Type;

		int level = Data.UsersInfo.Tasks [index].Level;

		// For example, level 3 becomes 4 and returns tier 4 with the old count carried over. Level
		// 4 becomes 5, marks the slot done and returns null, and so does level 5.
		if (level < 5) {
			level++;			
			Data.UsersInfo.Tasks [index].Level = level;

			if (level <= 4) {				
				nextTask = TaskData.Tasks [index] [level];
				Tasks [index] = nextTask;
				nextTask.count = task.count;
				if (nextTask.count >= nextTask.total) {
					nextTask.isFinish = true;
				}
			} else {
				//完成所有任务的情况。
				Data.UsersInfo.Tasks [index].isFin = true;
				task.isGet = true;
			}
		}

		return nextTask;
	}

	/// <summary>
	/// 有成就达到可领取状态吗
	/// </summary>
	public static bool HaveNotice ()
	{		
		bool isNotice = false;
		for (int i = 0; i < Tasks.Length; i++) {
			Task task = Tasks [i];
			// A notice is due when any task is finished but its reward has not been taken.
			if (task.isFinish && !task.isGet) {
				isNotice = true;
				break;
			}
		}
		return isNotice;
	}
}
