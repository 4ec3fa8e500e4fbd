/*
 * Runs a step-by-step tutorial overlay that survives scene loads. It has a first-run sequence and
 * a second sequence that runs after the ending, and each keeps its progress in AppDataManager as
 * an enum value. ShowTutorial and ShowTutorial2nd read that value and reset the overlay: anchor,
 * arrows, blinking text icon and message. They switch off every BoxCollider in the scene, then
 * call a per-stage method that re-enables only the control the player must press and points arrows
 * at it. A step advances either by clicking the message (OnClickButtonMessage, then
 * NextStepTutorial, then a redraw) or by a game event passed to NextStepTutorialByEvent, which
 * only accepts events that match the current step. Advancing adds one to the enum's integer value,
 * so the enum order is the script order. All state hangs off the single static _instance, which
 * the static accessors dereference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Kept as one persistent instance. Awake stores it in _instance, and every static helper below
/// reaches UI objects through it.
/// </summary>
public class TutorialManager : MonoBehaviour
{

#region Constants
	/*--------------------------------------------------*/
	// 定数
	/*--------------------------------------------------*/

	/** チュートリアルのアンカーY(上) */
	public const float TutorialYFromTop = -190f;

	/** チュートリアルのアンカーY(下) */
	public const float TutorialYFromBottom = 125f;

	/** ハイライトルループの待ち時間 */
	public const float WaitHighlight = 3f;

	/** チュートリアルで生成するおじさんの数 */
	public const int GenerateOjisanNum = 3;

	/** 尺のしゃべりループのコルーチン */
	public const string CoroutineShakuSpeakLoop = "ShakuSpeakLoop";

	/** 尺のしゃべりループの待ち時間（秒） */
	public const float WaitSpeak = 3f;

	/** テキストアイコンのフェードのコルーチン */
	public const string CoroutineFadeTextIcon = "FadeTextIcon";

	/** テキストアイコンのフェード：見続ける時間 */
	public const float TimeLookTextIcon = 0.5f;

	/** テキストアイコンのフェード：フェードする時間 */
	public const float TimeFadeTextIcon = 0.5f;

	/** 矢印のスイングループの待ち時間 */
	public const float WaitFadeTextIcon = 0.01f;
#endregion


#region Enum
	/*--------------------------------------------------*/
	// 列挙型
	/*--------------------------------------------------*/

	/** 矢印のタイプ */
	public enum Arrow
	{
		/// <summary>
		/// SetArrow turns this direction into a Z rotation of the sprite, and SwingArrowLoop turns
		/// it into the swing axis and sign.
		/// </summary>
		Top,
		Right,
		Bottom,
		Left
	}

	/** 矢印のタイプ */
	public enum ArrowNum
	{
		/// <summary>
		/// Picks which of the five pointer sprites SetArrow shows. Each sits under its own parent
		/// object, so several can be placed at once, as DetailSNSLoop does with three arrows.
		/// </summary>
		Arrow1,
		Arrow2,
		Arrow3,
		Finger1,
		Finger2
	}

	/** チュートリアル進捗 */
	public enum Tutorial
	{
		/// <summary>
		/// Order is load-bearing. NextStepTutorial advances by adding one to the integer value, and
		/// GetTutorialType groups steps by comparing against the *Start members. A new step must
		/// sit inside its stage's range and directly after the step that precedes it.
		/// </summary>
		None,						// なし
		
		FusumaList1Start,			// おふすま一覧ページの1が枯れた状態のチュートリアル開始
		SelectRoomFusumaList1,		// 説明ページ1
		SelectRoomFusumaList2,		// 説明ページ2
		SelectRoomFusumaList3,		// おふすま1の中古へ移動指示
		
		Room1Start,					// ルーム1の1が枯れた状態のチュートリアル開始
		SelectFoodRoom1,			// ごはんを選択して下さい
		SelectFoodRoom2,			// チュートリアル会話体験ページ1
		SelectFoodRoom3,			// チュートリアル会話体験ページ2
		SelectFoodRoom4,			// フリーChoiceを選択して下さい
		SelectFoodRoom5,			// 選択したフードをお公家に付けますか？
		CatchRoom1,					// お公家が来て襖が2秒開く
		CatchRoom2,					// なぜ早く捕まえる必要があるのか解説
		CatchRoom3,					// お公家をタッチ
		CatchRoom4,					// チュートリアル気分アップ１
		CatchRoom5,					// チュートリアル気分アップ２
		CatchRoom6,					// 本を見て下さい
		
		Book1Start,					// 本のチュートリアル開始
		DetailBook1,				// お公家の紹介ページ
		DetailBook2,				// ひと通り本を見たら次いって下さい
		
		FusumaList2Start,			// おふすま一覧ページの2が枯れた状態のチュートリアル開始

		Room2Start,					// ルーム2の1が枯れた状態のチュートリアル開始
		AttackObasanRoom1,			// おば様来る襲われる　チュートリアル体験ページ
		AttackObasanRoom2,			// おば様が捕まりおば様を捕まえて下さいと促す
		ReSettingFoodRoom1,			// ごはんを変更して下さい
		SpeechFoodRoom1,			// お公家に喋りかける
		SpeechFoodRoom2,			// お公家に喋りかける
		/// <summary>
		/// Last step. NextStepTutorial treats it as the finish: it marks the tutorial complete and
		/// changes scene instead of incrementing.
		/// </summary>
		TutorialLastRoom1			// 家事へ
	}
	
	/** チュートリアル進捗タイプ */
	public enum TutorialType
	{
		/// <summary>
		/// GetTutorialType assigns a real stage in every branch, so it never returns None. None
		/// only appears in switches, where it is handled like FusumaList1.
		/// </summary>
		None,
		FusumaList1,
		Room1,
		Book1,
		FusumaList2,
		Room2
	}
	
	/** チュートリアルイベント */
	public enum Event
	{
		/// <summary>
		/// NextStepTutorialByEvent returns at once for None. CloseOjisanDetail passes its filter at
		/// any step, but only the steps listed in that method's second switch actually advance.
		/// </summary>
		None,
		OjisanDetail,		// お公家の紹介を表示
		FusumaPlant,		// おふすまを表示
		CatchOjisan,		// お公家を捕まえる
		BtnFood,			// ごはん選択
		BtnFoodFreeM,		// フリーChoiseを選択
		BtnDialogYes,		// ポップアップのはいを選択
		BtnStage,			// 次へを選択
		BtnBook,			// お本をクリック
		OpenFusuma,			// ルームページで何か膳が表示される
		CloseOjisanDetail,	// お公家の紹介を閉じる
	}
	
	/** チュートリアル2周目進捗 */
	public enum Tutorial2nd
	{
		/// <summary>
		/// Advanced by integer increment like Tutorial. None is treated as Title1 before
		/// incrementing, and FusumaList1Start is the finishing step.
		/// </summary>
		None,						// なし
		Title1,						// おぱんちゅ解説
		Title2,						// ミラレディ解説
		Title3,						// ゴットままりん解説
		Title4,						// タイトル4ページ説明
		FusumaList1Start			// おふすま一覧ページの1が枯れた状態のチュートリアル開始
	}
	
	/** チュートリアル2周目進捗タイプ */
	public enum TutorialType2nd
	{
		/// <summary>
		/// GetTutorialType2nd returns only Title or FusumaList1. None is handled in switches
		/// together with Title.
		/// </summary>
		None,
		Title,
		FusumaList1
	}
	
	/** チュートリアル2周目イベント */
	public enum Event2nd
	{
		/// <summary>
		/// Only Title4 advances on either event. Btn2ndStage skips the step check but still reaches
		/// the same progress switch.
		/// </summary>
		None,
		BtnStart,			// チュートリアルのおぱんちゅを選択
		Btn2ndStage			// 次へを選択
	}
#endregion


