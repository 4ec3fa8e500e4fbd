/*
 * Drives the header bar. Awake caches the transform, the two point labels and the stage, book and
 * help buttons' colliders and image buttons in static fields. The static redisplay methods pick
 * the second-area or default counters from AppDataManager for the labels. Each click handler
 * checks its collider and may advance the tutorial. If AppManager allows the scene change, it
 * plays a sound, sets the header button art, saves when leaving the room scene, changes scene
 * after a short coroutine delay and logs a page view.
 */
using UnityEngine;

public class GUIHeaderManager : MonoBehaviour
{
	// ========================================
	// 定数
	// ========================================
	// ヘッダーのデフォルトの描画位置
	public const float defaultHeaderPositionY = 4.8f;

	// 次のシーンに移動する際の待機時間
	public const float TimeWaitChangeScene = 0.01f;
	


	// ========================================
	// 変数
	// ========================================
	#region GameObject,Component

	// Transformコンポーネント
	public static Transform _transform;
	// ハピネスポイントを描画しているUILabel
	public static UILabel labelHappyPoint;
	// キャッチポイントを描画しているUILabel
	public static UILabel labelCatchPoint;
	// ステージボタンのボックスコライダーコンポーネント
	public static BoxCollider boxBtnStage;
	// 図鑑ボタンのボックスコライダーコンポーネント
	public static BoxCollider boxBtnBook;
	// ヘルプボタンのボックスコライダーコンポーネント
	public static BoxCollider boxBtnHelp;
	// ステージボタンのUIImageButtonコンポーネント
	public static UIImageButton ibBtnStage;
	// 図鑑ボタンのUIImageButtonコンポーネント
	public static UIImageButton ibBtnBook;
	// ヘルプボタンのUIImageButtonコンポーネント
	public static UIImageButton ibBtnHelp;

	#endregion


