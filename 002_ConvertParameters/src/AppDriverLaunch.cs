/*
 * Keeps the first launcher instance alive across scene loads and destroys any later copy. Three
 * seconds after Start, it makes two tracker requests and then sets isStart.
 */
using System;
using System.Collections;
using UnityEngine;

public class AppDriverLaunch : MonoBehaviour
{
	private static AppDriverLaunch _instance;

	private static bool isStart;

	public const float TimeWaitStart = 3f;

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			AppDriverLaunch.isStart = false;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(TimeWaitStart);
		AppDriver.Android.AppDriverTracker.setRefresh(0, "youseiojisan:");
		AppDriver.Android.AppDriverTracker.requestAppDriver(0, "YOUR_APPDRIVER_MEDIA_KEY");
		AppDriverLaunch.isStart = true;
		yield return null;
	}

	private void Update()
	{
	}

	private void OnApplicationQuit()
	{
		if (!AppDriverLaunch.isStart)
		{
			return;
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (!AppDriverLaunch.isStart)
		{
			return;
		}
	}

	/// <summary>
	/// Halts the pending wait on the kept instance, so a call within the first three seconds means
	/// the tracker requests are never made.
	/// </summary>
	public static void Stop()
	{
		if (_instance != null)
		{
			_instance.StopAllCoroutines();
		}
	}
}
