/*
 * Keeps one audio object alive across scenes, owning a looping background track loaded from
 * Resources and one AudioSource per serialized clip for effects. Awake keeps the first instance,
 * builds the sources and destroys later duplicates. Start applies the saved on/off flags from
 * AppDataManager and starts the music. Static methods reach the sources through _instance, so they
 * need Awake to have run.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	const string BGMResourcePath = "Audio/BGM/BGM12";

	/// <summary>
	/// Each value is cast to int and used as an index into the effect sources, so this order must
	/// match _clips; a value at or past _clips.Length throws IndexOutOfRangeException.
	/// </summary>
	public enum SE
	{
		DecideHeader,
		TouchTitle,
		SelectRoomBell,
		SelectRoomClappers,
		BackRoom,
		FusumaOpen,
		FusumaClose,
		DecideFoodFree,
		DecideFoodPay,
		OK,
		Cancel,
		FoodOpen,
		GetPoint,
		OjisanDetail,
		TurnPage,
		Decide,
		Kabuki,
		Ching,
		Puff,
		vc1,
		vc2,
		vc3,
		vc4,
		vc5,
		vc6,
		vc7,
		vc8,
		vc9,
		vc10,
		vc11,
		vc12,
		vc13,
		vc14,
		vc15,
		vc16,
		vc201,
		vc202,
		vc203,
		vc204,
		vc205,
		vc206,
		vc207,
		vc208,
		vc209,
		vc210,
		vc211,
		vc212,
		vc213,
		vc214,
		vc215,
		vc216,
		vc217,
		vc218,
		vc219,
		vc220,
		vc221,
		vc222,
		vc223,
		vc224,
		vc225,
		vc226,
		vc227,
		vc228,
		vc229,
		vc230,
		vc231,
		vc232,
		vc233,
		vc234,
		vc235,
		vc236,
		vc237,
		vc238,
		vc239,
		vc240,
		vc241,
		vc242,
		vc243,
		vc244,
		vc245,
		vc246,
		vc_book1,
		vc_book2,
		vc_book3,
		vc_book4,
		vc_book5,
		vc_book6,
		vc_book7,
		vc_book8,
		vc_book9,
		vc_book10,
		vc_book11,
		vc_book12,
		vc_book13,
		vc_book14,
		vc_book15,
		vc_book16,
		vc_book17,
		vc_book18,
		vc_book19,
		vc_book20,
		vc_book21,
		vc_book22,
		vc_book23,
		vc_book24,
		vc_book25,
		vc_book26,
		vc_book27,
		vc_book28,
		vc_book29,
		vc_book30,
		vc_book31,
		vc_book32,
		vc_book33,
		vc_book34,
		vc_book35,
		vc_book36,
		vc_book37,
		vc_book38,
		vc_book39,
		vc_book40,
		vc_book41,
		vc_book42,
		vc_book43,
		vc_book44,
		vc_book45,
		vc_book46,
		vc_book47,
		vc_book48,
		vc_book49,
		vc_book50,
		vc_book51,
		vc_book52,
		vc_book53,
		vc_book54,
		setsuzoku_Lv2,
		setsuzoku_Lv3,
		setsuzoku_Lv4,
		setsuzoku_Lv5,
		setsuzoku_Lv6
	}

	[SerializeField]
	AudioClip[] _clips;

	static AudioManager _instance;
	public static AudioManager Instance { get { return _instance; } }

	AudioSource _bgmSource;
	static AudioSource BgmSource { get { return _instance._bgmSource; } }

	AudioSource[] _seSource;
	static AudioSource[] SeSource { get { return _instance._seSource; } }

	/// <summary>
	/// Both stay false until Start reads the saved settings, so effects requested earlier are
	/// silently skipped.
	/// </summary>
	bool _bgmEnabled = false;
	bool _seEnabled = false;

    void Awake()
    {
		if(_instance == null)
		{
			_instance = this;
			InitSe();
			InitBgm();
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
    }

    void Start()
    {
		_bgmEnabled = AppDataManager.IsBgmEnabled();
		_seEnabled  = AppDataManager.IsSeEnabled();

		// Disabled music keeps playing at volume 0, so re-enabling it later only needs a volume
		// change.
		_bgmSource.volume = _bgmEnabled ? 1f : 0f;
		_bgmSource.Play();
    }

	void InitSe()
	{
		// One source per clip lets different effects overlap, while replaying the same effect
		// restarts its source.
		_seSource = new AudioSource[_clips.Length];
		for( int i = 0; i < _seSource.Length; i++ )
		{
			_seSource[i] = gameObject.AddComponent<AudioSource>();
			_seSource[i].clip = _clips[i];
		}
	}

	void InitBgm()
	{
		_bgmSource = gameObject.AddComponent<AudioSource>();
		_bgmSource.clip = (AudioClip)Resources.Load(BGMResourcePath, typeof(AudioClip));
		_bgmSource.loop = true;
	}

	public static void PlaySe(SE se)
	{
		if(!_instance._seEnabled) return;

		// Pitch is reset because PlaySePitch may have left another value on this shared source.
		SeSource[(int)se].loop   = false;
		SeSource[(int)se].pitch  = 1.0f;
		SeSource[(int)se].Play();
	}

	public static void PlaySePitch(SE se, float Pitch)
	{
		if(!_instance._seEnabled) return;
		SeSource[(int)se].loop   = false;
		SeSource[(int)se].pitch  = Pitch;
		SeSource[(int)se].Play();
	}

	public static void PlaySeOnce(SE se)
	{
		if(!_instance._seEnabled) return;
		if(SeSource[(int)se].isPlaying) return;
		// Pitch is not reset here, so the effect plays at whatever pitch was last set on its
		// source.
		SeSource[(int)se].loop   = false;
		SeSource[(int)se].Play();
	}
	
	public static void PlaySeOncePitch(SE se, float Pitch)
	{
		if(!_instance._seEnabled) return;
		if(SeSource[(int)se].isPlaying) return;
		SeSource[(int)se].loop   = false;
		SeSource[(int)se].pitch  = Pitch;
		SeSource[(int)se].Play();
	}

	public static void PlaySeWithLoop(SE se)
	{
		if(!_instance._seEnabled) return;
		// The loop runs until StopSe is called for the same effect.
		SeSource[(int)se].loop = true;
		SeSource[(int)se].Play();
	}

	public static void StopSe(SE se)
	{
		// No enabled check here, so a running loop can still be stopped after effects are turned
		// off.
		SeSource[(int)se].Stop();
	}

	public static void SetBgmEnabled(bool enable, bool withSave = true)
	{
		AppDataManager.SetBgmEnabled(enable);
		// Passing withSave as false lets a caller change several settings and save once
		// afterwards.
		if(withSave)
			AppDataManager.Save();

		BgmSource.volume = enable ? 1f : 0f;
		_instance._bgmEnabled = enable;
	}

	public static void SetSeEnabled(bool enable, bool withSave = true)
	{
		AppDataManager.SetSeEnabled(enable);
		if(withSave)
			AppDataManager.Save();
		
		// Unlike the music setting, no source is touched; only later play calls are blocked.
		_instance._seEnabled = enable;
	}
}