#region Field
	/*--------------------------------------------------*/
	// インスタンス
	/*--------------------------------------------------*/
	private static TutorialManager _instance;


	/*--------------------------------------------------*/
	// ローカル
	/*--------------------------------------------------*/
	private UIAnchor _anchorTutorial;
	/// <summary>
	/// Child named "Tutorial" under the anchor. SetAnchorTop and SetAnchorBottom move its local Y
	/// to TutorialYFromTop or TutorialYFromBottom.
	/// </summary>
	private Transform _tTutorial;
	/// <summary>
	/// Character animation beside the message. ChangeShaku swaps its symbol, and SetEnableMessage
	/// toggles its collider.
	/// </summary>
	private MovieClipBehaviour _mcbShaku;
	/// <summary>
	/// Parent of the arrows, fingers and tutorial button. Update pins it at x=0, y=0 every frame,
	/// so the positions given to SetArrow are offsets from that point.
	/// </summary>
	private Transform _arrowBase;
	private UISprite _imageArrow1;
	private UISprite _imageArrow2;
	private UISprite _imageArrow3;
	private UISprite _imageFinger1;
	private UISprite _imageFinger2;
	private UISprite _imageTextIcon;
	private Transform _messageWindow;
	private Transform _buttonTutorial;
	private Transform _buttonMessage;
	private UILabel _labelMessage;
	/// <summary>
	/// Gate for OnClickButtonMessage. ShowTutorial and ShowTutorial2nd clear it on every redraw,
	/// and SetEnableMessage sets it. A message click therefore only counts on steps that call
	/// SetEnableMessage.
	/// </summary>
	private bool _isClickableMessage;

	/// <summary>
	/// Swing tuning, assigned in Awake. timeSwingArrow is the duration of the return leg in
	/// seconds. waitSwingArrow is the delay between ticks. moveSwingArrow is the amplitude in local
	/// units. accelSwingArrow is added to the outbound speed on each tick.
	/// </summary>
	public float timeSwingArrow;
	public float waitSwingArrow;
	public float moveSwingArrow;
	public float accelSwingArrow;


	/*--------------------------------------------------*/
	// プロパティ
	/*--------------------------------------------------*/
	public static TutorialManager Instance {
		get {
			return _instance;
		}
	}
	
	/// <summary>
	/// These static accessors dereference _instance without checking it. They may only be used
	/// while an instance exists, which is why public entry points check IsEnable, IsEnableTutorial
	/// or IsEnableTutorial2nd first.
	/// </summary>
	private static UIAnchor anchorTutorial {
		get {
			return _instance._anchorTutorial;
		}
	}

	private static Transform tTutorial {
		get {
			return _instance._tTutorial;
		}
	}

	private static MovieClipBehaviour mcbShaku {
		get {
			return _instance._mcbShaku;
		}
	}

	private static Transform arrowBase {
		get {
			return _instance._arrowBase;
		}
	}

	private static UISprite imageArrow1 {
		get {
			return _instance._imageArrow1;
		}
	}

	private static UISprite imageArrow2 {
		get {
			return _instance._imageArrow2;
		}
	}
	
	private static UISprite imageArrow3 {
		get {
			return _instance._imageArrow3;
		}
	}

	private static UISprite imageFinger1 {
		get {
			return _instance._imageFinger1;
		}
	}
	
	private static UISprite imageFinger2 {
		get {
			return _instance._imageFinger2;
		}
	}

	private static UISprite imageTextIcon {
		get {
			return _instance._imageTextIcon;
		}
	}

	private static Transform messageWindow {
		get {
			return _instance._messageWindow;
		}
	}

	private static Transform buttonTutorial {
		get {
			return _instance._buttonTutorial;
		}
	}
	
	private static Transform buttonMessage {
		get {
			return _instance._buttonMessage;
		}
	}

	private static UILabel labelMessage {
		get {
			return _instance._labelMessage;
		}
	}

	private static bool isClickableMessage {
		get {
			return _instance._isClickableMessage;
		}
	}
#endregion


#region Protected
	/*--------------------------------------------------*/
	// UnityEngine
	/*--------------------------------------------------*/
	/**
	 * Awake
	 */
	void Awake()
	{
		// The first instance is kept while the first-run tutorial is unfinished, or after the
		// ending while the second one is unfinished. Any other object, such as a copy placed in a
		// later scene once an instance already persists, destroys itself.
		if( _instance == null && !AppDataManager.IsCompleteTutorial() ) {
			_instance = this;
			_isClickableMessage = false;
			// Must run before anything else touches the accessors. It resolves every child
			// reference and may rewind the stored progress.
			InitializeLoad();
			
			// Swing parameters for SwingArrowLoop. At 0.2 acceleration per tick the outbound
			// travel after n ticks is 0.2·n(n+1)/2. That gives 38 after 19 ticks and 42 after 20,
			// so the 40 amplitude is reached on the twentieth tick and clamped.
			timeSwingArrow = 0.6f;
			waitSwingArrow = WaitFadeTextIcon;
			moveSwingArrow = 40f;
			accelSwingArrow = 0.2f;
			
			// Keeps the overlay and its coroutines alive across scene changes. This is what makes
			// the else branch reject later copies.
			DontDestroyOnLoad( gameObject );
		} else if( _instance == null && AppDataManager.IsFinishedEnding() && !AppDataManager.IsCompleteTutorial2nd() ) {
			_instance = this;
			_isClickableMessage = false;
			InitializeLoad();
			
			timeSwingArrow = 0.6f;
			waitSwingArrow = WaitFadeTextIcon;
			moveSwingArrow = 40f;
			accelSwingArrow = 0.2f;

			DontDestroyOnLoad( gameObject );
		} else {
			Destroy( gameObject );
			return;
		}
	}

	/**
	 * Start
	 */
	void Start()
	{	
	}

	/**
	 * Update
	 */
	void Update ()
	{	
		// Re-centres the arrow base every frame, so whatever moves it between frames is undone
		// before arrows are drawn.
		SetCenterArrowBase();
	}
#endregion

	
#region Method
	/**
	 * 現在のタイプを取得
	 * @return TutorialType
	 */
	public static TutorialType GetTutorialType()
	{
		// Example: stored progress CatchRoom3 is not below Book1Start's predecessors' limit of
		// Room1Start, but is below Book1Start, so the result is Room1.
		var type = TutorialType.None;
		var progress = AppDataManager.GetTutorialProgress();
		
		// These thresholds follow the order of Tutorial. Values before Room1Start run up to
		// SelectRoomFusumaList3, values before Book1Start up to CatchRoom6, values before
		// FusumaList2Start up to DetailBook2, and then FusumaList2Start alone. Reordering or adding
		// enum members shifts these ranges.
		if( progress < Tutorial.Room1Start ) {
			type = TutorialType.FusumaList1;
		} else if( progress < Tutorial.Book1Start ) {
			type = TutorialType.Room1;
		} else if( progress < Tutorial.FusumaList2Start ) {
			type = TutorialType.Book1;
		} else if( progress < Tutorial.Room2Start ) {
			type = TutorialType.FusumaList2;
		} else {
			type = TutorialType.Room2;
		}
		
		return type;
	}

	/**
	 * 現在の2周目タイプを取得
	 * @return TutorialType2nd
	 */
	public static TutorialType2nd GetTutorialType2nd()
	{
		var type = TutorialType2nd.None;
		var progress = AppDataManager.GetTutorialProgress2nd();

		// None through Title4 is the title stage. Only FusumaList1Start maps to the FusumaList1
		// stage.
		if( progress <= Tutorial2nd.Title4 ) {
			type = TutorialType2nd.Title;
		} else {
			type = TutorialType2nd.FusumaList1;
		}
		
		return type;
	}

	/**
	 * チュートリアルが行われるシーン名を取得
	 * @rerutn String
	 */
	public static string GetTutorialSceneName()
	{
		// Maps the current stage to the scene it runs in. IsEnableTutorial compares the loaded
		// scene against this, so a step only draws in its own scene. Example: Book1 yields
		// SceneNameBook.
		var sceneName = AppConst.SceneNameFusumaList;
		var tutorialType = GetTutorialType();
		
		switch( tutorialType ) {
			case TutorialType.None:
			case TutorialType.FusumaList1:
			case TutorialType.FusumaList2:
				sceneName = AppConst.SceneNameFusumaList;
				break;
			case TutorialType.Room1:
			case TutorialType.Room2:
				sceneName = AppConst.SceneNameRoom;
				break;
			case TutorialType.Book1:
				sceneName = AppConst.SceneNameBook;
				break;
		}
		return sceneName;
	}

	/**
	 * チュートリアルが行われるシーン名を取得(2周目用)
	 * @rerutn String
	 */
	public static string GetTutorialSceneName2nd()
	{
		// Title-stage steps belong to the title scene, and the final FusumaList1Start step belongs
		// to the fusuma list scene.
		var sceneName = AppConst.SceneNameTitle;
		var tutorialType = GetTutorialType2nd();
		
		switch( tutorialType ) {
			case TutorialType2nd.None:
			case TutorialType2nd.Title:
				sceneName = AppConst.SceneNameTitle;
				break;
			case TutorialType2nd.FusumaList1:
				sceneName = AppConst.SceneNameFusumaList;
				break;
		}
		return sceneName;
	}

	/**
	 * チュートリアルの初期化
	 */
	private void InitializeLoad()
	{
		// Resolves the overlay hierarchy by fixed names and paths. If the prefab lacks any of
		// them, the Find(...).transform or GetComponent call throws, so renaming a child requires
		// changing these paths.
		_anchorTutorial = gameObject.GetComponent<UIAnchor>();
		_tTutorial = _anchorTutorial.transform.Find("Tutorial").transform;
		
		_mcbShaku = _tTutorial.Find("MCBShaku").GetComponent<MovieClipBehaviour>();
		
		_arrowBase = _tTutorial.Find("ArrowBase").transform;
		_buttonTutorial = _arrowBase.Find("ButtonTutorial").transform;
		_imageArrow1 = _arrowBase.Find("Arrow1/ImageArrow1").GetComponent<UISprite>();
		_imageArrow2 = _arrowBase.Find("Arrow2/ImageArrow2").GetComponent<UISprite>();
		_imageArrow3 = _arrowBase.Find("Arrow3/ImageArrow3").GetComponent<UISprite>();
		_imageFinger1 = _arrowBase.Find("Finger1/ImageFinger1").GetComponent<UISprite>();
		_imageFinger2 = _arrowBase.Find("Finger2/ImageFinger2").GetComponent<UISprite>();
		
		_messageWindow = _tTutorial.Find("MessageWindow").transform;
		_buttonMessage = _messageWindow.Find("ButtonMessage").transform;
		_labelMessage = _buttonMessage.Find("LabelMessage").GetComponent<UILabel>();
		_imageTextIcon = _buttonMessage.Find("ImageTextIcon").GetComponent<UISprite>();
		
		// Rewinds the saved progress to the first step of its stage, so a restarted session
		// replays the stage from the start. Example: saved CatchRoom3 is Room1, which is stored
		// back as Room1Start. Any Title-stage step becomes Title1.
		if( AppDataManager.IsFinishedEnding() && !AppDataManager.IsCompleteTutorial2nd() ) {
			var tutorialType = GetTutorialType2nd();
			switch( tutorialType ) {
				case TutorialType2nd.None:
				case TutorialType2nd.Title:
					AppDataManager.SetTutorialProgress2nd( Tutorial2nd.Title1 );
					break;
				case TutorialType2nd.FusumaList1:
					AppDataManager.SetTutorialProgress2nd( Tutorial2nd.FusumaList1Start );
					break;
			}
		} else {
			var tutorialType = GetTutorialType();
			switch( tutorialType ) {
				case TutorialType.None:
				case TutorialType.FusumaList1:
					AppDataManager.SetTutorialProgress( Tutorial.FusumaList1Start );
					break;
				case TutorialType.Room1:
					AppDataManager.SetTutorialProgress( Tutorial.Room1Start );
					break;
				case TutorialType.Book1:
					AppDataManager.SetTutorialProgress( Tutorial.Book1Start );
					break;
				case TutorialType.FusumaList2:
					AppDataManager.SetTutorialProgress( Tutorial.FusumaList2Start );
					break;
				case TutorialType.Room2:
					AppDataManager.SetTutorialProgress( Tutorial.Room2Start );
					break;
			}
		}
	}
	
	/**
	 * 有効かどうかチェック
	 * @return Boolean
	 */
	public static bool IsEnable()
	{
		// Unity's overloaded == makes a destroyed object compare equal to null, so this also
		// returns false after the overlay's GameObject has been destroyed.
		if( _instance == null || _instance.gameObject == null ) {
			return false;
		}
		
		return true;
	}
	
	/**
	 * 初期化
	 */
	public static void Initialize()
	{
		// Order matters here. First, once the relevant tutorial is complete, the persistent object
		// is destroyed and _instance is cleared, so every later check sees no tutorial. Then, in
		// the omikuji and complete scenes, the overlay is hidden. Otherwise the sequence for the
		// current run is drawn.
		if( !IsEnable() ) {
			return;
		}
		
		if( AppDataManager.IsFinishedEnding() && AppDataManager.IsCompleteTutorial2nd() ) {
			// 2周目チュートリアル完了しているなら削除
			if( _instance.gameObject != null ) {
				Destroy( _instance.gameObject );
				_instance = null;
			}
			return;
		} else if( !AppDataManager.IsFinishedEnding() && AppDataManager.IsCompleteTutorial() ) {
			// チュートリアル完了しているなら削除
			if( _instance.gameObject != null ) {
				Destroy( _instance.gameObject );
				_instance = null;
			}
			return;
		}

		// 操作できないシーンなら非表示
		if( Application.loadedLevelName == AppConst.SceneNameOmikuji || Application.loadedLevelName == AppConst.SceneNameComplete ) {
			// Both calls toggle the same anchor object, so one would be enough to hide it. The
			// pair keeps the two sequences symmetrical.
			SetEnableTutorial( false );
			SetEnableTutorial2nd( false );
			return;
		}

		if( AppDataManager.IsFinishedEnding() && !AppDataManager.IsCompleteTutorial2nd() ) {
			ShowTutorial2nd();
		} else {
			ShowTutorial();
		}
	}
	
	/**
	 * チュートリアル情報画面の可視状態
	 * @param Boolean enable
	 */
	public static void SetEnableTutorial( bool enable )
	{
		if( IsEnable() ) {
			// SetActiveRecursively flips the whole overlay hierarchy, including message window,
			// arrows and character. Turning it back on also reactivates children that
			// SetDisableMessage hid.
			anchorTutorial.gameObject.SetActiveRecursively( enable );
		}
	}

	/**
	 * チュートリアル情報画面の可視状態(2周目用)
	 * @param Boolean enable
	 */
	public static void SetEnableTutorial2nd( bool enable )
	{
		if( IsEnable() ) {
			anchorTutorial.gameObject.SetActiveRecursively( enable );
		}
	}
