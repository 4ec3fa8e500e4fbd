/*
 * Offers static time helpers: Unix-epoch seconds from UTC, plus local-clock hour and strings for
 * display and day keys. Awake only registers the first instance.
 */
using System;
using UnityEngine;

/// <summary>
/// 現在時刻取得、開始時刻からの経過時間取得などを司る。
/// </summary>
public class TimeManager : MonoBehaviour
{
	/// <summary>
	/// 1970年1月1日軸。
	/// </summary>
	public static readonly DateTime dtUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private static TimeManager _instance;
	public static TimeManager Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// 1970年を開始点とするタイムスタンプを返却します。
	/// </summary>
	public static long GetTimestamp()
	{
		// The cast drops the fractional part, so 12.9 seconds gives 12. DoubleGetTimestamp keeps
		// the fraction.
		return (long)(DateTime.UtcNow - dtUnixEpoch).TotalSeconds;
	}
	public static double DoubleGetTimestamp()
	{
		return (DateTime.UtcNow - dtUnixEpoch).TotalSeconds;
	}

	public static long GetTimestamp(DateTime targetDate)
	{
		// ToUniversalTime treats a date of Unspecified kind as local time, shifting it by the
		// local offset before the epoch is subtracted.
		return (long)(targetDate.ToUniversalTime() - dtUnixEpoch).TotalSeconds;
	}

	public static int GetHour()
	{
		DateTime currentDate = System.DateTime.Now;
		return currentDate.Hour;
	}

	public static string GetNowString()
	{
		DateTime currentDate = System.DateTime.Now;
		return currentDate.ToString("yyyy/MM/dd (ddd) HH:mm:ss.fff");
	}

	public static string GetDefinedTodayString()
	{
		DateTime currentDate = System.DateTime.Now;
		// Subtracting DayStartHour moves the day rollover from midnight to that hour. With 4, a
		// time of 03:00 still yields the previous day's yyyyMMdd.
		currentDate = currentDate.AddHours (-AppConst.DayStartHour);
		return currentDate.ToString("yyyyMMdd");
	}
}
