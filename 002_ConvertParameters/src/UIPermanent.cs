/*
 * Keeps one UI root alive across scene loads. The first instance stores itself and its GameObject
 * and is marked DontDestroyOnLoad, while later copies destroy themselves. Start then sets up the
 * header and footer found under the stored object, followed by the dialog and tutorial managers.
 */
using UnityEngine;

public class UIPermanent : MonoBehaviour
{
	static private UIPermanent _instance = null;
	static private GameObject _gameObject = null;
	static public UIPermanent Instance { get{ return _instance; } }

	void Awake()
	{
		// UIPermanent初期化
		if (_instance == null)
		{
			_instance = this;
			_gameObject = gameObject;
			// 破棄しない
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// 2枚目以降は破棄
			Destroy(gameObject);
		}
	}

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Initialize()
	{
		// ヘッダ
		InstallationHeader header = _gameObject.GetComponentInChildren<InstallationHeader>();
		// GetComponentInChildren returns null when no such child exists, so the stored hierarchy
		// must contain both an InstallationHeader and an InstallationFooter.
		header.InitializeHeaderGUI();

		// フッタ
		InstallationFooter footer = _gameObject.GetComponentInChildren<InstallationFooter>();
		footer.InitializeFooterGUI();

		// ダイアログ
		DialogManager.Initialize();
		// チュートリアル
		TutorialManager.Initialize();

		// 2ndチュートリアル完了の場合
		if ( AppDataManager.IsCompleteTutorial2nd() )
		{
			AdBannerObserver.Initialize();
			AppDriverLaunch.Stop();
		}
		// チュートリアル完了・エンディング未完了の場合
		else if( AppDataManager.IsCompleteTutorial() && ! AppDataManager.IsFinishedEnding() )
		{
			AdBannerObserver.Initialize();
			AppDriverLaunch.Stop();
		}
	}
}