	// ========================================
	// メソッド
	// ========================================
	#region Unity

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// Each static reference is assigned only while still null, so a later header's Awake keeps
		// the references already cached.
		if (_transform == null) {
			_transform = transform;
		}
		if (labelHappyPoint == null) {
			labelHappyPoint = transform.Find("Header/LabelHappyPoint").GetComponent<UILabel>();
		}
		if (labelCatchPoint == null) {
			labelCatchPoint = transform.Find("Header/LabelCatchPoint").GetComponent<UILabel>();
		}
		// The six button references are filled together, gated on boxBtnStage alone.
		if (boxBtnStage == null) {
			boxBtnStage = transform.Find("Header/BtnStage").GetComponent<BoxCollider>();
			boxBtnBook = transform.Find("Header/BtnBook").GetComponent<BoxCollider>();
			boxBtnHelp = transform.Find("Header/BtnHelp").GetComponent<BoxCollider>();
			ibBtnStage = transform.Find("Header/BtnStage").GetComponent<UIImageButton>();
			ibBtnBook = transform.Find("Header/BtnBook").GetComponent<UIImageButton>();
			ibBtnHelp = transform.Find("Header/BtnHelp").GetComponent<UIImageButton>();
		}
	}
	
	void Start()
	{
		RedisplayHappyPoint();
		RedisplayCatchPoint();
	}
	
	void Update()
	{}

	#endregion


	#region Display,Set
	
	/// <summary>
	/// ポイントの表示を再描画する
	/// </summary>
	public static void RedisplayPoint()
	{
		RedisplayHappyPoint();
		RedisplayCatchPoint();
	}
	
	/// <summary>
	/// ハピネスポイントの表示を再描画する
	/// </summary>
	public static void RedisplayHappyPoint()
	{
		// Only Area2nd reads the separate second-area counter; every other area value uses the
		// default counter.
		if (AppDataManager.GetArea() == (int)OjisanData.Area.Area2nd) {
			SetTextHappyPoint(AppDataManager.GetHappyPoint2nd());
		} else {
			SetTextHappyPoint(AppDataManager.GetHappyPoint());
		}
	}

	/// <summary>
	/// キャッチポイントの表示を再描画する
	/// </summary>
	public static void RedisplayCatchPoint()
	{
		if (AppDataManager.GetArea() == (int)OjisanData.Area.Area2nd) {
			SetTextCatchPoint(AppDataManager.GetCatchPoint2nd());
		} else {
			SetTextCatchPoint(AppDataManager.GetCatchPoint());
		}
	}

	/// <summary>
	/// ハピネスポイントの表示テキストを指定ポイントで更新する
	/// </summary>
	/// <param name="point">ハピネスポイント</param>
	public static void SetTextHappyPoint(int point)
	{
		// Before any header's Awake has cached the label, this does nothing.
		if (labelHappyPoint != null) {
			labelHappyPoint.text = point.ToString();
		}
	}

	/// <summary>
	/// キャッチポイントの表示テキストを指定ポイントで更新する
	/// </summary>
	/// <param name="point">キャッチポイント</param>
	public static void SetTextCatchPoint(int point)
	{
		if (labelCatchPoint != null) {
			labelCatchPoint.text = point.ToString();
		}
	}

	/// <summary>
	/// プレイルームを終了している場合セーブをして終了する。
	/// </summary>
	private void SaveDataIfExitRoom()
	{
		// Saves only when the current scene is the room scene, that is, when a header button is
		// leaving it.
		if (Application.loadedLevelName.Equals(AppConst.SceneNameRoom)) {
			AppDataManager.Save();
		}
	}

	#endregion


	#region UI

	/// <summary>
	/// UIを操作可能かどうか設定する
	/// </summary>
	/// <param name="enable">UI操作設定フラグ</param>
	public static void SetClickableUI(bool enable)
	{
		// Requires a header's Awake to have run first, since all six references are used without
		// null checks.
		boxBtnStage.enabled = enable;
		boxBtnBook.enabled = enable;
		boxBtnHelp.enabled = enable;
		
		ibBtnStage.enabled = enable;
		ibBtnBook.enabled = enable;
		ibBtnHelp.enabled = enable;
	}
	
	/// <summary>
	/// ヘッダーのステージボタンをタップした際に呼ばれる
	/// </summary>
	public void OnClickBtnStage()
	{
		// A collider disabled through SetClickableUI(false) blocks this handler even when it is
		// called directly.
		if (!boxBtnStage.enabled) {
			return;
		}
		
		// チュートリアル：次の手順へ
		if (!AppManager.EqualsSceneName(AppConst.SceneNameDesignCheckCommonUI)) {
			TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnStage);
		}

		// Both list scenes must allow the change, whatever area the player is in, before anything
		// else happens.
		if (!AppManager.IsEnableChangeScene(AppConst.SceneNameFusumaList) || !AppManager.IsEnableChangeScene(AppConst.SceneNameFusumaList2)) {
			return;
		}

		AudioManager.PlaySe(AudioManager.SE.DecideHeader);
		if (AppDataManager.GetArea() == (int)OjisanData.Area.Area2nd) {
			InstallationHeader.PreInitializeHeaderButton(AppConst.SceneNameFusumaList2);
			// Saves before the delay, while the room scene is still the loaded level, so the
			// scene-name check in SaveDataIfExitRoom still matches.
			SaveDataIfExitRoom();
			// The change runs after TimeWaitChangeScene through a coroutine on this component; the
			// page view below is logged at once, before the change.
			StartCoroutine(LoopUtil.DelayLoop(TimeWaitChangeScene, () => {
				AppManager.ChangeScene(AppConst.SceneNameFusumaList2);
			}));
		} else {
			InstallationHeader.PreInitializeHeaderButton(AppConst.SceneNameFusumaList);
			SaveDataIfExitRoom();
			StartCoroutine(LoopUtil.DelayLoop(TimeWaitChangeScene, () => {
				AppManager.ChangeScene(AppConst.SceneNameFusumaList);
			}));
		}

		//アクセスカウント
		GoogleAnalytics.TrackPageView("/button/header/stage", false);
	}
	
	/// <summary>
	/// ヘッダーの図鑑ボタンをタップした際に呼ばれる
	/// </summary>
	public void OnClickBtnBook()
	{
		if (!boxBtnBook.enabled) {
			return;
		}
		
		// チュートリアル：次の手順へ
		if (!AppManager.EqualsSceneName(AppConst.SceneNameDesignCheckCommonUI)) {
			TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnBook);
		}
		
		if (!AppManager.IsEnableChangeScene(AppConst.SceneNameBook)) {
			return;
		}
		AudioManager.PlaySe(AudioManager.SE.DecideHeader);
		InstallationHeader.PreInitializeHeaderButton(AppConst.SceneNameBook);
		SaveDataIfExitRoom();
		StartCoroutine(LoopUtil.DelayLoop(TimeWaitChangeScene, () => {
			AppManager.ChangeScene(AppConst.SceneNameBook);
		}));

		//アクセスカウント
		GoogleAnalytics.TrackPageView("/button/header/book", false);
	}
	
	/// <summary>
	/// ヘッダーのヘルプボタンをタップした際に呼ばれる
	/// </summary>
	public void OnClickBtnHelp()
	{
		// Unlike the stage and book buttons, the help button does not advance the tutorial.
		if (!boxBtnHelp.enabled) {
			return;
		}
		if (!AppManager.IsEnableChangeScene(AppConst.SceneNameHelp)) {
			return;
		}
		AudioManager.PlaySe(AudioManager.SE.DecideHeader);
		InstallationHeader.PreInitializeHeaderButton(AppConst.SceneNameHelp);
		SaveDataIfExitRoom();
		StartCoroutine(LoopUtil.DelayLoop(TimeWaitChangeScene, () => {
			AppManager.ChangeScene(AppConst.SceneNameHelp);
		}));

		//アクセスカウント
		GoogleAnalytics.TrackPageView("/button/header/help", false);
	}

	#endregion


	#region Get

	/// <summary>
	/// デフォルトの描画位置のヘッダーの描画Y軸位置に対しての、現在のヘッダーの描画Y軸位置の割合を取得する
	/// </summary>
	public static float GetHeaderPositionRateY()
	{
		// Returns 1 when no header has been cached or the zoom rate is 1; otherwise, for example,
		// a header at Y 2.4 gives 2.4 / 4.8 = 0.5.
		if (_transform == null || MainCameraManager.ZoomRate == 1f) {
			return 1f;
		}
		return _transform.position.y / defaultHeaderPositionY;
	}

	#endregion
}
