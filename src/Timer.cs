/*
 * Polls the system clock every 0.33 s and caches the month, day, hour, minute and second in static
 * fields. When one of them changes, it raises the matching static event with the new and old
 * values. Tomorrow is refreshed on each day change. Static helpers format remaining times and find
 * the date of the next given weekday.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary> 计时器 </summary>
public class Timer : MonoBehaviour
{
	private const byte _GCInterval = 30;

	private const byte _Week = 7;
	private const byte _Hour = 24;
	private const byte _Minute = 60;
	private const byte _Second = 60;
	/// <summary> 当前时间 </summary>
	public static TimeSpan Now;
	/// <summary> 明天开始的时间 </summary>
	public static TimeSpan Tomorrow;

	/// <summary> 月 </summary>
	public static int Month;
	/// <summary> 日 </summary>
	public static int Day;
	/// <summary> 时 </summary>
	public static int Hour;
	/// <summary> 分 </summary>
	public static int Minute;
	/// <summary> 秒 </summary>
	public static int Second;

	/// <summary> 月事件 </summary>
	public static event TimeEventHandler MonthEvent;
	/// <summary> 天事件 </summary>
	public static event TimeEventHandler DayEvent;
	/// <summary> 时事件 </summary>
	public static event TimeEventHandler HourEvent;
	/// <summary> 分事件 </summary>
	public static event TimeEventHandler MinuteEvent;
	/// <summary> 秒事件 </summary>
	public static event TimeEventHandler SecondEvent;

	public class Date : EventArgs
	{
		public Date(int newTime, int oldTime)
		{
			NewTime = newTime;
			OldTime = oldTime;
		}

		public int NewTime { set; get; }

		public int OldTime { set; get; }
	}

	void Start()
	{
		// Handlers subscribed before this Start are dropped, so subscribe afterwards.
		SecondEvent = null;
		MinuteEvent = null;
		HourEvent = null;
		DayEvent = null;
		MonthEvent = null;

		Now = new TimeSpan(DateTime.Now.Ticks);
		UpdateTomorrow(DateTime.Now);

		InvokeRepeating("TimeLapse", 0f, 0.33f);
	}

	void TimeLapse()
	{
		var now = DateTime.Now;

		Now = new TimeSpan(now.Ticks);

		#region Time Fire
		int m = now.Month;
		if (m != Month)
		{
			if (MonthEvent != null) MonthEvent(this, new Date(m, Month));
			Month = m;
		}

		int d = now.Day;
		if (d != Day)
		{
			// Tomorrow is updated before DayEvent fires, so handlers already see the new midnight.
			UpdateTomorrow(now);

			if (DayEvent != null) DayEvent(this, new Date(d, Day));
			Day = d;
		}

		int h = now.Hour;
		if (h != Hour)
		{
			if (HourEvent != null) HourEvent(this, new Date(h, Hour));
			Hour = h;
		}

		int min = now.Minute;
		if (min != Minute)
		{
			if (MinuteEvent != null) MinuteEvent(this, new Date(min, Minute));
			Minute = min;
		}

		int s = now.Second;
		if (s != Second)
		{
			if (SecondEvent != null) SecondEvent(this, new Date(s, Second));
			Second = s;
		}

		#endregion
	}

	void UpdateTomorrow(DateTime now)
	{
		// For example, at 15:20 on 3 May this holds the ticks of 4 May 00:00.
		Tomorrow = new TimeSpan(new DateTime(now.Year, now.Month, now.Day, 0, 0, 0).AddDays(1).Ticks);
	}

	/// <summary> GC清理 </summary>
	public static void GC()
	{
		// GC only collects when the cached Second is 0 or 30.
		if (Second % _GCInterval == 0) System.GC.Collect();
	}

	/// <summary> 时间差 </summary>
	public static DateTime TimeDifference(TimeSpan time)
	{
		// The absolute gap is wrapped in a DateTime so time format patterns apply. For example, 1
		// h 5 m 7 s formats as 01:05:07 with HH:mm:ss.
		return new DateTime(time.Subtract(Now).Duration().Ticks);
	}
	/// <summary> 时间差 </summary>
	public static string TimeDifferenceText()
	{
		return string.Format("剩余时间: {0:HH:mm:ss}", TimeDifference(Tomorrow));
	}

	/// <summary> 时间差 </summary>
	public static string TimeDifferenceText(TimeSpan time)
	{
		// Hours are dropped, so 1 h 2 m 3 s shows as 02:03.
		return string.Format("{0:mm:ss}", TimeDifference(time));
	}


	/// <summary> 获取下一天 </summary>
	public static DateTime GetNextDay(int nextDay)
	{
		var now = DateTime.Now;

		// DayOfWeek counts Sunday as 0, and ConvertWeek turns that into 7, so weekdays run from
		// Monday 1 to Sunday 7. nextDay uses the same numbering.
		int week = ConvertWeek((byte)now.DayOfWeek);
		int day = 0;
		// The same weekday means a full week ahead, never today. For example, on Wednesday (3)
		// nextDay 1 gives 7 - 3 + 1 = 5 days, which is next Monday.
		if (nextDay == week)
		{
			day = _Week;
		}
		else if (nextDay > week)
		{
			day = nextDay - week;

		}
		else if (nextDay < week)
		{
			day = _Week - week + nextDay;
		}

		// The current time of day is kept, and GetTimeSpan replaces it.
		now = now.AddDays(day);

		return now;
	}

	/// <summary> 获取下一天 指定时分秒 Ticks </summary>
	public static long GetTimeSpan(int nextDay, int hour, int minute, int second)
	{
		var day = GetNextDay(nextDay);
		day = new DateTime(day.Year, day.Month, day.Day, hour, minute, second);
		return day.Ticks;
	}

	/// <summary> 获取下一天 指定时分秒 Ticks </summary>
	public static long GetTimeSpan(TimeSpan span, int hour, int minute, int second)
	{
		// The span's ticks are read as a date, which keeps its day and replaces the time.
		var day = new DateTime(span.Ticks);
		day = new DateTime(day.Year, day.Month, day.Day, hour, minute, second);
		return day.Ticks;
	}

	/// <summary> 剩余时分 </summary>
	public static string RemainMinute(int time)
	{
		var sb = new StringBuilder();

		// time is in minutes. For example, 125 gives "02:05".
		int hour = time / 60;
		int min = time % 60;

		if (hour <= 9) sb.Append("0");
		sb.Append(hour);

		sb.Append(":");

		if (min <= 9) sb.Append("0");
		sb.Append(min);

		return sb.ToString();
	}

	/// <summary> 剩余时分秒 </summary>
	public static string RemainHour(int time)
	{
		var sb = new StringBuilder();

		// time is in seconds. For example, 3725 gives 1 h, 2 m, 5 s, which is "01:02:05".
		int hour = time / (_Minute * _Second);
		int min = (time / _Second) % _Minute;
		int sec = time % 60;

		if (hour <= 9) sb.Append("0");
		sb.Append(hour);

		sb.Append(":");

		if (min <= 9) sb.Append("0");
		sb.Append(min);

		sb.Append(":");

		if (sec <= 9) sb.Append("0");
		sb.Append(sec);

		return sb.ToString();
	}

	static byte ConvertWeek(byte day)
	{
		if (day == 0) day = 7;
		return day;
	}
}