#endregion

	
#region Method View
	/**
	 * チュートリアル情報画面をトップへセット
	 */
	public static void SetAnchorTop()
	{
		// Side is set before InstallationHeader.SetAnchorHeader receives the anchor, and the local
		// Y offset is applied after, on the inner "Tutorial" transform rather than the anchor
		// itself.
		anchorTutorial.side = UIAnchor.Side.Top;
		InstallationHeader.SetAnchorHeader( anchorTutorial );
		CSTransform.SetLocalY( tTutorial, TutorialYFromTop );
	}

	/**
	 * チュートリアル情報画面をボトムへセット
	 */
	public static void SetAnchorBottom()
	{
		anchorTutorial.side = UIAnchor.Side.Bottom;
		InstallationFooter.SetAnchorFooter( anchorTutorial );
		CSTransform.SetLocalY( tTutorial, TutorialYFromBottom );
	}
	
	/**
	 * メッセージクリック時のハンドラ
	 */
	public void OnClickButtonMessage()
	{
		// Same test as Initialize to decide which sequence is running. Clicks are dropped when the
		// overlay is not active for this scene, or while the current step has not made the message
		// clickable. A second quick click is also ignored, because the redraw clears the flag
		// again.
		if( AppDataManager.IsFinishedEnding() && !AppDataManager.IsCompleteTutorial2nd() ) {
			if( !IsEnableTutorial2nd() ) {
				return;
			}
			if( !isClickableMessage ) {
				return;
			}
			NextStepTutorial2nd();
			ShowTutorial2nd();
		} else {
			if( !IsEnableTutorial() ) {
				return;
			}
			if( !isClickableMessage ) {
				return;
			}
			NextStepTutorial();
			ShowTutorial();	
		}
	}

	/**
	 * 次のチュートリアルに進める
	 */
	public static void NextStepTutorial()
	{
		// Called for both message clicks and accepted events. Only the final step is
		// special-cased; every other value is incremented, so the enum order defines the flow.
		var tutorialProgress = AppDataManager.GetTutorialProgress();
		switch( tutorialProgress ) {
			case Tutorial.TutorialLastRoom1:
				if( !AppDataManager.IsCompleteTutorial() ) {
					// The page view is only sent the first time completion is recorded.
					GoogleAnalytics.TrackPageView( "/event/tutorial_end", false );
				}
				// The block below undoes the tutorial's restrictions: it restores the header,
				// re-enables the common dialog buttons and hides the overlay, then leaves for the
				// fusuma list. Because the tutorial is now complete, the ShowTutorial that
				// OnClickButtonMessage runs afterwards returns early.
				AppDataManager.SetIsCompleteTutorial( true );
				{
					GUIHeaderManager.SetClickableUI( true );
					SetEnableAllUICommonDialog();
					SetEnableTutorial( false );
					
					// 去る前でも毎日おみくじを引けるように最終日を初期に戻す
					AppDataManager.SetLastOmikujiDay( string.Empty );
					
					AppManager.ChangeScene( AppConst.SceneNameFusumaList );				
				}
				return;
			default:
				// None is mapped to FusumaList1Start before the increment, so a fresh save jumps
				// to SelectRoomFusumaList1. Example: CatchRoom6 plus one is Book1Start, which also
				// changes the stage to Book1 and the target scene to the book scene.
				if( tutorialProgress == Tutorial.None ) {
					tutorialProgress = Tutorial.FusumaList1Start;
				}
				var tutorialNum = (int)tutorialProgress;
				tutorialNum++;
				tutorialProgress = (Tutorial)tutorialNum;
				
				AppDataManager.SetTutorialProgress( tutorialProgress );
				break;
		}
	}

	/**
	 * 次のチュートリアルに進める(2周目用)
	 */
	public static void NextStepTutorial2nd()
	{
		var tutorialProgress = AppDataManager.GetTutorialProgress2nd();
		switch( tutorialProgress ) {
			case Tutorial2nd.FusumaList1Start:
				// Completion of the second run mirrors NextStepTutorial's last-step branch, but
				// targets SceneNameFusumaList2 and sets the second-run completion flag.
				if( !AppDataManager.IsCompleteTutorial2nd() ) {
					GoogleAnalytics.TrackPageView( "/event/tutorial_end_2nd", false );
				}
				AppDataManager.SetIsCompleteTutorial2nd( true );
				{
					GUIHeaderManager.SetClickableUI( true );
					SetEnableAllUICommonDialog();
					SetEnableTutorial2nd( false );
					
					// 去る前でも毎日おみくじを引けるように最終日を初期に戻す
					AppDataManager.SetLastOmikujiDay( string.Empty );
					
					AppManager.ChangeScene( AppConst.SceneNameFusumaList2 );				
				}
				return;
			default:
				// None is treated as Title1, so a fresh value advances to Title2. Example: Title4
				// plus one is FusumaList1Start, which moves the target scene from the title to the
				// fusuma list.
				if( tutorialProgress == Tutorial2nd.None ) {
					tutorialProgress = Tutorial2nd.Title1;
				}
				var tutorialNum = (int)tutorialProgress;
				tutorialNum++;
				tutorialProgress = (Tutorial2nd)tutorialNum;

				AppDataManager.SetTutorialProgress2nd( tutorialProgress );
				break;
		}
	}

	/**
	 * チュートリアルのイベントで進める
	 * @param TutorialEvent tutorialEvent
	 */
	public static void NextStepTutorialByEvent( Event tutorialEvent )
	{
		// This works in two passes. The first switch discards any event that does not belong to
		// the current step. The second decides whether to redraw after advancing. A step that
		// passes the filter but is missing from the second switch does not advance at all.
		if( !IsEnableTutorial() ) {
			return;
		}
		
		// Read once before any change. Both switches compare this value, not the advanced one.
		var progress = AppDataManager.GetTutorialProgress();

		switch( tutorialEvent )
		{
			case Event.None:
				return;
			case Event.OjisanDetail:
				if( progress != Tutorial.Book1Start ) {
					return;
				}
				break;
			case Event.FusumaPlant:
				if( progress != Tutorial.SelectRoomFusumaList3 && progress != Tutorial.FusumaList2Start ) {
					return;
				}
				break;
			case Event.CatchOjisan:
				if( progress != Tutorial.CatchRoom3 && progress != Tutorial.AttackObasanRoom2 ) {
					return;
				}
				break;
			case Event.BtnFood:
				if( progress != Tutorial.SelectFoodRoom1 && progress != Tutorial.ReSettingFoodRoom1 ) {
					return;
				}
				break;
			case Event.BtnFoodFreeM:
				if( progress != Tutorial.SelectFoodRoom4 ) {
					return;
				}
				break;
			case Event.BtnDialogYes:
				if( progress != Tutorial.SelectFoodRoom5 ) {
					return;
				}
				break;
			case Event.BtnStage:
				if( progress != Tutorial.DetailBook2 ) {
					return;
				}
				break;
			case Event.BtnBook:
				if( progress != Tutorial.CatchRoom6 ) {
					return;
				}
				break;
			case Event.OpenFusuma:
				if( progress != Tutorial.Room1Start && progress != Tutorial.CatchRoom1 && progress != Tutorial.Room2Start ) {
					return;
				}
				break;
			case Event.CloseOjisanDetail:
				break;
		}
		
		switch( progress ) {
			// Each of these steps is followed by a step in another scene; for example,
			// SelectRoomFusumaList3 plus one is Room1Start, which belongs to the room scene.
			// Redrawing here would fail IsEnableTutorial, so only the progress is stored.
			case Tutorial.SelectRoomFusumaList3:
			case Tutorial.CatchRoom6:
			case Tutorial.DetailBook2:
			case Tutorial.FusumaList2Start:
				NextStepTutorial();
				break;
			// The next step stays in the same scene, so the overlay is redrawn at once. Example:
			// CatchOjisan at AttackObasanRoom2 stores ReSettingFoodRoom1 and points at the food
			// button.
			case Tutorial.Room1Start:
			case Tutorial.SelectFoodRoom1:
			case Tutorial.SelectFoodRoom4:
			case Tutorial.SelectFoodRoom5:
			case Tutorial.CatchRoom1:
			case Tutorial.CatchRoom3:
			case Tutorial.Book1Start:
			case Tutorial.Room2Start:
			case Tutorial.AttackObasanRoom2:
			case Tutorial.ReSettingFoodRoom1:
				NextStepTutorial();
				ShowTutorial();
				break;
		}
	}

	/**
	 * チュートリアルのイベントで進める(2周目用)
	 * @param TutorialEvent tutorialEvent
	 */
	public static void NextStepTutorialByEvent2nd( Event2nd tutorialEvent )
	{
		// The second sequence has one event-driven step. Title4 moves to FusumaList1Start, which
		// belongs to another scene, so no redraw follows.
		if( !IsEnableTutorial2nd() ) {
			return;
		}
		
		var progress = AppDataManager.GetTutorialProgress2nd();

		switch( tutorialEvent )
		{
			case Event2nd.None:
				return;
			case Event2nd.BtnStart:
				if( progress != Tutorial2nd.Title4 ) {
					return;
				}
				break;
			case Event2nd.Btn2ndStage:
				break;
		}
		
		switch( progress ) {
			case Tutorial2nd.Title4:
				NextStepTutorial2nd();
				break;
		}
	}

	/**
	 * 尺の表情を変える
	 * @param MovieClipBehaviourUtil.Shaku shaku
	 */
	public static void ChangeShaku( MovieClipBehaviourUtil.Shaku shaku )
	{
		// Unity's null comparison skips this when the character was never found or has been
		// destroyed. The accessor itself still requires an instance.
		if( mcbShaku == null ) {
			return;
		}
		
		mcbShaku.symbolName = MovieClipBehaviourUtil.GetSymbolNameShaku( shaku );
		mcbShaku.loop = true;
		// Awake is invoked directly after symbolName and loop change, so the clip is set up again
		// with the new values.
		mcbShaku.Awake();
	}

	/**
	 * アローベースをキレイに移動するためのセット
	 */
	public static void SetCenterArrowBase()
	{
		// Uses SetX and SetY, not the SetLocal* helpers used for the arrows themselves.
		CSTransform.SetX( arrowBase, 0f );
		CSTransform.SetY( arrowBase, 0f );
	}
	
	/**
	 * 矢印の全てをセットする
	 * @param bool enable
	 */
	public static void SetEnableArrowAll( bool enable )
	{
		// Used by every redraw, and when a timed swing ends, to clear all pointers before new ones
		// are placed.
		SetEnableArrow1( enable );
		SetEnableArrow2( enable );
		SetEnableArrow3( enable );
		SetEnableFinger1( enable );
		SetEnableFinger2( enable );
	}
	
	/**
	 * 矢印1をセットする
	 * @param bool enable
	 */
	public static void SetEnableArrow1( bool enable )
	{
		imageArrow1.gameObject.SetActiveRecursively( enable );
	}
	
	/**
	 * 矢印2をセットする
	 * @param bool enable
	 */
	public static void SetEnableArrow2( bool enable )
	{
		imageArrow2.gameObject.SetActiveRecursively( enable );
	}
	
	/**
	 * 矢印3をセットする
	 * @param bool enable
	 */
	public static void SetEnableArrow3( bool enable )
	{
		imageArrow3.gameObject.SetActiveRecursively( enable );
	}
	
	/**
	 * 指1をセットする
	 * @param bool enable
	 */
	public static void SetEnableFinger1( bool enable )
	{
		imageFinger1.gameObject.SetActiveRecursively( enable );
	}
	
	/**
	 * 指2をセットする
	 * @param bool enable
	 */
	public static void SetEnableFinger2( bool enable )
	{
		imageFinger2.gameObject.SetActiveRecursively( enable );
	}

	/**
	 * テキストアイコンをセットする
	 * @param bool enable
	 */
	public static void SetEnableTextIcon( bool enable )
	{
		// The icon's visibility and its blink coroutine are switched together, so the blink only
		// runs while the icon is shown. This needs _instance, because coroutines run on the
		// component.
		imageTextIcon.gameObject.SetActiveRecursively( enable );
		if( enable ) {
			_instance.StartFadeTextIcon();
		} else {
			_instance.StopFadeTextIcon();
		}
	}
	
	/**
	 * テキストアイコンのフェードモーションを開始する
	 */
	public void StartFadeTextIcon()
	{
		// Stopping first means repeated calls restart the blink instead of stacking loops.
		// Starting by name is what lets StopCoroutine(string) stop it, and the constant must match
		// the method name exactly.
		StopCoroutine( CoroutineFadeTextIcon );
		StartCoroutine( CoroutineFadeTextIcon );
	}
	
	/**
	 * テキストアイコンのフェードモーションを止める
	 */
	public void StopFadeTextIcon()
	{
		StopCoroutine( CoroutineFadeTextIcon );
	}

	/**
	 * テキストアイコンのフェード
	 * 終わり際に少し止める
	 */
	public IEnumerator FadeTextIcon()
	{
		// The icon is held fully visible for TimeLookTextIcon, then alternates between fading out
		// and fading in. Each phase lasts TimeLookTextIcon, and there is another hold after every
		// fade-in.
		bool isFadeOut = true;
		imageTextIcon.alpha = 1f;
		yield return new WaitForSeconds( TimeLookTextIcon );
		
		// This marks the end of the current fade phase. The first phase is a fade-out.
		float stopTime = Time.time + TimeLookTextIcon;
		while( true ) {
			// 終了処理
			if( Time.time >= stopTime ) {
				// At the end of a phase the alpha is snapped to its end value before the direction
				// flips. After a fade-in the icon also holds for a moment, so it lingers before
				// fading again.
				if( isFadeOut ) {
					imageTextIcon.alpha = 0f;
				} else {
					imageTextIcon.alpha = 1f;
					yield return new WaitForSeconds( TimeLookTextIcon );
				}
				isFadeOut = !isFadeOut;
				stopTime = Time.time + TimeLookTextIcon;
			}
			
			// アルファアップデート
			float alphaRate = ( TimeLookTextIcon - ( stopTime - Time.time ) ) / TimeLookTextIcon;
			if( isFadeOut ) {
				// フェードアウト
				alphaRate = 1f - alphaRate;
			}
			imageTextIcon.alpha = alphaRate;
			
			// Ticks every 0.01 s, which in practice means at most one update per frame.
			yield return new WaitForSeconds( WaitFadeTextIcon );
		}
	}
	
	
	/**
	 * チュートリアル情報画面のメッセージをクリック可能な状態にする
	 * @param bool enable
	 */
	public static void SetEnableMessage( bool enable )
	{
		// The click gate is opened regardless of the argument. The argument only switches the
		// colliders of the tutorial button, the message and the character. These colliders need
		// re-enabling because DisableAllUI turns off every active BoxCollider, the overlay's own
		// included.
		_instance._isClickableMessage = true;
		
		buttonTutorial.GetComponent<BoxCollider>().enabled = enable;
		buttonMessage.GetComponent<BoxCollider>().enabled = enable;
		
		// OFFの時には尺とテキストアイコンも非表示
		mcbShaku.GetComponent<BoxCollider>().enabled = enable;
		// Passing false leaves the text icon as it is. SetDisableMessage is the call that hides
		// it.
		if( enable ) {
			SetEnableTextIcon( enable );
		}
	}

	/**
	 * チュートリアル情報画面のメッセージをクリック不可能な状態にする
	 */
	public static void SetDisableMessage()
	{
		// Hides the message window and the character entirely. They come back when a redraw
		// reactivates the overlay hierarchy through SetEnableTutorial(true).
		buttonTutorial.GetComponent<BoxCollider>().enabled = false;
		
		// OFFの時には尺とメッセージウインドウも非表示
		messageWindow.gameObject.SetActiveRecursively( false );
		mcbShaku.gameObject.SetActiveRecursively( false );
		SetEnableTextIcon( false );
	}
	
	/**
	 * UIをクリック＆ドラッグ可能な状態にする
	 * @param GameObject uiObj
	 * @param Boolean isDraggable
	 */
	public static void SetEnableUI( GameObject uiObj, bool isDraggable = false )
	{
		// Whitelists one object after DisableAllUI. A null object, as returned by a failed
		// GameObject.Find, is tolerated, but the object must carry a BoxCollider or the next line
		// throws.
		if( uiObj == null ) {
			return;
		}
		uiObj.GetComponent<BoxCollider>().enabled = true;
		
		// ドラッグ不可能
		if( !isDraggable ) {
			var uiDragPanelContents = uiObj.GetComponent<UIDragPanelContents>();
			if( uiDragPanelContents != null ) {
				uiDragPanelContents.enabled = false;
			}
		}
		
		// DisableAllUI also disables UIImageButton, so it is turned back on here.
		var uiImageButton = uiObj.GetComponent<UIImageButton>();
		if( uiImageButton != null ) {
			uiImageButton.enabled = true;
		}
	}
	
	/**
	 * 矢印アローベース
	 * @param TutorialManager.Arrow arrow
	 * @param float x
	 * @param float y
	 * @param TutorialManager.ArrowNum arrowNum = TutorialManager.ArrowNum.Finger1
	 * @param float duration = 0f
	 */
	public static void SetArrow( Arrow arrow, float x, float y, ArrowNum arrowNum = ArrowNum.Finger1, float duration = 0f )
	{	
		// Shows the chosen sprite, rotates it to face the direction, moves its parent to (x, y)
		// and starts a swing. A positive duration hides all pointers after that many seconds. Zero
		// keeps the pointer swinging until the tutorial step changes.
		UISprite imageArrow = null;
		
		// アローのセット
		switch( arrowNum )
		{
			case ArrowNum.Arrow1:
				SetEnableArrow1( true );
				imageArrow = imageArrow1;
				break;
			case ArrowNum.Arrow2:
				SetEnableArrow2( true );
				imageArrow = imageArrow2;
				break;
			case ArrowNum.Arrow3:
				SetEnableArrow3( true );
				imageArrow = imageArrow3;
				break;
			case ArrowNum.Finger1:
				SetEnableFinger1( true );
				imageArrow = imageFinger1;
				break;
			case ArrowNum.Finger2:
				SetEnableFinger2( true );
				imageArrow = imageFinger2;
				break;
		}
		
		// アローの回転
		float rotationX = 0;
		float rotationY = 0;
		float rotationZ = 0;
		
		// Bottom is the sprite's unrotated orientation, and the others are quarter turns. Example:
		// Left gives Z = 270.
		switch( arrow ) {
			case Arrow.Top:
				rotationZ = 180;
				break;
			case Arrow.Right:
				rotationZ = 90;
				break;
			case Arrow.Bottom:
				rotationZ = 0;
				break;
			case Arrow.Left:
				rotationZ = 270;
				break;
		}
		
		// 上矢印の反転
		if( arrow == Arrow.Right ) {
			// For fingers pointing right, an extra 180° turn about X mirrors the sprite.
			switch( arrowNum ) {
				case ArrowNum.Finger1:
				case ArrowNum.Finger2:
					rotationX = 180f;
					break;
			}
		}
		
		// 回転セット
		CSTransform.SetLocalRotationXYZ( imageArrow.transform, rotationX, rotationY, rotationZ );
				
		// ポジションセット
		CSTransform.SetLocalX( imageArrow.transform.parent, x );
		CSTransform.SetLocalY( imageArrow.transform.parent, y );
				
		// 動かす
		_instance.SwingArrow( arrow, imageArrow, duration );	
	}
	
	/**
	 * 矢印を揺らす
	 * @param TutorialManager.Arrow arrow
	 * @param UISprite imageArrow
	 * @param float duration = 0
	 */
	public void SwingArrow( Arrow arrow, UISprite imageArrow, float duration = 0f )
	{
		// Every call starts a new coroutine on this component, so it runs independently of earlier
		// swings.
		StartCoroutine( SwingArrowLoop( arrow, imageArrow, duration ) );
	}
	
	/**
	 * 矢印を揺らすループ
	 * @param Arrow arrow
	 * @param UISprite imageArrow
	 * @parama float duration = 0
	 */
	public IEnumerator SwingArrowLoop( Arrow arrow, UISprite imageArrow, float duration = 0f )
	{
		// The step at the moment the swing starts. The loop exits once stored progress differs, so
		// pointers from a finished step stop moving without being tracked.
		var nowTutorial = AppDataManager.GetTutorialProgress();
		
		bool isHorizontal = true;
		bool isReverse = false;
		// Top and Bottom swing on Y, Left and Right on X. A reversed swing heads toward negative
		// values; for example, Left swings between 0 and -40 on X.
		switch( arrow ) {
			case Arrow.Top:
				isHorizontal = false;
				isReverse = false;
				break;
			case Arrow.Right:
				isHorizontal = true;
				isReverse = false;
				break;
			case Arrow.Bottom:
				isHorizontal = false;
				isReverse = true;
				break;
			case Arrow.Left:
				isHorizontal = true;
				isReverse = true;
				break;
		}
		
		// Zero means there is no time limit.
		float stopTime = 0f;
		if( duration > 0f ) {
			stopTime += Time.time + duration;
		}
		
		float nextTime = Time.time + timeSwingArrow;
		float fromVal = 0f;
		// One leg goes from fromVal (0) to toVal (±moveSwingArrow) with growing speed. The other
		// comes back linearly over timeSwingArrow.
		float toVal = !isReverse ? moveSwingArrow : -moveSwingArrow;
		float moveVal = 0f;
		bool isBack = false;
		float accel = 0f;
		
		var t = imageArrow.transform;
		while( true ) {
			// アローを非表示にして終了
			if( stopTime > 0f && Time.time >= stopTime ) {
				// When a timed swing expires, every arrow and finger is hidden, not only this
				// sprite.
				SetEnableArrowAll( false );
				break;
			}

			//現在のチュートリアル状況が違っていた場合は抜ける
			if( nowTutorial != AppDataManager.GetTutorialProgress() ){
				break;
			}
			
			bool isEnd = false;

			// 状態変更のチェック
			if( !isBack ) {
				if( !isHorizontal && !isReverse ) {
					// 正
					if( t.localPosition.y >= toVal ) {
						isEnd = true;
					}
				} else if( !isHorizontal && isReverse ) {
					// 逆
					if( t.localPosition.y <= toVal ) {
						isEnd = true;
					}
				} else if( isHorizontal && !isReverse ) {
					if( t.localPosition.x >= toVal ) {
						isEnd = true;
					}
				} else if( isHorizontal && isReverse ) {
					if( t.localPosition.x <= toVal ) {
						isEnd = true;
					}
				}
				// 状態変更
				if( isEnd ) {
					if( !isHorizontal ) {
						CSTransform.SetLocalY( t, toVal );
					} else {
						CSTransform.SetLocalX( t, toVal );
					}
					isBack = !isBack;
					accel = 0f;
					nextTime = Time.time + timeSwingArrow;
				}
			} else {
				if( !isHorizontal && !isReverse ) {
					// 正
					if( t.localPosition.y <= fromVal ) {
						isEnd = true;
					}
				} else if( !isHorizontal && isReverse ) {
					// 逆
					if( t.localPosition.y >= fromVal ) {
						isEnd = true;
					}
				} else if( isHorizontal && !isReverse ) {
					if( t.localPosition.x <= fromVal ) {
						isEnd = true;
					}
				} else if( isHorizontal && isReverse ) {
					if( t.localPosition.x >= fromVal ) {
						isEnd = true;
					}
				}
				// 元に戻す
				if( isEnd ) {
					if( !isHorizontal ) {
						CSTransform.SetLocalY( t, fromVal );
					} else {
						CSTransform.SetLocalX( t, fromVal );
					}
					isBack = !isBack;
					accel = 0f;
				}
			}
			
			// 状態更新
			if( !isBack ) {
				accel += accelSwingArrow;
				if( !isHorizontal ) {
					if( !isReverse ) {
						CSTransform.SetLocalY( t, t.localPosition.y + accel );
					} else {
						CSTransform.SetLocalY( t, t.localPosition.y - accel );
					}
				} else {
					if( !isReverse ) {
						CSTransform.SetLocalX( t, t.localPosition.x + accel );
					} else {
						CSTransform.SetLocalX( t, t.localPosition.x - accel );
					}
				}
			} else {
				// 2点間のLerp的なやつ
				float lerpRate = ( timeSwingArrow - ( nextTime - Time.time ) ) / timeSwingArrow;
				if( !isReverse ) {
					moveVal = ( toVal ) - ( moveSwingArrow * lerpRate );
				} else {
					moveVal = ( toVal ) + ( moveSwingArrow * lerpRate );
				}
				
				if( !isHorizontal ) {
					CSTransform.SetLocalY( t, moveVal );
				} else {
					CSTransform.SetLocalX( t, moveVal );
				}
			}
			
			yield return new WaitForSeconds( waitSwingArrow );
		}
		
		// 元の位置に戻す
		if( isHorizontal ) {
			CSTransform.SetLocalX( t, fromVal );
		} else {
			CSTransform.SetLocalY( t, fromVal );
		}
		
		yield return null;
	}
	
	/**
	 * 全てのUIをクリック不可能な状態にする
	 * ヘッダ、フッタ、グリッド、ファブリック、パーティションを含む
	 */
	public static void DisableAllUI()
	{
		// Does nothing unless the first-run tutorial is active here. FindObjectsOfType only
		// returns components on active objects, which is why callers temporarily open hidden
		// panels before calling this.
		if( !IsEnableTutorial() ) {
			return;
		}
		
		var boxColliderArray = FindObjectsOfType( typeof( BoxCollider ) ) as BoxCollider[];
		foreach( var item in boxColliderArray )
		{
			item.enabled = false;
			var imageButton = item.gameObject.GetComponent<UIImageButton>();
			if( imageButton != null ) {
				imageButton.enabled = false;
			}
		}
		
		// DesignCheckCommonUI.unityで確認する用
		if( AppManager.EqualsSceneName( AppConst.SceneNameDesignCheckCommonUI ) ) {
			GUIHeaderManager.SetClickableUI( true );
		}
	}
	
	/**
	 * 全てのUIをクリック可能にする
	 */
	public static void EnableAllUI()
	{
		// The inverse of DisableAllUI over active colliders. It also restores the secret fusuma
		// colliders and the common dialog buttons, which may not be active at this moment.
		var boxColliderArray = FindObjectsOfType( typeof( BoxCollider ) ) as BoxCollider[];
		foreach( var item in boxColliderArray )
		{
			item.enabled = true;
			var imageButton = item.gameObject.GetComponent<UIImageButton>();
			if( imageButton != null ) {
				imageButton.enabled = true;
			}
		}
		
		ClickableRoomFusuma();
		SetEnableAllUICommonDialog();
	}

	/**
	 * パネルフードのUIのチュートリアル時の挙動
	 * @param String objName
	 */
	public static void SetEnableUIPanelFood( string objName = "" )
	{
		// Locks the UI with the food panel's controls included, then re-enables only objName. With
		// the default argument nothing is whitelisted, and the panel's controls simply stay
		// locked.
		var roomSceneGUIObj = GameObject.Find( "RoomSceneGUI" );
		if( roomSceneGUIObj == null ) {
			return;
		}

		var roomSceneGUI = roomSceneGUIObj.GetComponent<RoomSceneGUI>();
		if( roomSceneGUI == null ) {
			return;
		}
		
		// もともと表示されているか
		var activeOriginal = roomSceneGUI.IsOpenPanelFood();
		
		// 不可視かつクリック可能なものを消す
		if( !activeOriginal ) {
			roomSceneGUI.OpenPanelFood( false );
		}
		{
			DisableAllUI();
			if( objName != string.Empty ) {
				SetEnableUI( GameObject.Find( objName ) );
			}
		}
		// 表通し状態にしていたら戻しておく
		if( !activeOriginal ) {
			roomSceneGUI.ClosePanelFood( false );
		}
	}
	
	/**
	 * 共通ダイアログのUIのチュートリアル時の挙動
	 * @param String objName
	 */
	public static void SetEnableUICommonDialog( string objName )
	{
		// Opening the dialog makes its buttons reachable by DisableAllUI and by GameObject.Find.
		// After closing, only the named button remains enabled for when the dialog is shown.
		DialogManager.OpenDialog();
		{
			DisableAllUI();
			SetEnableUI( GameObject.Find( objName ) );
		}
		DialogManager.CloseDialog();
	}
	
	/**
	 * 共通ダイアログの全てのUIのチュートリアル時の挙動
	 */
	public static void SetEnableAllUICommonDialog()
	{
		// Used when the tutorial finishes and by EnableAllUI, to undo per-button locking inside
		// the common dialog.
		DialogManager.OpenDialog();
		{
			var boxColliderArray = DialogManager.dialog.GetComponentsInChildren<BoxCollider>();
			foreach( var item in boxColliderArray ) {
				SetEnableUI( item.gameObject );
			}
		}
		DialogManager.CloseDialog();
	}

	/**
	 * ルームシーンを取得
	 */
	public static RoomScene GetRoomScene()
	{
		// 襖を取得
		var roomSceneObj = GameObject.Find( "RoomScene" );
		// Returns null outside the room scene. The room-stage methods rely on this to do nothing
		// elsewhere.
		if( roomSceneObj == null ) {
			return null;
		}
		return roomSceneObj.GetComponent<RoomScene>();
	}
	
	/**
	 * 全てのおじさんをクリック可能にする
	 * @param RoomScene roomScene
	 */
	public static void EnableAllOjisan( RoomScene roomScene )
	{
		// おじさんを持つオブジェクト
		var ojisanBehaviourArray = roomScene.ojisans.GetComponentsInChildren<OjisanBehaviour>();
		foreach( var item in ojisanBehaviourArray ) {
			if( item == null || item.gameObject == null ) {
				continue;
			}
			var box = item.gameObject.GetComponent<BoxCollider>();
			if( box == null ) {
				continue;
			}
			box.enabled = true;
		}
		var obasanBehaviourArray = roomScene.ojisans.GetComponentsInChildren<ObasanBehaviour>();
		foreach( var item in obasanBehaviourArray ) {
			if( item == null || item.gameObject == null ) {
				continue;
			}
			var box = item.gameObject.GetComponent<BoxCollider>();
			if( box == null ) {
				continue;
			}
			box.enabled = true;
		}
	}
	
	/**
	 * おじさんの詳細UIをクリック＆ドラッグ不可能にする
	 */
	public static void DisableAllOjisanDetail()
	{
		var bookSceneGUIObj = GameObject.Find( "BookSceneGUI" );
		if( bookSceneGUIObj == null ) {
			return;
		}
		var bookSceneGUI = bookSceneGUIObj.GetComponent<BookSceneGUI>();
		if( bookSceneGUI == null || bookSceneGUI.ojisanDetail == null || bookSceneGUI.ojisanDetail.gameObject == null ) {	// 初期状態でオブジェクトをOFFにして読んでいる
			return;
		}
		// If the detail panel is hidden it is activated for the DisableAllUI scan, so its controls
		// are locked too, then hidden again. Otherwise it is left as it was.
		var activeOriginal = bookSceneGUI.ojisanDetail.transform.gameObject.active;
		// 表示してなければ表示してクリック可能にさせる
		if( !activeOriginal ) {
			bookSceneGUI.ojisanDetail.transform.gameObject.SetActiveRecursively( true );
		}
		DisableAllUI();
		if( !activeOriginal ) {
			bookSceneGUI.ojisanDetail.transform.gameObject.SetActiveRecursively( false );	
		}
	}
	
	/**
	 * 襖をクリック＆ドラッグ可能にする
	 * @param RoomScene roomScene
	 */
	public static void EnableRoomFusuma( RoomScene roomScene )
	{
		if( roomScene == null ) {
			return;
		}
		
		// Enables both fusuma objects with dragging allowed, unlike the other whitelisted
		// controls.
		roomScene.ChangeFusumaEnabled( true );
		SetEnableUI( GameObject.Find( "GridLeft/FusumaLeft" ), true );
		SetEnableUI( GameObject.Find( "GridRight/FusumaRight" ), true );
		
		// 秘密の襖もOK
		if( roomScene.boxFusumaLeft != null && roomScene.boxFusumaRight != null ) {
			roomScene.boxFusumaLeft.enabled = true;
			roomScene.boxFusumaRight.enabled = true;
		}
	}
	
	/**
	 * 襖のみクリック可能にする
	 */
	public static void ClickableRoomFusuma()
	{
		// 襖を取得
		var roomScene = GetRoomScene();
		// Only touches the secret fusuma colliders, and only in a room scene.
		if( roomScene == null ) {
			return;
		}
		
		// 秘密の襖もOK
		if( roomScene.boxFusumaLeft != null && roomScene.boxFusumaRight != null ) {
			roomScene.boxFusumaLeft.enabled = true;
			roomScene.boxFusumaRight.enabled = true;
		}
	}
