/*
 * Runs one long-lived object that, once a five-second start wait has passed, asks an Android Java
 * plugin class to create a banner on every pass of a timed loop while a show flag is set. The
 * first instance to wake becomes the shared one. It builds the plugin handle and test device ids,
 * starts the loop by name and survives scene changes. Initialize sets the flag and Hide clears it,
 * and Hide also tells the plugin to hide the banner. These static calls go through the shared
 * instance, so it must already exist.
 */
using UnityEngine;
using System.Collections;

public class AdBannerObserver_iAd_AdMob : MonoBehaviour
{

	public const string AdMobPublisherId_Android = "YOUR_ADMOB_PUBLISHER_ID_ANDROID";

	public const int AdMobRefreshTime = 60;

	public const string CoroutineInitializeLoad = "InitializeLoad";
	public const float TimeWaitLoadBanner = 120f;
	
	public const int MaxRetryBanner = 3;
	public const float TimeWaitRetryBanner = 3f;
	
	public const float WaitCheckBanner = 0.2f;
	
	public const float TimeWaitStart = 5f;

	/// <summary>
	/// Set by the first Awake and read by every static member; a null here means no instance has
	/// woken yet.
	/// </summary>
	private static AdBannerObserver_iAd_AdMob sInstance = null;
	
	public string[] mAdMobTestDeviceId;
	
	public bool mIsStandby = false;
	public bool mIsStack = false;
	public AndroidJavaClass mPlugin = null;
	
	private bool _isShow = false;

	// ***********************************************************
	// property.
	// ***********************************************************
	public static AndroidJavaClass Plugin
	{
		get { return sInstance.mPlugin; }
	}
	
	private static bool isShow
	{
		get { return sInstance._isShow; }
	}
	
	// ***********************************************************
	// MonoBehaviour methods.
	// ***********************************************************	
	void Awake()
	{
		if (sInstance == null)
		{
			sInstance = this;
			
			_isShow = false;
			
			mPlugin = new AndroidJavaClass("jp.co.pelnotro.plugin.AdBannerController");
			mAdMobTestDeviceId = new string[]{ 
				"TEST_DEVICE_ID_1",
				"TEST_DEVICE_ID_2",
				"TEST_DEVICE_ID_3",
				"TEST_DEVICE_ID_4",
				"TEST_DEVICE_ID_5"
			};
			
			// Started by name, so this constant and the coroutine method's name must stay
			// identical.
			StartCoroutine(CoroutineInitializeLoad);
			
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Duplicates are removed so the shared instance and its single loop stay the only
			// ones.
			Destroy(gameObject);
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	// ***********************************************************
	// private methods.
	// ***********************************************************
	private IEnumerator InitializeLoad()
	{
		yield return new WaitForSeconds(TimeWaitStart);
		
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is looked up once and reused by every tryCreateBanner call.
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		while (true)
		{
			if (sInstance._isShow)
			{
				mPlugin.CallStatic("tryCreateBanner", activity, AdMobPublisherId_Android, mAdMobTestDeviceId);
			}
			
			// Max(30, 60) gives a 60-second wait per pass, with 30 seconds as the lowest interval.
			yield return new WaitForSeconds(Mathf.Max(30f, AdMobRefreshTime));
		}
	}
	
	// ***********************************************************
	// public static methods.
	// ***********************************************************
	public static void Initialize()
	{
		sInstance._isShow = true;
	}
	
	public static void Hide()
	{
		// Only acts when showing is on, so the plugin receives tryHideBanner at most once per
		// Initialize.
		if (sInstance._isShow)
		{
			sInstance._isShow = false;
			
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			Plugin.CallStatic("tryHideBanner", activity);
		}
	}

	public enum Position : int
	{
		top,
		bottom,
	}
}