#endregion
	
	
#region Method Tutorial General
	/**
	 * チュートリアル用のUIの挙動を行う
	 * BOXのenabledによる状態が対象
	 */
	public static void ShowTutorial()
	{
		// Outside its scene, the overlay is hidden while the tutorial is unfinished. After
		// completion it is left alone, because Initialize destroys the object then.
		if( !IsEnableTutorial() ) {
			if( !AppDataManager.IsCompleteTutorial() ) {
				SetEnableTutorial( false );
			}
			return;
		}
		
		SetEnableTutorial( true );
		var tutorialProgress = AppDataManager.GetTutorialProgress();
		
		// Reset before the step is drawn. The message is not clickable and no pointers or icon are
		// shown until the stage method asks for them.
		_instance._isClickableMessage = false;
		SetAnchorBottom();
		SetEnableArrowAll( false );
		SetEnableTextIcon( false );
		// At CatchRoom1, CatchRoomLoop shows the text after its delay rather than right away.
		if( tutorialProgress != Tutorial.CatchRoom1 ) {
			SetText();
		}
		// Must come before the stage method. The stage methods only re-enable what the step needs,
		// so reversing the order would leave everything locked.
		DisableAllUI();
		
		// 各タイプ
		var tutorialType = GetTutorialType();
		switch( tutorialType ) {
			case TutorialType.None:
			case TutorialType.FusumaList1:
				_instance.ShowTutorialFusumaList1();
				break;
			case TutorialType.Room1:
				_instance.ShowTutorialRoom1();
				break;
			case TutorialType.Book1:
				_instance.ShowTutorialBook1();
				break;
			case TutorialType.FusumaList2:
				_instance.ShowTutorialFusumaList2();
				break;
			case TutorialType.Room2:
				_instance.ShowTutorialRoom2();
				break;
		}
	}

	/**
	 * チュートリアル用のUIの挙動を行う(2周目用)
	 * BOXのenabledによる状態が対象
	 */
	public static void ShowTutorial2nd()
	{
		// Same sequence as ShowTutorial, for the second run.
		if( !IsEnableTutorial2nd() ) {
			if( !AppDataManager.IsCompleteTutorial2nd() ) {
				SetEnableTutorial2nd( false );
			}
			return;
		}
		
		SetEnableTutorial2nd( true );
		var tutorialProgress = AppDataManager.GetTutorialProgress2nd();
		
		_instance._isClickableMessage = false;
		SetAnchorBottom();
		SetEnableArrowAll( false );
		SetEnableTextIcon( false );
		// At FusumaList1Start the label is not rewritten, and the character is not made to speak.
		if( tutorialProgress != Tutorial2nd.FusumaList1Start ) {
			SetText2nd();
		}
		DisableAllUI();
		
		// 各タイプ
		var tutorialType = GetTutorialType2nd();
		switch( tutorialType ) {
			case TutorialType2nd.None:
			case TutorialType2nd.Title:
				_instance.ShowTutorialTitle2nd();
				break;
			case TutorialType2nd.FusumaList1:
				_instance.ShowTutorialFusumaList2nd();
				break;
		}
	}
	
	/**
	 * チュートリアルが可能かどうか
	 * @return boolean
	 */
	public static bool IsEnableTutorial()
	{
		// Example: progress CatchRoom3 belongs to the room scene, so in the book scene this
		// returns false and the overlay stays hidden. The design-check scene bypasses the scene
		// test and the completion test.
		if( !IsEnable() ) {
			return false;
		}
		if( AppManager.EqualsSceneName( AppConst.SceneNameDesignCheckCommonUI ) ) {
			return true;
		}
		// チュートリアル進行のシーンでないならfalse
		if( !AppManager.EqualsSceneName( GetTutorialSceneName() ) ) {
			return false;
		}
		// チュートリアル完了しているならfalse
		if( AppDataManager.IsCompleteTutorial() ) {
			return false;
		}
		
		return true;
	}

	/**
	 * 2周目チュートリアルが可能かどうか
	 * @return boolean
	 */
	public static bool IsEnableTutorial2nd()
	{
		if( !IsEnable() ) {
			return false;
		}
		if( AppManager.EqualsSceneName( AppConst.SceneNameDesignCheckCommonUI ) ) {
			return true;
		}
		// チュートリアル進行のシーンでないならfalse
		if( !AppManager.EqualsSceneName( GetTutorialSceneName2nd() ) ) {
			return false;
		}
		// チュートリアル完了しているならfalse
		if( AppDataManager.IsCompleteTutorial2nd() ) {
			return false;
		}
		
		return true;
	}
#endregion


#region Method Tutorial
	/**
	 * チュートリアルのおふすま一覧ページ1
	 */
	public void ShowTutorialFusumaList1()
	{
		// The first three steps only wait for a message click. The last one points at the first
		// fusuma's button and leaves it as the only enabled control. FusumaPlant is the event
		// accepted at that step.
		var progress = AppDataManager.GetTutorialProgress();
		
		switch( progress ) {
			case Tutorial.None:
			case Tutorial.FusumaList1Start:
				// 開いた状態で何もしない
				SetEnableMessage( true );
				break;
			case Tutorial.SelectRoomFusumaList1:
				// 枯れたお野菜を枯らしたまま何もしない
				SetEnableMessage( true );
				break;
			case Tutorial.SelectRoomFusumaList2:
				// 水やりを実際にして何もしない
				SetEnableMessage( true );
				break;
			case Tutorial.SelectRoomFusumaList3:
				// 中古のボタン部分
				SetArrow( Arrow.Bottom, -111, 281, ArrowNum.Finger1 );
				SetEnableUI( GameObject.Find( "Fusuma1/Button" ) );
				break;
		}
	}

	/**
	 * チュートリアルのルーム1
	 */
	public void ShowTutorialRoom1()
	{
		// Each case shows the step's pointer and unlocks one control. Steps that call
		// SetEnableMessage advance by click, and the others advance through
		// NextStepTutorialByEvent.
		var roomScene = GetRoomScene();
		if( roomScene == null ) {
			return;
		}

		float arrowY = 0f;
		var progress = AppDataManager.GetTutorialProgress();
		switch( progress ) {
			case Tutorial.Room1Start:
				// 開いた状態で何もしない
				SetArrow( Arrow.Left, -160f, 33f, ArrowNum.Finger1 );
				SetArrow( Arrow.Right, 160f, 33f, ArrowNum.Finger2 );
				EnableRoomFusuma( roomScene );
				break;
			case Tutorial.SelectFoodRoom1:
				// ごはんボタン
				SetArrow( Arrow.Bottom, 0f, -20f, ArrowNum.Finger1 );
				SetEnableUI( GameObject.Find( "BtnFood" ) );
				break;
			case Tutorial.SelectFoodRoom2:
				// フードパネル
				SetEnableMessage( true );
				break;
			case Tutorial.SelectFoodRoom3:
				// フードパネル
				SetEnableMessage( true );
				break;
			case Tutorial.SelectFoodRoom4:
				// フードパネル
				SetArrow( Arrow.Bottom, 120f, 350f, ArrowNum.Finger1 );
				SetEnableUIPanelFood( "BtnFoodFreeM" );
				break;
			case Tutorial.SelectFoodRoom5:
				// ダイアログ
				SetEnableUICommonDialog( "BtnDialogYes" );
				SetArrow( Arrow.Bottom, 120f, -70f, ArrowNum.Finger1 );
				break;
			case Tutorial.CatchRoom1:
				// 襖が0.5秒で閉じて2秒後に開くおじさん
				StartCoroutine( CatchRoomLoop( roomScene ) );
				break;
			case Tutorial.CatchRoom2:
				// なぜ早く捕まえる必要があるのか解説
				SetEnableMessage( true );
				break;
			case Tutorial.CatchRoom3:
				
				// おじさんをポチ・・・捕まえる！
				EnableAllOjisan( roomScene );
				StartCoroutine( LoopUtil.DelayLoop( 1f, () => {
					EnableAllOjisan( roomScene );
				} ) );
				break;
			case Tutorial.CatchRoom4:
				// 気分アップチュートリアル1
				arrowY = 270f * GUIHeaderManager.GetHeaderPositionRateY();
				SetArrow( Arrow.Top, 250, arrowY, ArrowNum.Arrow1, WaitHighlight );
				SetEnableMessage( true );
				break;
			case Tutorial.CatchRoom5:
				// 気分アップチュートリアル2
				arrowY = 270f * GUIHeaderManager.GetHeaderPositionRateY();
				SetArrow( Arrow.Top, 250, arrowY, ArrowNum.Arrow1, WaitHighlight );
				SetEnableMessage( true );
				break;
			case Tutorial.CatchRoom6:
				// ボタンを押す
				arrowY = 315f * GUIHeaderManager.GetHeaderPositionRateY();
				SetArrow( Arrow.Top, -143, arrowY, ArrowNum.Finger1, 0f );
				SetEnableUI( GameObject.Find( "Header/BtnBook" ) );							
				break;
		}
	}

	/**
	 * チュートリアルのタイトル1(2周目用)
	 */
	public void ShowTutorialTitle2nd()
	{
		// All title steps advance by clicking the message. Title4 can also advance through the
		// BtnStart or Btn2ndStage event.
		var progress = AppDataManager.GetTutorialProgress2nd();
		switch( progress ) {
			case Tutorial2nd.None:
			case Tutorial2nd.Title1:
			case Tutorial2nd.Title2:
			case Tutorial2nd.Title3:
			case Tutorial2nd.Title4:
				SetEnableMessage( true );
				break;
		}
	}

	/**
	 * チュートリアルのおふすま一覧ページ2(2周目用)
	 */
	public void ShowTutorialFusumaList2nd()
	{
		var progress = AppDataManager.GetTutorialProgress2nd();
		switch( progress ) {
			case Tutorial2nd.FusumaList1Start:
				// 中古のボタン部分
				SetEnableUI( GameObject.Find( "Button" ) );
				SetArrow( Arrow.Bottom, 245, -200, ArrowNum.Finger1 );
				break;
		}
	}
	
	/**
	 * キャッチルームにループで襖を開け閉めしおじさんを出す
	 * @param RoomScene roomScene
	 */
	public IEnumerator CatchRoomLoop( RoomScene roomScene )
	{
		// Waits for the fusuma close animation plus one second, then does what ShowTutorial
		// skipped for CatchRoom1: it shows the text, pointers and fusuma, and generates
		// GenerateOjisanNum characters.
		yield return new WaitForSeconds( roomScene.GetTotalTimeFusumaClose() );
		
		yield return new WaitForSeconds( 1f );
		SetText();
		SetArrow( Arrow.Left, -160f, 33f, ArrowNum.Finger1 );
		SetArrow( Arrow.Right, 160f, 33f, ArrowNum.Finger2 );
		EnableRoomFusuma( roomScene );		// 襖をすぐに出現させる
		for( int i = 0; i < GenerateOjisanNum; i++ ) {
			roomScene.GenerateOjisan( false, 1 );
		}
		
		yield return null;
	}

	/**
	 * チュートリアルのブック1
	 */
	public void ShowTutorialBook1()
	{
		// Book1Start unlocks the first entry on page 0, and OjisanDetail is the event accepted
		// there. DetailBook1 locks the detail panel and waits for a click. DetailBook2 points at
		// the header's stage button, whose BtnStage event moves on to the fusuma list.
		float arrowY = 0f;
		var progress = AppDataManager.GetTutorialProgress();
		switch( progress ) {
			case Tutorial.Book1Start:
				// まだバーチャルのまま
				SetArrow( Arrow.Left, -60f, 66f, ArrowNum.Finger1 );
				SetEnableUI( GameObject.Find( "Page0/Button0" ) );
				break;
			case Tutorial.DetailBook1:
				// お公家詳細ページ
				DisableAllOjisanDetail();
				SetEnableMessage( true );
				break;
			case Tutorial.DetailBook2:
				// 戻るボタン
				arrowY = 315f * GUIHeaderManager.GetHeaderPositionRateY();
				SetArrow( Arrow.Top, -260f, arrowY, ArrowNum.Finger1, 0f );
				SetEnableUI( GameObject.Find( "Header/BtnStage" ) );
				break;
		}
	}
	
	/**
	 * チュートリアルのお公家詳細ページを見終わるまでループする
	 */
	public IEnumerator DetailSNSLoop()
	{
		// Highlights three spots for WaitHighlight seconds. After a frame it clears them,
		// re-anchors, shows the text, points at the detail window's close button, and leaves that
		// button as the only enabled control.
		SetArrow( Arrow.Bottom, -130f, -200f, ArrowNum.Arrow1, WaitHighlight );
		SetArrow( Arrow.Bottom, 0f, -200f, ArrowNum.Arrow2, WaitHighlight );
		SetArrow( Arrow.Bottom, 130f, -200f, ArrowNum.Arrow3, WaitHighlight );
		yield return new WaitForSeconds( WaitHighlight );
		
		yield return null;
		SetEnableArrowAll( false );
		SetAnchorBottom();
		SetText();
		SetArrow( Arrow.Top, 244f, 200f, ArrowNum.Finger1, 0f );
		SetEnableUI( GameObject.Find( "OjisanDetail/DetailWindow/ButtonClose" ) );
		yield return null;
	}

	/**
	 * チュートリアルのおふすま一覧ページ2
	 */
	public void ShowTutorialFusumaList2()
	{
		var progress = AppDataManager.GetTutorialProgress();
		switch( progress ) {
			case Tutorial.FusumaList2Start:
				// 枯れたお野菜を枯らしたまま何もしない
				// 中古のボタン部分
				SetArrow( Arrow.Bottom, -111, 281, ArrowNum.Finger1 );
				SetEnableUI( GameObject.Find( "Fusuma1/Button" ) );
				RoomScene.EmptyFood( RoomData.RoomID.Plant, 0 );
				break;
		}
	}

	/**
	 * ルーム2開始時に襖の準備を待ち、おじさん・おば様を出す
	 * @param RoomScene roomScene
	 */
	public IEnumerator Room2StartLoop( RoomScene roomScene )
	{
		// Polls every WaitFadeTextIcon seconds, for up to 20 s, until both secret fusuma colliders
		// exist, and disables them on arrival. If time runs out the loop continues anyway, and
		// EnableRoomFusuma then just skips the secret pair.
		float timeWaitEnable = 20f;
		float waitCheckEnable = WaitFadeTextIcon;
		float stopTime = Time.time + timeWaitEnable;
		while( Time.time < stopTime ) {
			// 秘密の襖が準備できたら一旦クリック不可にする
			if( roomScene.boxFusumaLeft != null && roomScene.boxFusumaRight != null ) {
				roomScene.boxFusumaLeft.enabled = false;
				roomScene.boxFusumaRight.enabled = false;
				break;
			}
			yield return new WaitForSeconds( waitCheckEnable );
		}
		
		SetArrow( Arrow.Left, -160f, 33f, ArrowNum.Finger1 );
		SetArrow( Arrow.Right, 160f, 33f, ArrowNum.Finger2 );
		EnableRoomFusuma( roomScene );
		// Three ojisan and three obasan are generated. The obasan are stamped with the current
		// TimeManager timestamp.
		for( int i = 0; i < GenerateOjisanNum; i++ ) {
			roomScene.GenerateOjisan( false, 1 );
		}
		for( int i = 0; i < 3; i++ ) {
			roomScene.GenerateObasan( TimeManager.GetTimestamp() );
		}
		
		yield return null;
	}

	/**
	 * チュートリアルのルーム2
	 */
	public void ShowTutorialRoom2()
	{
		// Room2Start spawns the characters through Room2StartLoop, and OpenFusuma is the event
		// accepted there. Most later steps wait for a click or a food-button press.
		RoomScene roomScene = GetRoomScene();
		if( roomScene == null ) {
			return;
		}
		
		var progress = AppDataManager.GetTutorialProgress();
		switch( progress ) {
			case Tutorial.Room2Start:
				// おじさん・おば様が出現
				StartCoroutine( Room2StartLoop( roomScene ) );
				break;
			case Tutorial.AttackObasanRoom1:
				// おば様アタック解説
				SetEnableMessage( true );
				break;
			case Tutorial.AttackObasanRoom2:
				// おじさんに食われていることを確認しおじさんをクリック
				EnableAllOjisan( roomScene );

				// おじさんを捕まえデフォルメゲームをしてしまった場合、次へ進める
				if( roomScene.ojisanDatas.Count <= 0 || roomScene.CountOjisan() <= 0 ) {
					NextStepTutorialByEvent( Event.CatchOjisan );
				} 
				break;
			case Tutorial.ReSettingFoodRoom1:
				// ごはんを変更してください
				SetArrow( Arrow.Bottom, 0f, -20f, ArrowNum.Finger1 );
				SetEnableUI( GameObject.Find( "BtnFood" ) );
				break;
			case Tutorial.SpeechFoodRoom1:
				// お公家に付けてあげた野菜を見せる。
				SetEnableUIPanelFood();				
				SetArrow( Arrow.Bottom, 120f, 55f, ArrowNum.Arrow1, WaitHighlight );
				SetEnableMessage( true );
				break;
			case Tutorial.SpeechFoodRoom2:
				// お公家に野菜を見せてから今度はお公家本人を見せる。				
				SetArrow( Arrow.Bottom, 120f, 55f, ArrowNum.Arrow1, WaitHighlight );
				SetEnableMessage( true );
				break;
			case Tutorial.TutorialLastRoom1:
				// おみくじへ促す
				SetEnableMessage( true );
				break;
		}
	}
	
	/**
	 * 会話をセット
	 */
	public static void SetText()
	{
		// The text is chosen from the stored progress, so this must run after the progress is
		// updated. Each new text restarts the character's speaking animation.
		labelMessage.text = TextConst.TextTutorial( AppDataManager.GetTutorialProgress() );
		_instance.ShakuSpeak();
	}

	/**
	 * 会話をセット(2周目用)
	 */
	public static void SetText2nd()
	{
		labelMessage.text = TextConst.TextTutorial2nd( AppDataManager.GetTutorialProgress2nd() );
		_instance.ShakuSpeak();
	}
	
	/**
	 * 尺が一言喋る
	 */
	public void ShakuSpeak()
	{
		// The coroutine is started and stopped by name, so a new line restarts the three-second
		// speaking pose instead of overlapping an earlier one.
		StopCoroutine( CoroutineShakuSpeakLoop );
		StartCoroutine( CoroutineShakuSpeakLoop );
	}

	/**
	 * 尺が一言喋るループ
	 */
	public IEnumerator ShakuSpeakLoop()
	{
		// Plays the speaking pose for WaitSpeak seconds, then settles on the plain wink.
		ChangeShaku( MovieClipBehaviourUtil.Shaku.WinkSpeak );		
		yield return new WaitForSeconds( WaitSpeak );
		
		ChangeShaku( MovieClipBehaviourUtil.Shaku.Wink );
	}
#endregion
}
