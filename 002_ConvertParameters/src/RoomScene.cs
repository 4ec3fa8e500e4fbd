/*
 * Runs one Unity room scene: it finds the room's objects by name, skins them from a per-room
 * atlas, lays out the room items, restores saved characters, and keeps spawning ojisans on a
 * schedule while a food is effective. Once the food runs out it hands over to an obasan spawner
 * that works only while the fusuma are fully closed. Touches in Update are raycast into the scene
 * and passed to the character behaviours, whose catch callbacks update combo, points and header
 * pulses. The fusuma are tweened open and closed, and a 0.2 s loop tracks the fully closed state
 * for sounds and open-time accounting. Saved state lives in AppDataManager, and ojisanDatas and
 * obasanDatas mirror it in the scene, keyed by room ojisan id; Awake must run before Start because
 * Start uses the grid and dictionaries Awake builds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// ============================================================================
/*!
 * @file
 * @brief RoomScene の処理
 */
// ============================================================================
/*!
 * @class RoomScene
 * @brief ゲームシーンの処理
 */
// ============================================================================
public class RoomScene : MonoBehaviour
{
	/// <summary>
	/// Overwritten in Awake with the last room recorded by AppDataManager, so an Inspector value
	/// does not survive into play. Atlas choice, item layout, clip symbols and saved characters all
	/// branch on it.
	/// </summary>
	public RoomData.RoomID	roomID;
	
	// ------------------------------------------------------------------------
	//! おじさんを生成する処理のWait時間						
	public const	float		WaitOjisanGenerator							= 1.0f;
	//! おじさんを生成する処理のコルーチン名
	public const	string		CoroutineOjisanGenerator					= "OjisanGenerator";
	//! おばさんを生成する処理のWait時間						
	public const	float		WaitObasanGenerator							= 1.0f;
	//! おばさんを生成する処理のコルーチン名
	public const	string		CoroutineObasanGenerator					= "ObasanGenerator";
	//! 襖の開閉状態を確認する処理のWait時間						
	public const	float		WaitCheckFusuma								= 0.2f;

	//! 食料ボタンのオープンラベル
	public const string MovieLabelFoodOpen									= "open";
	//! 食料ボタンのクローズラベル
	public const string MovieLabelFoodClose									= "close";
	//! 食料ボタンのフルオープンラベル
	public const string MovieLabelFoodFullOpen								= "full_open";

	//! 襖を全部閉じるのを待つ時間
	public const float WaitFusumaClose = 1.0f;

	//! 襖を全部閉じるのにかかる時間
	public const float DurationFusumaClose = 1.0f;

	//! 食料ボタンの開閉制御時間の設定の再取得
	public const float WaitFoodEnable = 0.2f;

	//! 食料ボタンの開閉処理のコルーチン名
	public const	string		CoroutineFoodOpen							= "FoodOpen";

	//! おばさんを非表示のrootにする時間
	public const	float		WaitOffObasan								= 0.3f;
	
	//! おじさんが生成される横位置
	public const float OjisanBornPosiX										= 4.0f;
		
	//! おじさんのライト
	public const string MovieClipNameLight									= "OjisanLight";

	//! UI白おじさんアイコン最大アルファ
	public const	float		MaxWhiteOjisanIconAlpha						= 0.7f;

	//! 連続捕獲クールタイムの誤差
	public const	float		RandomTimeCooldownCaught					= 1.0f;

	// ------------------------------------------------------------------------
	//! 部屋にあるアイテムの最大数
	public const	int			MaxRoomItem									= 4;
	// ========================================================================
	// 部屋のマップ情報
	// ========================================================================
	//! 横マスの数
	public const int GridSplitX												= 12;

	//! 縦マスの数
	public const int GridSplitY												= 10;

	//! 横座標の最小
	public const float MinX													= -3.0f;

	//! 横座標の最大
	public const float MaxX													= 3.0f;

	//! 縦座標の最小
	public const float MinY													= -3.35f;

	//! 縦座標の最大
	public const float MaxY													= 1.7f;

	//! マス内でのランダム移動
	public const float RateGridRandomMovable								= 0.5f;

	//! 食料ボタンからの距離のマス
	public const float DistanceFoodGrid										= 1.0f;

	//! 食料ボタンからの距離のインマス
	public const float DistanceFoodInsideGrid								= 0.4f;

	//! 襖の裏に隠れるアイテム等からの距離のマス
	public const float DistanceHiddenGrid									= 0.8f;

	// ========================================================================
	// マップのマスの種類
	// ========================================================================

	public enum GridType {
		//! なし
		None,
		
		//! 食料ボタン
		Food,

		//! 襖の裏に隠れるアイテム
		Hidden
	}

	//! いま隠れているものに隠れていない時のZ座標
	public const float NotHiddenItemZ												= 0.0f;

	// ========================================================================
	// 襖のサイズ
	// ========================================================================
	//! シーン遷移済みの状態
	public bool isChanged;

	//! 襖を完全に閉じている状態
	public bool isFusumaFullyClose;

	//! 次のおじさんが生み出される時間
	public long							nextOjisanTimestamp;

	//! 連続捕獲時の自動襖閉じ状態
	public bool isAutoClose;

	// ========================================================================
	// 襖情報
	// ========================================================================
	public Transform	room;
	
	//! 襖情報
	public Transform	panelRoom;
	//! 左襖
	public Transform	fusumaLeft;
	//! 右襖
	public Transform	fusumaRight;
	
	//! 左襖のマス情報
	public Transform	gridFusumaLeft;
	//! 右襖のマス情報
	public Transform	gridFusumaRight;

	/// <summary>
	/// Colliders of the two fusuma, taken in Start from the first BoxCollider under each fusuma
	/// panel.
	/// </summary>
	public BoxCollider		boxFusumaLeft;
	public BoxCollider		boxFusumaRight;
	//! 左襖のパネル
	public UIPanel			panelFusumaLeft;
	//! 右襖のパネル
	public UIPanel			panelFusumaRight;
	//! 襖の横幅
	public float			fusumaWidth;
	//! 開かれているかチェックする値
	public float			fusumaCheckOpenPercentage;
	//! 完全に閉じられているか確認する値
	public float			fusumaCheckFullyCloseX;
	//! 開かれたか確認する値
	public float			fusumaCheckOpenX;
	//! 再度閉じると判定する開いている襖のパーセンテージ
	public float			fusumaReClosePercentage;

	// TweenPosition of left fusuma and right fusuma
	//! 左襖の TweenPosition
	public TweenPosition		twPosiL;
	//! 右襖の TweenPosition
	public TweenPosition		twPosiR;


	/*! @var public  UISprite  fusumaLeftBG
	 * @brief  左襖の画像*/
	public UISprite			fusumaLeftBG;
	/*! @var public  UISprite  fusumaRightBG
	 * @brief  右襖の画像*/
	public UISprite			fusumaRightBG;

	//! 部屋の背景
	public UISprite			roomBG;

	//! フード食料Sの背景
	public UISprite			freeSCanBG;

	//! フード食料Mの背景
	public UISprite			freeMCanBG;

	//! フード食料Lの背景
	public UISprite			freeLCanBG;

	// ========================================================================
	// 部屋情報
	// ========================================================================
	//! 部屋のアイテム
	public Transform	roomItem;
	//! 部屋のアイテムのMCB
	public List<MovieClipBehaviour>	mcbItems;
	//! 隠れるアイテムのMCB
	public List<MovieClipBehaviour>	mcbHiddenItems;

	
	//! おじさんの親
	public Transform	ojisanRoot;
	//! おじさん
	public Transform	ojisan;
	//! おじさんのエフェクト
	public Transform	ojisanEffect;
	//! 生成されたおじさんのroot
	public Transform	ojisans;	
	//! おじさんのライト
	public Transform	ojisanLight;
	//! おばさん
	public Transform	obasan;
	
	//! 食料ボタン
	public Transform	btnFood;
	//! 食料ボタンの画像
	public Transform	btnFoodImage;
	//! 食料ボタンのMCB
	public MovieClipBehaviour	mcbFood;
	//! 食料ゲージ
	public UISlider	progressFood;

	// ------------------------------------------------------------------------
	// おじさんの取り扱い関連
	//! 最初に押されたおじさんのrootのID
	public int touchOjisanRootID;
	//! 収集判定済みのおじさんのID
	public int caughtOjisanID;
	//! 最初に押されたおばさんのID
	public int touchObasanID;
	//! 収集判定済みのおじさんのbehaviour
	public OjisanBehaviour caughtOjisanBehaviour;
	//! 収集判定済みのおばさんのID
	public int caughtObasanID;
	//! 収集判定済みのおばさんのbehaviour
	public ObasanBehaviour caughtObasanBehaviour;
	//! マウス座標判定時のカメラからのZ
	public float mousePosiZ;
	//! レイの座標判定時の距離
	public float laycastDistance;
	
	//! コンボ数
	public int comboCounter;
	//! おじさん捕まえた最終タイムスタンプ
	public float lastCatchTime;
	//! コンボ膨らむまで待つ時間
	public	float		comboWaitDisplayTime;

	//! おじさんのライト
	public	MovieClipBehaviour	mcbLight;
	
	//! ハッピーポイント
	public Transform		tHappyPoint;

	//! 捕獲ポイント
	public Transform		tCatchPoint;

	//! 画像おじさんアイコン左
	public Transform		tOjisanIcon;

	//! 画像おじさんアイコン右
	public Transform		tWhiteOjisanIcon;

	/// <summary>
	/// Sprite on tWhiteOjisanIcon whose alpha ScalePointLoop raises from 0 up to
	/// MaxWhiteOjisanIconAlpha and back while the icon pulses.
	/// </summary>
	public UISprite						imageWhiteOjisanIcon;
	//! ハッピーポイントデフォルトスケール
	public	Vector3		defHappyPointScale;

	//! 捕獲ポイントデフォルトスケール
	public	Vector3		defCatchPointScale;

	//! おじさんアイコンのデフォルトスケール
	public	Vector3		defOjisanIconScale;

	//! おじさんアイコン白くんのデフォルトスケール
	public Vector3		defWhiteOjisanIconScale;

	//! ポイント変化開始のWait時間						
	public	float		waitStartChangePointLoop;
	//! ポイント変化のWait時間						
	public	float		waitChangePointLoop;
	//! ポイント変化の時間						
	public	float		timeChangePointLoop;
	//! ポイント変化開始のWait時間						
	public	float		waitStartScaleHappyPoint;
	//! ハッピーポイントX方向スケール倍率
	public	float		rateScaleHappyPointX;
	//! ハッピーポイントY方向スケール倍率
	public	float		rateScaleHappyPointY;
	//! 捕獲ポイントX方向スケール倍率
	public	float		rateScaleCatchPointX;
	//! 捕獲ポイントY方向スケール倍率
	public	float		rateScaleCatchPointY;
	//! おじさんのアイコンX方向スケール倍率
	public float		rateScaleOjisanIconX;
	//! おじさんのアイコンY方向スケール倍率
	public float		rateScaleOjisanIconY;


	//! 食料ボタンが再度有効になる時間
	public float		nextEnableFoodOpen;

	//! 食料ボタンのWait時間						
	public	float		waitFoodOpen;
	//! 食料ボタンの時間						
	public	float		timeFoodOpen;
	//! 食料ボタンバウンドの時間						
	public	float		timeFoodOpenBound;
	//! 食料ボタンの移動Y
	public	float		foodOpenMoveY;
	//! 食料ボタンの移動バウンドY
	public	float		foodOpenMoveBoundY;
	//! 食料ボタンの移動バウンド最大角度
	public	float		foodOpenBoundMaxAngle;

	//! 食料ボタンの初期位置
	public	Vector3		fromFoodPosi;

	//! 食料ボタンの初期角度
	public	Quaternion	fromFoodRotation;

	//! 前回からの経過を判定する変数
	public double elapsedFusumaOpened;

	// ========================================================================
	// おばさん出現しない時間
	// ========================================================================
	//! おばさん出現しなくなる時間の開始のタイムスタンプ(本日分)
	public long todayObasanNotGenerateStartTime;

	//! おばさん出現しなくなる時間の終了のタイムスタンプ(本日分)
	public long todayObasanNotGenerateEndTime;

	//! おばさん出現しなくなる時間の開始のタイムスタンプ(翌日分)
	public long tomorrowObasanNotGenerateStartTime;

	//! おばさん出現しなくなる時間の終了のタイムスタンプ(翌日分)
	public long tomorrowObasanNotGenerateEndTime;

	// ========================================================================
	// マスの初期化
	// ========================================================================

	//! マスのVector2
	public Vector2[]	grids;
	//! マスの最大
	public int maxGrid;
	//! 食料ボタンのマスNo
	public List<int> foodGridNums;
	//! 食料ボタンのインマスNo
	public List<int> foodInsideGridNums;
	//! 襖の裏に隠れるアイテムのマスNo
	public List<int> hiddenGridNums;
	//! 開けられるマスNo
	public List<int> openGridNums;
	
	//! 1マスの横幅
	public float splitValX;

	//! 1マスの横幅のInt
	public float splitAddValX;

	//! 1マスの立幅
	public float splitValY;

	//! 1マスの縦幅のInt
	public float splitAddValY;

	//! カメラから最大値までの距離
	public float defZ;

	//! Y座標の割合
	public float zRate;

	//! 最後にみんなで警戒したタイムスタンプ
	public float lastAttackOjisanTime;

	//! 攻撃検知距離
	public float attackNoticeDistance;

	/// <summary>
	/// Found in Start under Room. IsStop reads its food panel and ticket purchase state to pause
	/// ojisan generation, and treats a null value as not pausing.
	/// </summary>
	public RoomSceneGUI roomSceneGUI;
	//! 現在生成されているおじさん一覧
	public Dictionary<int, OjisanBehaviour> ojisanDatas;

	//! 現在生成されているおばさん一覧
	public Dictionary<int, ObasanBehaviour> obasanDatas;

	/// <summary>
	/// Sets the tuning values and builds the grid and character dictionaries before Start runs.
	/// InitializeGrid is called here, not in Start, so grids already exists when Start calls
	/// InitializeGridNums.
	/// </summary>
	void Awake()
	{
		isChanged = false;
		// Assumed closed at launch, so CheckFusuma plays the open sound only once the fusuma
		// actually move away from the closed position.
		isFusumaFullyClose = true;
		isAutoClose = true;
		// Halfway point. Start turns it into fusumaCheckOpenX = fusumaWidth * 0.5, the threshold
		// IsFusumaClose compares against.
		fusumaCheckOpenPercentage = 50.0f;
		// Passed to CloseFusumaOnMove by ReCloseFusuma. With OpenOrCloseFusuma's arithmetic, a
		// value of 20 leaves each fusuma 80 percent of fusumaWidth away from the center.
		fusumaReClosePercentage = 20;
		mousePosiZ = -10.0f;
		// Maximum ray length in CheckCatchOjisan; colliders farther than 100 units along the ray
		// are not hit.
		laycastDistance = 100;
		comboCounter = 0;
		lastCatchTime = 0;
		// Combo window: a catch within this many seconds of the previous one extends comboCounter
		// in CountCombo.
		comboWaitDisplayTime = AppConst.ComboDurationTime;
		waitStartChangePointLoop = 1.0f;
		waitChangePointLoop = 0.01f;
		timeChangePointLoop = 0.2f;
		// With timeChangePointLoop at 0.2 this is 0.05 s. It is the delay in ChangePointLoop
		// between the catch point pulse and the happy point pulse, so the second pulse starts a
		// quarter of the way through the first.
		waitStartScaleHappyPoint = timeChangePointLoop / 4.0f;
		rateScaleHappyPointX = 1.25f;
		rateScaleHappyPointY = 1.8f;
		rateScaleCatchPointX = 1.25f;
		rateScaleCatchPointY = 1.8f;
		rateScaleOjisanIconX = 1.5f;
		rateScaleOjisanIconY = 1.5f;


		// Zero lets the food button open at once; FoodOpen later sets it to the current time plus
		// GetTotalTimeFusumaClose.
		nextEnableFoodOpen = 0.0f;
		waitFoodOpen = 0.01f;
		timeFoodOpen = 0.5f;
		timeFoodOpenBound = 0.2f;
		// FoodOpen starts the food clip this many local units above its resting position and drops
		// it down over timeFoodOpen.
		foodOpenMoveY = 800.0f;
		foodOpenMoveBoundY = 25.0f;
		foodOpenBoundMaxAngle = 30.0f;

		elapsedFusumaOpened = 0.0;

		// GetZFromY returns defZ + y * zRate. Over the grid's y range of -3.35 to 1.7 this gives z
		// from -0.1335 to -0.083, so lower positions get a smaller z.
		defZ = -0.1f;
		zRate = 0.01f;
		lastAttackOjisanTime = 0.0f;
		attackNoticeDistance = 2.0f;
		foodGridNums = new List<int>();
		foodInsideGridNums = new List<int>();
		hiddenGridNums = new List<int>();
		openGridNums = new List<int>();
		// Needs only the constant bounds, so it can run before any scene lookup.
		InitializeGrid();

		ojisanDatas = new Dictionary<int, OjisanBehaviour>();
		obasanDatas = new Dictionary<int, ObasanBehaviour>();

		// Set last in Awake; Start reads roomID to choose the atlas and the clip symbols.
		roomID = AppDataManager.GetLastRoomID();
		
	}
	
	// Use this for initialization
	void Start ()
	{
		// These lookups depend on the scene hierarchy keeping these exact object names; Find
		// returns null for a name that is not present.
		room = GameObject.Find("Room").transform;

		roomSceneGUI = room.Find("RoomSceneGUI").GetComponent<RoomSceneGUI>();

		// Fills the today and tomorrow no-obasan windows before CheckFusumaLoop and CalcNextObasan
		// read them.
		CalcObasanNotGenerateTime();
		
		panelRoom = GameObject.Find("PanelRoom").transform;
		fusumaLeft = panelRoom.Find("PanelFusumaLeft").transform;
		fusumaRight = panelRoom.Find("PanelFusumaRight").transform;

		gridFusumaLeft = fusumaLeft.Find("GridLeft").transform;
		gridFusumaRight = fusumaRight.Find("GridRight").transform;

		// Activated first because GetComponentInChildren, with its default arguments, skips
		// inactive objects when it looks for the colliders and sprites below.
		ChangeFusumaEnabled(true);
		boxFusumaLeft = fusumaLeft.GetComponentInChildren<BoxCollider>();
		boxFusumaRight = fusumaRight.GetComponentInChildren<BoxCollider>();
		panelFusumaLeft = fusumaLeft.GetComponent<UIPanel>();
		panelFusumaRight = fusumaRight.GetComponent<UIPanel>();		
		
		// The width comes from the background sprite's local x scale, then is reduced by 3 units.
		// The result is the slide distance used by OpenOrCloseFusuma and the base of the clip
		// ranges.
		fusumaWidth = fusumaLeft.Find ("GridLeft/FusumaLeft/FusumaLeftBG").transform.localScale.x;
		
		fusumaWidth = fusumaWidth - 3.0f;

		// A fusuma within 0.1 of x = 0 counts as fully closed in IsFusumaFullyClose.
		fusumaCheckFullyCloseX = 0.1f;
		fusumaCheckOpenX	= fusumaWidth * (fusumaCheckOpenPercentage / 100.0f);

		fusumaLeftBG = fusumaLeft.GetComponentInChildren<UISprite>();
		fusumaRightBG = fusumaRight.GetComponentInChildren<UISprite>();

		roomBG = panelRoom.Find("RoomBG").GetComponent<UISprite>();

		var panelFood = GameObject.Find("PanelFood").transform;
		var foodWindow = panelFood.Find("FoodWindow").transform;

		freeSCanBG = foodWindow.Find ("BtnFoodFreeS/CanBG").GetComponent<UISprite>();
		freeMCanBG = foodWindow.Find ("BtnFoodFreeM/CanBG").GetComponent<UISprite>();
		freeLCanBG = foodWindow.Find ("BtnFoodFreeL/CanBG").GetComponent<UISprite>();

		roomItem = panelRoom.Find("RoomItem").transform;

		mcbItems = new List<MovieClipBehaviour>();
		mcbItems.Add(roomItem.Find("RoomItem1").GetComponentInChildren<MovieClipBehaviour>());
		mcbItems.Add(roomItem.Find("RoomItem2").GetComponentInChildren<MovieClipBehaviour>());
		mcbItems.Add(roomItem.Find("RoomItem3").GetComponentInChildren<MovieClipBehaviour>());
		mcbItems.Add(roomItem.Find("RoomItem4").GetComponentInChildren<MovieClipBehaviour>());
		
		mcbHiddenItems = new List<MovieClipBehaviour>();

		var idAdjust = 0;

		// In the After area the room id is reduced by 9 when building the atlas name, so two room
		// ids nine apart load the same atlas. For example, roomID 12 in that area loads
		// Atlases/Room/Room/_Room3Atlas.
		if (AppDataManager.GetArea() == AppDataManager.Area.After) {
			idAdjust = 9;
		}


		var atlasObject = Resources.Load ("Atlases/Room/Room/_Room" + ((int)roomID - idAdjust).ToString () + "Atlas") as GameObject;
		// When the resource is missing, all six sprites keep whatever atlas they already had.
		if (atlasObject != null) 
		{
			var atlas = atlasObject.GetComponent<UIAtlas>();
			roomBG.atlas = atlas;
			fusumaLeftBG.atlas = atlas;
			fusumaRightBG.atlas = atlas;
			freeSCanBG.atlas = atlas;
			freeMCanBG.atlas = atlas;
			freeLCanBG.atlas = atlas;
		}


		// ----------------------------------------
		// アイテムの各設定
		// ----------------------------------------
		int i = 1;
		// Items are numbered from 1, so mcbItems[0] gets the item 1 symbol. Awake is invoked
		// directly after the URI and loop flag are set, as is done for every clip configured in
		// this file.
		foreach (MovieClipBehaviour item in mcbItems)
		{
			item.setUri(MovieClipBehaviourUtil.GetUri(roomID, MovieClipBehaviourUtil.GetSymbolNameItem(i)));
			item.loop = false;
			item.Awake();
			
			i++;
		}
		
		// アイテムの初期化
		InitializeRoomItem();
		
		// ----------------------------------------
		// おじさんの親のroot
		// ----------------------------------------
		ojisanRoot = room.Find("OjisanRoot").transform;

		// ----------------------------------------
		// おじさんの素
		// ----------------------------------------
		ojisan = ojisanRoot.Find("Ojisan").transform;

		// ----------------------------------------
		// おじさんのエフェクト
		// ----------------------------------------
		ojisanEffect = ojisanRoot.Find("OjisanEffect").transform;

		// ----------------------------------------
		// おじさんのインスタールroot
		// ----------------------------------------
		ojisans = room.Find("Ojisans").transform;

		// ----------------------------------------
		// おじさんのライト
		// ----------------------------------------
		ojisanLight = room.Find(MovieClipNameLight).transform;

		// ----------------------------------------
		// おばさん
		// ----------------------------------------
		obasan = room.Find("Obasan").transform;

		// ----------------------------------------
		// 食料ボタン
		// ----------------------------------------
		btnFood = GameObject.Find("BtnFood").transform;
		btnFoodImage = btnFood.Find("BtnFoodImage").transform;
		mcbFood = btnFood.Find("MCBFood").GetComponent<MovieClipBehaviour>();
		// The food clip is first set up with the FreeM symbol at the full-open label. ChangeFood
		// later replaces the symbol with the one for the saved or selected food.
		mcbFood.setUri(MovieClipBehaviourUtil.GetUri(roomID, MovieClipBehaviourUtil.GetSymbolNameFood(FoodData.FoodID.FreeM)));
		mcbFood.loop = false;
		mcbFood.gotoAndStopLabel = MovieLabelFoodFullOpen;
		mcbFood.Awake();

		// ----------------------------------------
		// おじさんのMCB
		// ----------------------------------------
		MovieClipBehaviour mcbOjisan = ojisan.GetComponent<MovieClipBehaviour>();
		// Picks the first ojisan symbol of this room's block of six, (roomID - 1) * 6 + 1; roomID
		// 3 gives symbol 13.
		mcbOjisan.setUri(MovieClipBehaviourUtil.GetUri(roomID, MovieClipBehaviourUtil.GetSymbolNameOjisan(((int)roomID - 1) * 6 + 1)));
		
		// ----------------------------------------
		// おじさんのエフェクトのMCB
		// ----------------------------------------
		MovieClipBehaviour mcbOjisanEffect = ojisanEffect.GetComponent<MovieClipBehaviour>();
		mcbOjisanEffect.setUri(MovieClipBehaviourUtil.GetUri(roomID, string.Empty));
		
		// ----------------------------------------
		// おばさんのMCB
		// ----------------------------------------
		MovieClipBehaviour mcbObasan = obasan.GetComponent<MovieClipBehaviour>();
		mcbObasan.setUri(MovieClipBehaviourUtil.GetUri(roomID, MovieClipBehaviourUtil.GetSymbolNameObasan()));

		// ----------------------------------------
		// おじさんのライトのMCB
		// ----------------------------------------
		MovieClipBehaviour mcbOjisanLight = ojisanLight.GetComponent<MovieClipBehaviour>();
		// The light clip is loaded with the blue light symbol but starts invisible.
		mcbOjisanLight.setUri(MovieClipBehaviourUtil.GetUri(roomID, MovieClipBehaviourUtil.GetSymbolNameLight(MovieClipBehaviourUtil.Light.Blue)));
		mcbOjisanLight.movieClip.visible = false;

		// ----------------------------------------
		// 食料ボタンの開始位置を記憶
		// ----------------------------------------
		fromFoodPosi = mcbFood.transform.localPosition;

		fromFoodRotation = mcbFood.transform.localRotation;

		// ----------------------------------------
		// 食料ボタンの初期化
		// ----------------------------------------
		ChangeFood(FoodData.FoodID.None);

		progressFood = GameObject.Find ("ProgressFood").GetComponent<UISlider> ();

		tHappyPoint = GameObject.Find ("LabelHappyPoint").transform;
		tCatchPoint = GameObject.Find ("LabelCatchPoint").transform;
		tOjisanIcon = GameObject.Find ("ImageOjisanIcon").transform;
		tWhiteOjisanIcon = GameObject.Find ("ImageWhiteOjisanIcon").transform;
		imageWhiteOjisanIcon = tWhiteOjisanIcon.gameObject.GetComponent<UISprite> ();
		defHappyPointScale = tHappyPoint.localScale;
		defCatchPointScale = tCatchPoint.localScale;
		defOjisanIconScale = tOjisanIcon.localScale;
		defWhiteOjisanIconScale = tWhiteOjisanIcon.localScale;

		// 襖を閉じる
		CloseFusuma();
		// 食料ゲージをなし
		SetProgressFoodNone();
		// Shows the saved food's remaining fraction, which is 0 when no food is set or the food
		// has expired.
		SetProgressFood();
		// 生成されているおじさんを設置
		InitializeRoomOjisan();
		// 食料ボタンの初期化
		InitializeFood();
		// マスの初期化
		InitializeGridNums();

		// おじさん生成の開始
		StartCoroutine(CoroutineOjisanGenerator);
		// Polls every WaitCheckFusuma (0.2 s) for the lifetime of this component.
		StartCoroutine(CheckFusumaLoop());

		// A stacked paid can is applied on entry: the fusuma open fully, the Pay food is selected
		// and charged, and the flag is cleared and saved so the can is used once.
		if (AppDataManager.IsStackPayCan()) {
			OpenFusumaOnMove(100.0f);
			SelectFood(FoodData.FoodID.Pay);
			AppDataManager.SetIsStackPayCan(false);
			AppDataManager.Save();
		}

		// Until the tutorial is finished the room starts with no characters, and both saved
		// character lists are wiped.
		if (AppDataManager.IsCompleteTutorial() == false) {
			ClearOjisans();
		}


	}
	
	/// <summary>
	/// Only the first touch is considered each frame, and only while it is beginning or moving; a
	/// stationary or ending touch does nothing. The Began flag lets CheckCatchOjisan forget the
	/// last hit root, so one drag hits each character it crosses once.
	/// </summary>
	void Update()
	{	
		var count = 0;
		foreach (var touch in Input.touches)
		{	
			count++;
			if (count > 1) {
				break;
			}		
			
			if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Moved) {
				break;
			}
			
			CheckCatchOjisan(new Vector3(touch.position.x, touch.position.y, mousePosiZ), touch.phase == TouchPhase.Began);
		}		
	}

	// ========================================================================
	// マップ情報
	// ========================================================================

	// ------------------------------------------------------------------------
	//! 	マスの初期化
	// ------------------------------------------------------------------------
	public void InitializeGrid() 
	{
		// Builds 12 x 10 = 120 cell centers across x -3..3 and y -3.35..1.7. Cells are 0.5 wide
		// and 0.505 tall, so centers sit 0.25 and 0.2525 in from a cell edge. Rows run from the
		// top (h = 9) down, so index = (9 - h) * 12 + w. Index 0 is (-2.75, 1.4475) and index 119
		// is (2.75, -3.0975).
		maxGrid = GridSplitX * GridSplitY;
		
		grids = new Vector2[maxGrid];
		
		splitValX = Mathf.Abs(MaxX - MinX) / GridSplitX;
		splitAddValX = splitValX / 2;

		splitValY = Mathf.Abs(MaxY - MinY) / GridSplitY;
		splitAddValY = splitValY / 2;

		int i = 0;
		float x = 0;
		float y = 0;
		for (int h = GridSplitY - 1; h >= 0; h--)
		{
			for (int w = 0; w < GridSplitX; w++)
			{
				x = w * splitValX + splitAddValX + MinX;
				y = h * splitValY + splitAddValY + MinY;
				
				grids[i] = new Vector2(x, y);
				
				i++;
			}
		}
	}

	// ------------------------------------------------------------------------
	//! Y座標からデフォルトZ座標を取得
	// ------------------------------------------------------------------------
	public float GetZFromY(float y) 
	{
		// Used by SetHiddenItemZ so that hidden items are layered by their y position.
		return defZ + y * zRate;
	}
	
	// ------------------------------------------------------------------------
	//! 	マスの初期化
	// ------------------------------------------------------------------------
	public void InitializeGridNums() 
	{
		// Classifies every cell once. Cells within 1.0 of the food button image go into
		// foodGridNums, and those within 0.4 also go into foodInsideGridNums. A cell joins
		// hiddenGridNums once for each enabled hidden item that lies below the cell's lowest
		// movable y and within 0.8 of its center, so a cell can be listed more than once. The
		// lists are appended to, not cleared.
		float distance = 0.0f;
		float hiddenDistance = 0.0f;

		for (int i = 0; i < grids.Length; i++)
		{
			float x = grids[i].x;
			float y = grids[i].y;
			
			// The button's own z is used so the distance is measured in the XY plane only.
			distance = Vector3.Distance(btnFoodImage.position, new Vector3(x, y, btnFoodImage.position.z));
			if (distance <= DistanceFoodGrid)
			{
				foodGridNums.Add(i);
			}
			if (distance <= DistanceFoodInsideGrid)
			{
				foodInsideGridNums.Add(i);
			}

			var minMoveY = GetGridMovableMinY(y);

			foreach (MovieClipBehaviour mcbHidden in mcbHiddenItems)
			{
				if (mcbHidden.enabled == false)
				{
					continue;
				}

				// Skips items whose y is at or above the cell's lowest movable y (center y -
				// 0.12625); only items lower than that count for this cell.
				if (minMoveY <= mcbHidden.transform.position.y) {
					continue;
				}
				
				hiddenDistance = Vector3.Distance(mcbHidden.transform.position, new Vector3(x, y, mcbHidden.transform.position.z));
				if (hiddenDistance <= DistanceHiddenGrid)
				{
					hiddenGridNums.Add(i);
				}
			}
		}
	}

	// ------------------------------------------------------------------------
	//! 	食料ボタンの周りのマスかどうか
	// ------------------------------------------------------------------------
	public bool IsFoodGridNum(int gridNum) 
	{
		// Linear search. -1 from GetGridNum is never stored, so it returns false for -1.
		if (foodGridNums.Contains(gridNum))
		{
			return true;
		}

		return false;
	}

	// ------------------------------------------------------------------------
	//! インマスかどうか
	// ------------------------------------------------------------------------
	public bool IsFoodInsideGridNum(int gridNum) 
	{
		if (foodInsideGridNums.Contains(gridNum))
		{
			return true;
		}

		return false;
	}

	// ------------------------------------------------------------------------
	//! 襖の裏にあるマスかどうか
	// ------------------------------------------------------------------------
	public bool IsHiddenGridNum(int gridNum) 
	{
		if (hiddenGridNums.Contains(gridNum))
		{
			return true;
		}

		return false;
	}

	// ------------------------------------------------------------------------
	//! 指定の横座標のマス内でランダムに移動できる最小の横座標
	// ------------------------------------------------------------------------
	public float GetGridMovableMinX(float x) 
	{
		// With a half-width of 0.25 and a rate of 0.5, the movable band is ±0.125 around the
		// center, half of the half-cell.
		return x - splitAddValX * RateGridRandomMovable;
	}
	
	// ------------------------------------------------------------------------
	//! 指定の横座標のマス内でランダムに移動できる最大の横座標
	// ------------------------------------------------------------------------
	public float GetGridMovableMaxX(float x) 
	{
		return x + splitAddValX * RateGridRandomMovable;
	}

	// ------------------------------------------------------------------------
	//! 指定の縦座標のマス内でランダムに移動できる最小の縦座標
	// ------------------------------------------------------------------------
	public float GetGridMovableMinY(float y) 
	{
		// The same rule applies vertically: ±0.12625 around the center for a cell 0.505 tall.
		return y - splitAddValY * RateGridRandomMovable;
	}

	// ------------------------------------------------------------------------
	//! 指定の縦座標のマス内でランダムに移動できる最大の縦座標
	// ------------------------------------------------------------------------
	public float GetGridMovableMaxY(float y) 
	{
		return y + splitAddValY * RateGridRandomMovable;
	}
	
	// ------------------------------------------------------------------------
	//! 指定マス内のランダムで移動できる座標を取得
	// ------------------------------------------------------------------------
	public Vector3 GetGridRandomPosi(int gridNum, float z) 
	{
		// gridNum must be 0..119; indexing with -1 from GetGridNum would throw
		// IndexOutOfRangeException. The result keeps the caller's z.
		float x = grids[gridNum].x;
		float y = grids[gridNum].y;
		
		x = Random.Range(GetGridMovableMinX(x), GetGridMovableMaxX(x));
		y = Random.Range(GetGridMovableMinY(y), GetGridMovableMaxY(y));
		
		return new Vector3(x, y, z);
	}

	// ========================================================================
	// 以下部屋初期化
	// ========================================================================
	
	// ------------------------------------------------------------------------
	//! MCBItemの初期化
	// ------------------------------------------------------------------------
	public void InitializeMCBItem() 
	{
		switch(roomID)
		{
			case RoomData.RoomID.Plant:
			{
				break;
			}
			case RoomData.RoomID.Health:
			{
				break;
			}
			case RoomData.RoomID.Love:
			{
				break;
			}
			case RoomData.RoomID.Learning:
			{
				break;
			}
			case RoomData.RoomID.Work:
			{
				break;
			}
			case RoomData.RoomID.Animal:
			{
				break;
			}
			case RoomData.RoomID.Sickness:
			{
				break;
			}
			case RoomData.RoomID.Safety:
			{
				break;
			}
			case RoomData.RoomID.Premiere:
			{
				break;
			}
			case RoomData.RoomID.Plant2:
			{
				break;
			}
			case RoomData.RoomID.Health2:
			{
				break;
			}
			case RoomData.RoomID.Love2:
			{
				break;
			}
			case RoomData.RoomID.Learning2:
			{
				break;
			}
			case RoomData.RoomID.Work2:
			{
				break;
			}
			case RoomData.RoomID.Animal2:
			{
				break;
			}
			case RoomData.RoomID.Sickness2:
			{
				break;
			}
			case RoomData.RoomID.Safety2:
			{
				break;
			}
			case RoomData.RoomID.Premiere2:
			{
				break;
			}
		}
	}

	public float GetMovieClipWidth(MovieClipBehaviour movie)
	{
		// Visible width in world units: the clip width times the accumulated x scale of its
		// transform.
		return movie.movieClip.width * movie.transform.lossyScale.x;
	}

	public void SetEnabled(MovieClipBehaviour movie, bool enabled)
	{
		movie.enabled = enabled;
		// SetActiveRecursively also switches the children. InitializeGridNums skips a disabled
		// item through its enabled flag.
		movie.gameObject.SetActiveRecursively(enabled);
	}

	public void SetParentXLeft(MovieClipBehaviour movie)
	{
		// Anchors the item's parent on the left: x = -320 plus half the value from
		// GetMovieClipWidth, so a width of 200 gives -220.
		CSTransform.SetLocalX(movie.transform.parent, -320 + GetMovieClipWidth(movie) / 2);
	}

	public void SetParentXRight(MovieClipBehaviour movie)
	{
		// Mirror of SetParentXLeft: 320 minus half the width, so a width of 200 gives 220.
		CSTransform.SetLocalX(movie.transform.parent, 320 - GetMovieClipWidth(movie) / 2); 
	}
	
	// ------------------------------------------------------------------------
	//! RoomItemの初期化
	// ------------------------------------------------------------------------
	public void InitializeRoomItem()
	{
		// 部屋に応じて位置調整
		switch(roomID)
		{
		// Each case places items 1 to 4 by their parent's position, deactivates unused items, and
		// marks each item as hidden or not hidden. Every room and its 2 variant share identical
		// values.
		case RoomData.RoomID.Plant:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -26.0f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -123.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -382.5f);
			// Item 4 is not placed in this room and is deactivated together with its children.
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Health:
		{
			SetParentXRight(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, 99.5f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -110.0f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -184.0f);
			// Unlike the other items, item 4 here is placed at a fixed x of -223 instead of being
			// anchored to an edge.
			CSTransform.SetLocalX(mcbItems[3].transform.parent, -223.0f);
			CSTransform.SetLocalY(mcbItems[3].transform.parent, -330.5f);
			
			SetNotHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetHiddenItemZ(mcbItems[2]);
			SetHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Love:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -105.5f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -105.5f);
			SetEnabled(mcbItems[2], false);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Learning:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -113);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -111.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -347f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Work:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -121.5f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -92.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -340);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Animal:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -136);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -114.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -349f);
			SetParentXRight(mcbItems[3]);
			CSTransform.SetLocalY(mcbItems[3].transform.parent, -299f);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Sickness:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, 64.0f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -82.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -130.5f);
			SetParentXLeft(mcbItems[3]);
			CSTransform.SetLocalY(mcbItems[3].transform.parent, -342.5f);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Safety:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -105.0f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -128.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -349.5f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Premiere:
		{
			SetParentXRight(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -100f);
			SetParentXLeft(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -74);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -363.5f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Plant2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -26.0f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -123.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -382.5f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Health2:
		{
			SetParentXRight(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, 99.5f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -110.0f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -184.0f);
			CSTransform.SetLocalX(mcbItems[3].transform.parent, -223.0f);
			CSTransform.SetLocalY(mcbItems[3].transform.parent, -330.5f);
			
			SetNotHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetHiddenItemZ(mcbItems[2]);
			SetHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Love2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -105.5f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -105.5f);
			SetEnabled(mcbItems[2], false);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Learning2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -113);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -111.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -347f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Work2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -121.5f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -92.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -340);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Animal2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -136);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -114.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -349f);
			SetParentXRight(mcbItems[3]);
			CSTransform.SetLocalY(mcbItems[3].transform.parent, -299f);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Sickness2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, 64.0f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -82.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -130.5f);
			SetParentXLeft(mcbItems[3]);
			CSTransform.SetLocalY(mcbItems[3].transform.parent, -342.5f);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Safety2:
		{
			SetParentXLeft(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -105.0f);
			SetParentXRight(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -128.5f);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -349.5f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		case RoomData.RoomID.Premiere2:
		{
			SetParentXRight(mcbItems[0]);
			CSTransform.SetLocalY(mcbItems[0].transform.parent, -100f);
			SetParentXLeft(mcbItems[1]);
			CSTransform.SetLocalY(mcbItems[1].transform.parent, -74);
			SetParentXLeft(mcbItems[2]);
			CSTransform.SetLocalY(mcbItems[2].transform.parent, -363.5f);
			SetEnabled(mcbItems[3], false);
			
			SetHiddenItemZ(mcbItems[0]);
			SetHiddenItemZ(mcbItems[1]);
			SetNotHiddenItemZ(mcbItems[2]);
			SetNotHiddenItemZ(mcbItems[3]);
			break;
		}
		}
		
		// このシーン以降は静的に
		foreach (MovieClipBehaviour item in mcbItems)
		{
			// Both the clip and its parent are marked static once they are placed.
			item.gameObject.isStatic = true;
			item.transform.parent.gameObject.isStatic = true;

			// Only items whose HiddenItemBehaviour reports isHiddenItem join mcbHiddenItems.
			// SetHiddenItemZ and SetNotHiddenItemZ have already sent SetIsHiddenItem to each item,
			// so this loop must stay after the switch.
			HiddenItemBehaviour hiddenItemBehaviour = item.gameObject.GetComponent<HiddenItemBehaviour>();
			if (hiddenItemBehaviour == null || !hiddenItemBehaviour.isHiddenItem)
			{
				continue;
			}
			
			mcbHiddenItems.Add(item);
		}
	}

	public void SetHiddenItemZ(MovieClipBehaviour mcbItem)
	{
		// Hidden items get a z that depends on their y, from GetZFromY; y = -1 gives -0.11.
		// DontRequireReceiver lets items without a SetIsHiddenItem receiver ignore the message.
		CSTransform.SetZ(mcbItem.transform, GetZFromY(mcbItem.transform.position.y));
		
		mcbItem.gameObject.SendMessage("SetIsHiddenItem", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public void SetNotHiddenItemZ(MovieClipBehaviour mcbItem)
	{
		// Non-hidden items sit at z 0, which is greater than any z that GetZFromY produces across
		// the grid.
		CSTransform.SetZ(mcbItem.transform, NotHiddenItemZ);
		
		mcbItem.gameObject.SendMessage("SetIsHiddenItem", false, SendMessageOptions.DontRequireReceiver);
	}

	public float GetGridEdgeMinX(int i) 
	{
		// Cell bounds are the center ± half a cell, so neighbouring cells share their edges.
		float x = grids[i].x;
		
		return x - splitAddValX;
	}
	
	public float GetGridEdgeMaxX(int i) 
	{
		float x = grids[i].x;
		
		return x + splitAddValX;
	}
	
	public float GetGridEdgeMinY(int i) 
	{
		float y = grids[i].y;
		
		return y - splitAddValY;
	}
	
	public float GetGridEdgeMaxY(int i) 
	{
		float y = grids[i].y;
		
		return y + splitAddValY;
	}

	// ------------------------------------------------------------------------
	//! 指定座標のマスのナンバーを取得
	// ------------------------------------------------------------------------
	public int GetGridNum(Vector3 posi) 
	{
		// Returns -1 outside the grid rectangle. Otherwise it scans cells in index order and
		// returns the first whose closed bounds hold the point, so a point on a shared edge goes
		// to the lower index. For (0, 0): x lies on the edge between columns 5 and 6, and column 5
		// wins; y falls in row h = 6, giving index 3 * 12 + 5 = 41.
		float x = posi.x;
		float y = posi.y;
		if (x < MinX || MaxX < x || y < MinY || MaxY < y)
		{
			return -1;
		}
		
		for (int i = 0; i < grids.Length; i++)
		{
			if (GetGridEdgeMinX(i) <= x && x <= GetGridEdgeMaxX(i) && GetGridEdgeMinY(i) <= y && y <= GetGridEdgeMaxY(i))
			{
				return i;
			}
		}
		
		return -1;
	}




	//! おじさんの収集判定
	public void CheckCatchOjisan(Vector3 mousePosi, bool isTouchBegan = false) 
	{
		// touchOjisanRootID holds the instance id of the last hit character's parent, so continued
		// dragging over the same character acts once. A new touch or any miss clears it.
		var ray = Camera.main.ScreenPointToRay(mousePosi);
		if (isTouchBegan)
		{
			touchOjisanRootID = 0;
		}
		
		RaycastHit rayHit;
		// Only colliders tagged ojisan or obasan count. Hitting anything else, or nothing within
		// laycastDistance, also clears the remembered root.
		if (!Physics.Raycast(ray, out rayHit, laycastDistance) || (rayHit.collider.tag != AppConst.TagOjisan && rayHit.collider.tag != AppConst.TagObasan))
		{
			touchOjisanRootID = 0;
			return;
		}
		
		if (rayHit.collider.tag == AppConst.TagOjisan)
		{
			if (touchOjisanRootID == rayHit.collider.transform.parent.gameObject.GetInstanceID())
			{
				return;
			}
			touchOjisanRootID = rayHit.collider.transform.parent.gameObject.GetInstanceID();

			caughtOjisanBehaviour = rayHit.collider.gameObject.GetComponent<OjisanBehaviour>();
			// An ojisan that is already caught is ignored, though its root is still remembered.
			if (caughtOjisanBehaviour == null || caughtOjisanBehaviour.isCaught)
			{
				return;
			}
			
			// A successful Attack(1) during the tutorial fires the CatchOjisan tutorial event when
			// either the dictionary is empty or the ojisans root has no children.
			if (caughtOjisanBehaviour.Attack(1))
			{
				if (!AppDataManager.IsCompleteTutorial())
				{
					if (ojisanDatas.Count <= 0 || CountOjisan() <= 0)
					{
						TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.CatchOjisan);
					}
				}
			}
			else
			{
				// When the attack on an ojisan flagged isObasan does not succeed, the hit goes to
				// the ObasanBehaviour found under the same parent.
				if (caughtOjisanBehaviour.isObasan)
				{
					caughtObasanBehaviour = rayHit.collider.transform.parent.gameObject.GetComponentInChildren<ObasanBehaviour>();
					CheckAndAttackObasan(caughtObasanBehaviour);
				}
			}
		}
		
		// A direct hit on an obasan collider uses the same root check to avoid acting twice.
		if (rayHit.collider.tag == AppConst.TagObasan)
		{
			if (touchOjisanRootID == rayHit.collider.transform.parent.gameObject.GetInstanceID()) 
			{
				return;
			}

			touchOjisanRootID = rayHit.collider.transform.parent.gameObject.GetInstanceID();
			
			caughtObasanBehaviour = rayHit.collider.gameObject.GetComponent<ObasanBehaviour>();
			CheckAndAttackObasan(caughtObasanBehaviour);
		}
	}
	
	public void CheckAndAttackObasan(ObasanBehaviour obasanBehaviour) 
	{
		if (obasanBehaviour == null || obasanBehaviour.isCaught)
		{
			return;
		}
		
		obasanBehaviour.Attack(1);		
	}


	// 部屋に所持しているおじさんを表示
	public void InitializeRoomOjisan()
	{
		// Rebuilds saved characters. Ojisans beyond MaxRoomItem * 6 = 24 are logged, collected and
		// deleted from saved data after the loop, outside the enumeration. Obasans past 24 are
		// only skipped for this session. With no saved ojisans the obasan pass is skipped
		// entirely.
		var countRoomOjisan = AppDataManager.GetRoomOjisanCount (roomID);
		if (countRoomOjisan <= 0) {
			return;
		}

		var removeRoomOjisans = new List<int> ();
		var countOjisan = 0;
		foreach (var roomOjisan in  AppDataManager.GetRoomOjisanAll(roomID)) {
			countOjisan++;
			if (countOjisan > RoomScene.MaxRoomItem * 6) {
				Debug.LogWarning ("おじさんの最大数に達しました");
				removeRoomOjisans.Add (roomOjisan.Key);
				continue;
			}
			
			// isBorn false places restored characters at their normal position instead of off to
			// the side.
			CloneOjisan(roomOjisan.Key, roomOjisan.Value, false);
		}

		foreach (var removeRoomOjisan in removeRoomOjisans) {
			AppDataManager.DeleteRoomOjisan (roomID, removeRoomOjisan);
		}

		var countRoomObasan = AppDataManager.GetRoomObasanCount (roomID);
		if (countRoomObasan <= 0) {
			return;
		}
		
		var countObasan = 0;
		foreach (var roomObasan in AppDataManager.GetRoomObasanAll(roomID)) {
			countObasan++;
			if (countObasan > RoomScene.MaxRoomItem * 6) {
				Debug.LogWarning ("おばさんの最大数に達しました");
				break;
			}
			
			CloneObasan(roomObasan.Key, roomObasan.Value);
		}
	}

	/// <summary>
	/// Counts how many ojisans are owed for time that passed while the scene was not running. The
	/// window starts at the later of the last ojisan and food timestamps and ends at now or at food
	/// expiry, whichever is earlier. Each interval step inside the window counts, up to the
	/// remaining capacity. For example, food at 1000 lasting 600, last ojisan 1100, now 1400,
	/// interval 60: steps at 1160, 1220, 1280, 1340 and 1400 give 5.
	/// </summary>
	public static int GetTimesGenerateOjisan(RoomData.RoomID targetRoomID)
	{
		int count = 0;
		if (!AppDataManager.IsCompleteTutorial ()) {
			return 0;
		}
		long lastFoodTimestamp = AppDataManager.GetLastFoodTimestamp(targetRoomID);

		if (AppDataManager.GetLastFood(targetRoomID) == FoodData.FoodID.None || lastFoodTimestamp <= 0) {
			return count;
		}

		long nowTimestamp = TimeManager.GetTimestamp ();

		long lastOjisanTimestamp = AppDataManager.GetLastOjisanTimestamp(targetRoomID);
		// A missing last ojisan time, or one earlier than the current feeding, starts the window
		// at the feeding.
		if (lastOjisanTimestamp <= 0 || lastOjisanTimestamp < lastFoodTimestamp) {
			lastOjisanTimestamp = lastFoodTimestamp;
		}

		long lastHappyTimestamp = lastFoodTimestamp + FoodData.GetDuration(targetRoomID, AppDataManager.GetLastFood(targetRoomID));
		long totalTimestamp = 0L;
		if(nowTimestamp <= lastHappyTimestamp)
		{
			totalTimestamp = nowTimestamp - lastOjisanTimestamp;
		}
		else
		{
			totalTimestamp = lastHappyTimestamp - lastOjisanTimestamp;
					
		}
		
		if (totalTimestamp <= 0L) {
			return count;
		}

		// Remaining capacity for this food: its maximum minus the ojisans already saved for the
		// room.
		int maxCount = FoodData.GetMaxOjisan (targetRoomID, AppDataManager.GetLastFood (targetRoomID)) - AppDataManager.GetRoomOjisanCount(targetRoomID);

		long countTemp = 0L;
		
		long timestamp = lastOjisanTimestamp;
		long boundTimestamp = lastOjisanTimestamp + totalTimestamp;
		// The interval is looked up with the current step's timestamp, so step lengths can differ.
		timestamp = timestamp + FoodData.GetOjisanInterval(targetRoomID, AppDataManager.GetLastFood(targetRoomID), timestamp);
		while (timestamp <= boundTimestamp) {
			
			if (countTemp >= maxCount) {
				break;
			}
			
			countTemp += 1L;
		
			timestamp = timestamp + FoodData.GetOjisanInterval(targetRoomID, AppDataManager.GetLastFood(targetRoomID), timestamp);
		}
		
		if (countTemp > maxCount) {
			count = maxCount;
		} else {
			count = (int)countTemp;	
		}

		return count;
	}

	/// <summary>
	/// Saved ojisans plus the ones GetTimesGenerateOjisan says are owed. It is static so it can be
	/// asked for any room.
	/// </summary>
	public static int GetTotalRoomOjisan(RoomData.RoomID targetRoomID)
	{
		int count = 0;
		count += AppDataManager.GetRoomOjisanCount (targetRoomID);
		count += GetTimesGenerateOjisan (targetRoomID);


		return count;
	}

	/// <summary>
	/// Restores the saved food without the drop animation, then generates the owed ojisans with
	/// isBorn false until the room limit is reached. If the food has run out, the food clip is
	/// hidden.
	/// </summary>
	public void InitializeFood()
	{
		ChangeFood(AppDataManager.GetLastFood(roomID), false);

		var countOjisan = GetTimesGenerateOjisan(roomID);
		for (int i = 0; i < countOjisan; i++) {
			// Both limits are rechecked on every pass, because each GenerateOjisan adds a child
			// under ojisans.
			if (IsMaxOjisan() || i >= FoodData.GetMaxOjisan(roomID, AppDataManager.GetLastFood(roomID))) {
				break;
			}

			GenerateOjisan(false);
		}

		
		if (!IsEffectiveFood()) {
			MovieClipBehaviourUtil.ChangeActive(ref mcbFood, false); 
		}
	}

	/// <summary>
	/// Counts the combo, multiplies only the happy point by a combo factor, and adds both points to
	/// the current area's totals. The new totals are read right after adding and passed to
	/// ChangePointLoop for the delayed header update, and then nearby ojisans are alerted.
	/// </summary>
	public void CaughtNotice(int ojisanID, Vector3 attackPosition)
	{
		CountCombo();
		
		int combo = 1;
		// Counts below the level 2 threshold keep factor 1. Counts from there up to below the
		// level 3 threshold use the level 2 factor, and anything at or above uses the level 3
		// factor.
		if (comboCounter < AppConst.PointUpComboCountLevel2)
		{
			combo = 1;
		}
		else if (comboCounter < AppConst.PointUpComboCountLevel3)
		{
			combo = AppConst.PointUpComboLevel2;
		}
		else
		{
			combo = AppConst.PointUpComboLevel3;
		}
		
		int happyPoint = Param.ojisan[ojisanID].happyPoint * combo;
		int catchPoint = Param.ojisan[ojisanID].catchPoint;
		if (AppDataManager.GetArea() == AppDataManager.Area.After) {
			AppDataManager.AddHappyPoint2nd (happyPoint, false);
			AppDataManager.AddCatchPoint2nd (catchPoint, false);
			StartCoroutine (ChangePointLoop (AppDataManager.GetHappyPoint2nd(), AppDataManager.GetCatchPoint2nd(), ojisanID));
		} else {
			AppDataManager.AddHappyPoint (happyPoint, false);
			AppDataManager.AddCatchPoint (catchPoint, false);
			StartCoroutine(ChangePointLoop(AppDataManager.GetHappyPoint(), AppDataManager.GetCatchPoint(), ojisanID));
		}

		AllNoticeCaught(attackPosition);
	}

	public bool isEnableAttackNotice(OjisanBehaviour ojisanBehaviour)
	{
		// Caught ojisans, and those in the Damage, Shock or Run actions, do not react to alerts.
		if (ojisanBehaviour == null || ojisanBehaviour.isCaught || ojisanBehaviour.ojisanAction == OjisanBehaviour.OjisanAction.Damage || ojisanBehaviour.ojisanAction == OjisanBehaviour.OjisanAction.Shock || ojisanBehaviour.ojisanAction == OjisanBehaviour.OjisanAction.Run) 
		{
			return false;
		}
		
		return true;
	}

	public void AllNoticeCaught(Vector3 attackPosition)
	{
		// Stamps Time.time as the moment of the latest group alert.
		lastAttackOjisanTime = Time.time;

		var distance = 0F;
		foreach(OjisanBehaviour ojisanBehaviour in ojisanDatas.Values)
		{
			if (!isEnableAttackNotice(ojisanBehaviour)) {
				continue;
			}
			
			// Every eligible ojisan, near or far, gets a fresh random cooldown offset in [-1, 1]
			// seconds.
			ojisanBehaviour.cooldownCaughtTimeRandom = Random.Range(-RandomTimeCooldownCaught, RandomTimeCooldownCaught);
			
			distance = Vector3.Distance(attackPosition, ojisanBehaviour.ojisanRoot.position);
			// Only ojisans within attackNoticeDistance (2.0) react; one at exactly the attack
			// position is skipped.
			if (distance > attackNoticeDistance || distance == 0) {
				continue;
			}
			
			ojisanBehaviour.CaughtOtherNotice();
		}
	}

	public void AttackNotice(int ojisanID, Vector3 attackPosition)
	{
		// ojisanID is not used; an attack triggers the same group alert as a catch.
		AllNoticeCaught (attackPosition);

	}

	//! コンプリートしたらtrue
	public static bool IsCompleteRoom(RoomData.RoomID targetRoomID)
	{
		// True only when the room has at least one ojisan id and every one is caught. An empty
		// list returns false, and the first uncaught id ends the scan.
		bool isComplete = false;
		var ojisanIDs = OjisanData.GetOjisanByRoomID (targetRoomID);
		foreach (var ojisanID in ojisanIDs) {
			if (!AppDataManager.IsCaughtOjisan(ojisanID)) {
				isComplete = false;
				break;
			}

			isComplete = true;				
		}

		return isComplete;
	}
	//! ルームをコンプリートしたかチェックする
	public void CompleteRoomCheck() 
	{

		// isChanged keeps later checks from switching scene a second time, and rooms already
		// marked finished never switch.
		if (AppDataManager.IsFinishedComplete (roomID) == false && IsCompleteRoom (roomID) && !isChanged) {
			isChanged = true;
			AppManager.ChangeScene(AppConst.SceneNameComplete);
		}
	}

	public IEnumerator ScalePointLoop(Transform tPoint, Vector3 defPointScale, float scalePointX, float scalePointY)
	{
		// A target whose x scale differs from its default, as it does while another pulse is
		// running on it, is left alone.
		if (defPointScale.x != tPoint.localScale.x)
		{
			yield break;
		}
		
		// Peak scale: a default of (1, 1, 1) with rates 1.25 and 1.8 peaks at (1.25, 1.8, 1), with
		// z unchanged.
		Vector3 toScalePoint = new Vector3(defPointScale.x * scalePointX, defPointScale.y * scalePointY, defPointScale.z);
		
		Vector3 changeScalePoint = Vector3.zero;
		
		// The white icon is recognised by its name, and it also fades in and out.
		if (tPoint.name == tWhiteOjisanIcon.name)
		{
			imageWhiteOjisanIcon.alpha = 0;
		}
		
		float stopTime = Time.time + timeChangePointLoop;
		
		while (true)
		{
			if (Time.time >= stopTime)
			{
				break;
			}
			
			// lerpRate runs from 0 to 1 over timeChangePointLoop. The first half is remapped to
			// 0..1 while growing toward the peak, and the second half to 0..1 while shrinking
			// back. At 0.05 s of 0.2 s the rate 0.25 becomes 0.5: halfway up, with the white icon
			// alpha at 0.35.
			float lerpRate = (timeChangePointLoop - (stopTime - Time.time)) / timeChangePointLoop;
			
			if (lerpRate < 0.5f)
			{
				lerpRate *= 2;
				changeScalePoint = Vector3.Lerp(defPointScale, toScalePoint, lerpRate);
				if (tPoint.name == tWhiteOjisanIcon.name)
				{
					imageWhiteOjisanIcon.alpha = lerpRate *MaxWhiteOjisanIconAlpha;
				}
			}
			else
			{
				lerpRate = (lerpRate - 0.5f) * 2;
				
				changeScalePoint = Vector3.Lerp(toScalePoint, defPointScale, lerpRate);
				if (tPoint.name == tWhiteOjisanIcon.name)
				{
					imageWhiteOjisanIcon.alpha = MaxWhiteOjisanIconAlpha - (lerpRate * MaxWhiteOjisanIconAlpha);
				}
			}
			
			tPoint.localScale = changeScalePoint;
			// Steps every waitChangePointLoop (0.01 s), so the real number of steps depends on
			// frame timing.
			yield return new WaitForSeconds(waitChangePointLoop);
		}
		
		// Default scale and zero alpha are forced at the end, wherever the last step landed.
		if (tPoint.name == tWhiteOjisanIcon.name)
		{
			imageWhiteOjisanIcon.alpha = 0;
		}
		
		tPoint.localScale = defPointScale;
		
		yield return null;
	}
	
	public IEnumerator ChangePointLoop(int happyPoint, int catchPoint, int ojisanID)
	{
		// Waits waitStartChangePointLoop (1 s) first, so the header changes lag the catch.
		yield return new WaitForSeconds(waitStartChangePointLoop);
		
		// The new-ojisan marker and the room completion check happen at the same delayed moment.
		if (OjisanData.IsNewOjisan(ojisanID)) {
			InstallationHeader.SetDisplayImageNew (true);
		}

		CompleteRoomCheck ();

		GUIHeaderManager.SetTextCatchPoint(catchPoint);
		StartCoroutine(ScalePointLoop(tCatchPoint, defCatchPointScale, rateScaleCatchPointX, rateScaleCatchPointY));
		StartCoroutine(ScalePointLoop(tOjisanIcon, defOjisanIconScale, rateScaleOjisanIconX, rateScaleOjisanIconY));
		StartCoroutine(ScalePointLoop(tWhiteOjisanIcon, defWhiteOjisanIconScale, rateScaleOjisanIconX, rateScaleOjisanIconY));
		
		
		yield return new WaitForSeconds(waitStartScaleHappyPoint);

		GUIHeaderManager.SetTextHappyPoint(happyPoint);
		StartCoroutine(ScalePointLoop(tHappyPoint, defHappyPointScale, rateScaleHappyPointX, rateScaleHappyPointY));
		
		yield return null;
	}

	public void CountCombo()
	{
		// Compares against the previous catch time. At scene start lastCatchTime is 0, so a catch
		// within the first comboWaitDisplayTime seconds increments the zero counter and still ends
		// at 1.
		if (lastCatchTime + comboWaitDisplayTime >= Time.time) {
			// 5秒以内ならコンボ回数加算
			comboCounter++;

		} else {
			// 5秒以上たっていたらコンボ回数はリセット
			comboCounter = 1;
		}
		
		lastCatchTime = Time.time;
	}


	
	// ------------------------------------------------------------------------
	//! 襖を完全に閉じているかどうかのチェック
	// ------------------------------------------------------------------------
	public void CheckFusuma() 
	{
		// Called every 0.2 s. Sounds play only on the change between fully closed and not, tracked
		// by isFusumaFullyClose. While the fusuma are not fully closed and no food is effective,
		// time outside the no-obasan windows is accumulated: each call adds 0.2 s, whole seconds
		// go into AppDataManager's per-room total, and the fraction is kept, so 1.2 stores 1 and
		// keeps 0.2.
		if (IsFusumaFullyClose())
		{
			if (!isFusumaFullyClose) {
				isFusumaFullyClose = true;
				
				AudioManager.PlaySe(AudioManager.SE.FusumaClose);
			}
			
		} else {
			if (!IsEffectiveFood()) {
				var timestamp = TimeManager.GetTimestamp();
				
				// Once the clock reaches tomorrow's window start, both windows are recomputed from
				// the current date.
				if (timestamp >= tomorrowObasanNotGenerateStartTime) {
					CalcObasanNotGenerateTime();
				}
				
				if (todayObasanNotGenerateStartTime <= timestamp && timestamp <= todayObasanNotGenerateEndTime || tomorrowObasanNotGenerateStartTime <= timestamp && timestamp <= tomorrowObasanNotGenerateEndTime) 
				{
					
				}
				else
				{
					elapsedFusumaOpened += WaitCheckFusuma;
					if (elapsedFusumaOpened >= 1.0) {
						long elapsedPastTimestamp = (long)elapsedFusumaOpened;
						elapsedFusumaOpened -= elapsedPastTimestamp;
						
						AppDataManager.AddElapsedFusumaOpenedTimestamp(roomID, elapsedPastTimestamp);
					}
				}
			}
			
			if (isFusumaFullyClose) {
				isFusumaFullyClose = false;
				
				AudioManager.PlaySe(AudioManager.SE.FusumaOpen);
			}
		}
	}

	public void CalcElapsedFusumaOpenedTimestamp()
	{
		// Adds the whole span since the saved last close time. With no saved time it does nothing,
		// and a clock set back counts as zero.
		long lastFusumaClosedTimestamp = AppDataManager.GetLastFusumaClosedTimestamp (roomID);
		if(lastFusumaClosedTimestamp <= 0)
		{
			return;
		}
		
		long elapsedPastTimestamp = TimeManager.GetTimestamp() - lastFusumaClosedTimestamp;
		if(elapsedPastTimestamp < 0)
		{
			elapsedPastTimestamp = 0;
		}
		
		AppDataManager.AddElapsedFusumaOpenedTimestamp(roomID, elapsedPastTimestamp);	
	}

	public long CalcNextObasan()
	{
		// Gathers this room's saved state and passes it to CalcNextObasanGenerateTimestamp.
		return CalcNextObasanGenerateTimestamp(AppDataManager.GetObasanCountAfterFood(roomID), AppDataManager.GetLastFoodTimestamp(roomID), FoodData.GetDuration(roomID, AppDataManager.GetLastFood(roomID)), AppDataManager.GetLastObasanTimestamp(roomID), AppDataManager.GetLastRemoveObasanTimestamp(roomID), FoodData.GetObasanInterval(roomID, AppDataManager.GetLastFood(roomID)), AppDataManager.GetElapsedFusumaOpenedTimestamp(roomID));
	}
	
	public long CalcNextObasanGenerateTimestamp(int obasanCountAfterFood, long lastFoodTimestamp, int duration, long lastObasanTimestamp, long lastRemoveObasanTimestamp, int obasanInterval, long elapsedFusumaOpenedTimestamp)
	{
		// addedTimestamp is the base time, and it always includes the accumulated open-fusuma
		// time. For the first obasan after feeding, base = elapsed + food time + duration, and the
		// result lies one more duration later. After that, base = elapsed + the later of the last
		// obasan and last removal times, plus obasanInterval. For example, elapsed 100, food at
		// 1000 and duration 600 give base 1700 and result 2300.
		long addedTimestamp = 0L;
		long nextTimestamp = 0L;
		addedTimestamp += elapsedFusumaOpenedTimestamp;
		
		// おばさん生成開始時間算出
		if(obasanCountAfterFood <= 0)
		{
			addedTimestamp += lastFoodTimestamp;
			addedTimestamp += duration;
			nextTimestamp = addedTimestamp + duration;
		}
		else
		{
			if(lastObasanTimestamp > lastRemoveObasanTimestamp)
			{
				addedTimestamp += lastObasanTimestamp;
			}
			else
			{
				addedTimestamp += lastRemoveObasanTimestamp;
			}
			nextTimestamp = addedTimestamp + obasanInterval;
		}
		
		// The windows are recomputed when the base reaches tomorrow's window start.
		if(addedTimestamp >= tomorrowObasanNotGenerateStartTime)
		{
			CalcObasanNotGenerateTime();
		}
		
		long obasanNotGenerateStartTime;
		long obasanNotGenerateEndTime;
		
		// Today's window applies while the base is before its end; otherwise tomorrow's window
		// applies.
		if(addedTimestamp < todayObasanNotGenerateEndTime)
		{
			// 現在当日の計算中が出現しなくなる範囲
			obasanNotGenerateStartTime = todayObasanNotGenerateStartTime;
			obasanNotGenerateEndTime = todayObasanNotGenerateEndTime;
		}
		else
		{
			// 現在翌日の計算中が出現しなくなる範囲
			obasanNotGenerateStartTime = tomorrowObasanNotGenerateStartTime;
			obasanNotGenerateEndTime = tomorrowObasanNotGenerateEndTime;
		}
		
		// A base inside the window pushes the result by the time left in the window. Otherwise, a
		// result that lands inside the window is pushed by the whole window length. With a window
		// of 0 to 8 h, a base at 7 h and a 2 h interval give 9 h + 1 h = 10 h.
		if(obasanNotGenerateStartTime <= addedTimestamp && addedTimestamp <= obasanNotGenerateEndTime)
		{
			// おばさん生成開始時間が出現しなくなる時間中なら
			// 出現しなくなる時間の終了までの残りを加算
			nextTimestamp += obasanNotGenerateEndTime - addedTimestamp;
		}
		else if(obasanNotGenerateStartTime <= nextTimestamp && nextTimestamp <= obasanNotGenerateEndTime)
		{
			// 指定区間内に被った場合は加算する
			
			nextTimestamp += obasanNotGenerateEndTime - obasanNotGenerateStartTime;
		}
		
		return nextTimestamp;
	}

	// おばさんが出現しなくなる時間のstart～endを算出する 
	public void CalcObasanNotGenerateTime()
	{
		// おばさん出現しなくなる時間の定義 00～08
		System.DateTime todayDateTime = System.DateTime.Today;
		// DateTime.Today has a zero time of day, so Minute and Second below are 0 and each
		// boundary falls exactly on the configured hour, in local time.
		System.DateTime tomorrowDateTime = todayDateTime.AddDays(1);
		
		// 実行日の00～08
		System.DateTime todayObasanNotGenerateStartDateTime = new System.DateTime(todayDateTime.Year, todayDateTime.Month, todayDateTime.Day, AppConst.ObasanNotGenerateStartHour, todayDateTime.Minute, todayDateTime.Second);
		System.DateTime todayObasanNotGenerateEndDateTime = new System.DateTime(todayDateTime.Year, todayDateTime.Month, todayDateTime.Day, AppConst.ObasanNotGenerateEndHour, todayDateTime.Minute, todayDateTime.Second);
		
		// 実行日の翌日の00～08
		System.DateTime tomorrowObasanNotGenerateStartDateTime = new System.DateTime(tomorrowDateTime.Year, tomorrowDateTime.Month, tomorrowDateTime.Day, AppConst.ObasanNotGenerateStartHour, tomorrowDateTime.Minute, tomorrowDateTime.Second);
		System.DateTime tomorrowObasanNotGenerateEndDateTime = new System.DateTime(tomorrowDateTime.Year, tomorrowDateTime.Month, tomorrowDateTime.Day, AppConst.ObasanNotGenerateEndHour, tomorrowDateTime.Minute, tomorrowDateTime.Second);
		
		// おばさん出現しなくなる時間
		todayObasanNotGenerateStartTime = TimeManager.GetTimestamp(todayObasanNotGenerateStartDateTime);
		todayObasanNotGenerateEndTime = TimeManager.GetTimestamp(todayObasanNotGenerateEndDateTime);

		tomorrowObasanNotGenerateStartTime = TimeManager.GetTimestamp(tomorrowObasanNotGenerateStartDateTime);
		tomorrowObasanNotGenerateEndTime = TimeManager.GetTimestamp(tomorrowObasanNotGenerateEndDateTime);
	}

	public IEnumerator OjisanGenerator()
	{
		// Started and stopped by name so StopCoroutine(CoroutineOjisanGenerator) can end it. Each
		// pass refreshes the gauge. Once the food is no longer effective, it hides the food,
		// starts ObasanGenerator and ends. Otherwise it waits 1 s and, unless IsStop pauses it or
		// the clock is behind the last spawn time, generates every ojisan that is now due.
		while (true) {
			SetProgressFood();

			if (IsEffectiveFood() == false) {
				MovieClipBehaviourUtil.ChangeActive(ref mcbFood, false);
				StopCoroutine(CoroutineOjisanGenerator);
				StartCoroutine(CoroutineObasanGenerator);
				break;
			}
			
			yield return new WaitForSeconds(WaitOjisanGenerator);
			
			if (IsStop()) {
				continue;
			}

			// 最後に生成された時刻前ならおじさん生成をさせない
			if (TimeManager.GetTimestamp() < AppDataManager.GetLastOjisanTimestamp(roomID)) {
				continue;
			}
			
			var continuousGenerateCount = 0;
			while(true)
			{
				// At capacity the schedule is cleared and the last spawn time is set to now, so
				// once there is room again the next ojisan is one interval after the schedule is
				// rebuilt.
				if (IsMaxOjisan() || continuousGenerateCount >= FoodData.GetMaxOjisan(roomID, AppDataManager.GetLastFood(roomID))) {
					nextOjisanTimestamp = 0L;
					AppDataManager.SetLastOjisanTimestamp(roomID, TimeManager.GetTimestamp ());
					break;
				}
				
				if (!AppDataManager.IsCompleteTutorial()) {
					break;
				}
				
				// A cleared schedule is rebuilt as now plus one interval before checking whether
				// it is due.
				if (nextOjisanTimestamp == 0L) {
					SetNextOjisanParameter(false);
				}
				
				// Not yet due, so it waits for the next pass. When several intervals are overdue,
				// the inner loop spawns them back to back, up to the food's maximum per pass.
				if (nextOjisanTimestamp > TimeManager.GetTimestamp())
				{
					break;
				}
				
				GenerateOjisan ();
				continuousGenerateCount++;
				
				SetNextOjisanParameter(false);
			}

			yield return null;
		}

		yield return null;
	}

	public IEnumerator ObasanGenerator()
	{
		// Runs while food is not effective and ends as soon as it becomes effective; SelectFood
		// restarts the ojisan generator. Obasans are added only while the fusuma are fully closed,
		// at most one per ojisan and at most 24, once for each due time returned by
		// CalcNextObasan.
		while (true) {
			if (IsEffectiveFood()) {
				break;
			}
			
			var continuousGenerateCount = 0;
			while(true)
			{
				if (IsMaxObasan() || continuousGenerateCount >= RoomScene.MaxRoomItem * 6) {
					break;
				}
				
				if (!AppDataManager.IsCompleteTutorial()) {
					break;
				}

				if (!IsFusumaFullyClose()) {
					break;
				}
				
				var nextObasanTimestamp = CalcNextObasan();
				
				if (nextObasanTimestamp > TimeManager.GetTimestamp ())
				{
					break;
				}
				
				// GenerateObasan saves the due time as the last obasan time, so the next
				// CalcNextObasan moves forward by one interval.
				GenerateObasan(nextObasanTimestamp);
				continuousGenerateCount++;		
			}
			
			yield return new WaitForSeconds(WaitObasanGenerator);
			
			yield return null;
		}

		yield return null;
	}

	public IEnumerator CheckFusumaLoop() 
	{
		while (true) {

			CheckFusuma ();

			yield return new WaitForSeconds(WaitCheckFusuma);
		}
	}

	public bool IsStop()
	{
		// Pauses generation while the food panel is shown, a ticket purchase is in the Calling
		// state, or a dialog is open.
		if ((roomSceneGUI != null && roomSceneGUI.panelFood != null && roomSceneGUI.panelFood.gameObject.active == true) || (roomSceneGUI != null && roomSceneGUI.ticketPurchase != null && roomSceneGUI.ticketPurchase.progress == TicketPurchase.PurchaseProgress.Calling) || DialogManager.IsOpen()) 
		{
			return true;
		}
		
		return false;
	}

	public bool IsEffectiveFood()
	{
		// Food counts only if one is set, its duration has not elapsed since the food timestamp,
		// and the gauge is above zero. The gauge can reach zero first, because GetProgressFood
		// measures from the later of now and the last ojisan time.
		if (AppDataManager.GetLastFood(roomID) == FoodData.FoodID.None) {
			return false;
		}
		
		if (AppDataManager.GetLastFoodTimestamp(roomID) + FoodData.GetDuration(roomID, AppDataManager.GetLastFood(roomID)) <= TimeManager.GetTimestamp()) {
			return false;
		}
		
		if (GetProgressFood(roomID) <= 0) {
			return false;
		}

		return true;
	}

	public bool IsMaxOjisan()
	{
		// Counts the children under ojisans, not the dictionary entries.
		if(CountOjisan() >= FoodData.GetMaxOjisan(roomID, AppDataManager.GetLastFood(roomID)))
		{
			return true;
		}

		return false;
	}
	
	public int CountOjisan()
	{
		return ojisans.GetChildCount();
	}
	
	public bool IsMaxObasan()
	{
		// Caps obasans at 24 and at the number of ojisans present.
		if(obasanDatas.Count >= RoomScene.MaxRoomItem * 6 || obasanDatas.Count >= CountOjisan())
		{
			return true;
		}
		
		return false;
	}

	public void SetNextOjisanParameter(bool isInitialize = false)
	{
		// Chains spawn times: a reset or empty schedule starts from now, and each call adds one
		// interval. Now 1000 with interval 60 gives 1060, and the call after that spawn gives
		// 1120, even if the clock has moved further on.
		if (isInitialize || nextOjisanTimestamp == 0)
		{
			nextOjisanTimestamp = TimeManager.GetTimestamp ();
		}
		
		nextOjisanTimestamp += FoodData.GetOjisanInterval(roomID, AppDataManager.GetLastFood(roomID), AppDataManager.GetLastOjisanTimestamp(roomID));
	}

	public static bool IsRareGarantee(int maxFoodOjisan, int rareGarantee, int nowGenerate, int nowGenerateRare)
	{
		// Decides whether the next ojisan from paid food must be rare. Below the maximum, the
		// expected count nowGenerate + 1 is jittered: about half the time it drops by 1 and about
		// a third of the time it rises by 1. The maximum is split into rareGarantee units, and a
		// rare is forced while fewer rares exist than completed units. With max 20 and guarantee 5
		// the unit is 4; at nowGenerate 9 the expectation is 10, floor(10 / 4) = 2, so with 0 or 1
		// rares it returns true.
		int expectationGenerateCount = nowGenerate + 1;
		// おじさんの最大数に達していたら無し
		if (expectationGenerateCount > maxFoodOjisan)
		{
			return false;
		}
		
		if (expectationGenerateCount < maxFoodOjisan)
		{
			// 一応おじさんの数にはブレをもたせる
			float lotValue = Random.value;
			if (lotValue < 0.49999f)
			{
				expectationGenerateCount--;
			}
			else if (lotValue > 0.66666f)
			{
				expectationGenerateCount++;
			}
		}
		
		if (nowGenerateRare >= rareGarantee)
		{
			// 現在までの生産した保障の数が保障数に達していたら無し
			return false;
		}
		
		float oneUnitMaxFromFood = (float)maxFoodOjisan / rareGarantee;
		int unitCount = Mathf.FloorToInt(expectationGenerateCount / oneUnitMaxFromFood);
		if (nowGenerateRare >= unitCount)
		{
			// 最大数から割り出した現在の区切りの保障数を超えたら保障しない
			// 例えば最大数が20 保障数が5 現在が5なら次の20のときには保障しない 10なら保障をかける
			return false;
		}
		
		return true;
	}
	
	// おじさん生成
	public void GenerateOjisan(bool isBorn = true, int targetOjisanID = -1)
	{	
		// Takes a new room ojisan id from AppDataManager. A targetOjisanID below 1 means draw by
		// odds. Under Pay food, IsRareGarantee can replace the id with a rare-only draw, even when
		// a target was given. The per-food counters are increased, born clones start at x = ±4
		// (outside the grid's -3..3), and the character and spawn time are saved.
		var roomOjisanID = AppDataManager.GetRoomOjisanID(roomID);
		var ojisanID = targetOjisanID;
		if (targetOjisanID < 1) {
			ojisanID = LotOjisanNow(roomID);
		}

		var nowFood = AppDataManager.GetLastFood (roomID);
		
		if (FoodData.GetType(roomID, nowFood) == FoodData.FoodType.Pay && IsRareGarantee(FoodData.GetMaxOjisan(roomID, nowFood), FoodData.GetRareGuarantee(roomID, nowFood), AppDataManager.GetOjisanCountAfterFood(roomID), AppDataManager.GetOjisanRareCountAfterFood(roomID)))
		{
			// 保障が必要ならRAREのみの抽選をする
			ojisanID = LotOjisanNow(roomID, true);
		}
		
		AppDataManager.CountUpOjisanCountAfterFood(roomID);
		
		if (Param.ojisan[ojisanID].isRare)
		{
			AppDataManager.CountUpOjisanRareCountAfterFood(roomID);	
		}
		
		CloneOjisan(roomOjisanID, ojisanID, isBorn);
		
		// 生まれるときは横座標を画面外の左右どちらかにして生成、初期自動生成されるときは通常座標生成
		if(isBorn)
		{
			// Random.value > 0.5 picks the right side, otherwise the left, so each side is chosen
			// about half the time.
			if(Random.value > 0.5f)
			{
				CSTransform.SetLocalX(ojisanDatas [roomOjisanID].ojisanRoot, OjisanBornPosiX);
			}
			else
			{
				CSTransform.SetLocalX(ojisanDatas [roomOjisanID].ojisanRoot, -OjisanBornPosiX);
			}
		}
		
		AppDataManager.AddRoomOjisan(roomID, roomOjisanID, ojisanID);

		AppDataManager.SetLastOjisanTimestamp(roomID, TimeManager.GetTimestamp ());
	}

	public void GenerateObasan(long nextObasanTimestamp) {
		
		// Attaches a Basic obasan to the first ojisan, in dictionary order, that does not have one
		// yet. It saves the obasan, stores the scheduled time rather than now as the last obasan
		// time, counts it, and clears the open-fusuma time that fed the schedule. At most one
		// obasan is added per call.
		var obasanID = ObasanData.ObasanID.Basic;
		
		foreach (var pair in ojisanDatas) {
			var behaviour = pair.Value;
			if (behaviour.isObasan == false) {
				var roomOjisanID = pair.Key;
				CloneObasan(roomOjisanID, obasanID);
				AppDataManager.AddRoomObasan(roomID, roomOjisanID, obasanID);
				AppDataManager.SetLastObasanTimestamp(roomID, nextObasanTimestamp);
				
				AppDataManager.CountUpObasanCountAfterFood(roomID);
				
				ClearElapsedFusuma();
				break;
				
			}	
		}
		
	}
	
	public void ClearElapsedFusuma()
	{
		// Clears both the saved total and the in-scene fraction, so the next count starts from
		// zero.
		AppDataManager.ClearElapsedFusumaOpenedTimestamp(roomID);
		elapsedFusumaOpened = 0d;
	}

	public void CloneOjisan(int roomOjisanID, int ojisanID, bool isBorn = true)
	{	
		// Copies the ojisanRoot template found in Start, with its children, under the ojisans root
		// that CountOjisan counts. An existing dictionary entry for the id is overwritten. During
		// the AttackObasanRoom2 tutorial step, the clone's BoxCollider is switched on.
		Transform clone = Object.Instantiate(ojisanRoot) as Transform;
		clone.parent = ojisans;
		
		OjisanBehaviour behaviour = clone.GetComponentInChildren<OjisanBehaviour>();
		if (isBorn)
		{
			behaviour.Initialize(roomOjisanID, ojisanID, true);
		}
		else
		{
			behaviour.Initialize(roomOjisanID, ojisanID, false);
		}
		this.ojisanDatas[roomOjisanID] = behaviour;

		behaviour.enabled = true;

		if (AppDataManager.IsCompleteTutorial() == false && AppDataManager.GetTutorialProgress() == TutorialManager.Tutorial.AttackObasanRoom2) {
			var boxCollider = behaviour.gameObject.GetComponent<BoxCollider>();
			if (boxCollider != null) {
				boxCollider.enabled = true;
			}
		}
	}

	public void CloneObasan(int roomOjisanID, ObasanData.ObasanID obasanID)
	{
		// Needs an ojisan for the id; otherwise it logs a warning and adds nothing. The clone is
		// reparented to the ojisan's parent keeping its world position, then moved to local (0, 0,
		// -0.0003), and the ojisan is told through OnObasan.
		if(!ojisanDatas.ContainsKey(roomOjisanID) || ojisanDatas[roomOjisanID] == null)
		{
			Debug.LogWarning("対象のおじさんが存在しません");
			return;
		}
		
		Transform clone = Object.Instantiate(obasan) as Transform;
		CSTransform.SetParentStayPosition(clone, ojisanDatas[roomOjisanID].transform.parent);
		CSTransform.SetLocalX(clone, 0);
		CSTransform.SetLocalY(clone, 0);
		CSTransform.SetLocalZ(clone, -0.0003f);
		
		ObasanBehaviour behaviour = clone.GetComponent<ObasanBehaviour>();
		behaviour.Initialize(roomOjisanID, obasanID);
		
		ojisanDatas[roomOjisanID].OnObasan ();
		this.obasanDatas[roomOjisanID] = behaviour;
		
		behaviour.enabled = true;
	}



	// 食料ゲージの値を取得
	public static float GetProgressFood(RoomData.RoomID targetRoomID)
	{
		// Returns the remaining food fraction, from 1 at feeding down to 0 at the end of the
		// duration, measured from the later of now and the last ojisan time. A duration of 3600
		// with 900 s passed gives 0.75, past the duration gives 0, and a food timestamp in the
		// future gives 1. No food or a non-positive duration returns 0 before any division.
		if (AppDataManager.GetLastFood(targetRoomID) == FoodData.FoodID.None || FoodData.GetDuration(targetRoomID, AppDataManager.GetLastFood(targetRoomID)) <= 0) {
			return 0.0f;
		}
		
		var nowTimestamp = TimeManager.GetTimestamp ();
		
		// 最後に生成された時刻前ならなにもしない
		var fixTimestamp = nowTimestamp;
		var lastOjisanTimestamp = AppDataManager.GetLastOjisanTimestamp(targetRoomID);
		if (nowTimestamp < lastOjisanTimestamp) {
			fixTimestamp = lastOjisanTimestamp;
		}
		
		var pastTimestamp = fixTimestamp - AppDataManager.GetLastFoodTimestamp(targetRoomID);
		if (pastTimestamp > FoodData.GetDuration(targetRoomID, AppDataManager.GetLastFood(targetRoomID))) {
			return 0.0f;
		}
		
		if (pastTimestamp <= 0L) {
			return 1.0f;
		}
		
		return 1.0F - ((float)pastTimestamp / FoodData.GetDuration(targetRoomID, AppDataManager.GetLastFood(targetRoomID)));
	}

	// 食料ゲージを現時点に設定
	public void SetProgressFood()
	{
		progressFood.sliderValue = GetProgressFood(roomID);
	}
	
	// 食料ゲージをなしに設定
	public void SetProgressFoodNone()
	{
		progressFood.sliderValue = 0.0f;
	}

	// 食料ゲージを満タンに設定
	public void SetProgressFoodFull()
	{
		progressFood.sliderValue = 1.0f;
	}

	public bool SelectFood(FoodData.FoodID foodID)
	{

		// Charges the food's cost from the happy points of the current area.
		if (AppDataManager.GetArea () == AppDataManager.Area.After) {
			AppDataManager.ExpendHappyPoint2nd (FoodData.GetCost (roomID, foodID));
		} else {
			AppDataManager.ExpendHappyPoint (FoodData.GetCost (roomID, foodID));
		}

		// Feeding restarts the cycle: it sets the new food and timestamp, clears the per-food
		// counters and last spawn times, clears the open-fusuma time, and resets the ojisan
		// schedule to now plus one interval.
		AppDataManager.SetLastFood(roomID, foodID);
		AppDataManager.SetLastFoodTimestamp (roomID, TimeManager.GetTimestamp ());
		AppDataManager.ClearOjisanCountAfterFood(roomID);
		AppDataManager.ClearOjisanRareCountAfterFood(roomID);
		AppDataManager.ClearObasanCountAfterFood(roomID);	
		AppDataManager.ClearLastOjisanTimestamp(roomID);	
		AppDataManager.ClearLastObasanTimestamp(roomID);	
		ClearElapsedFusuma();
		SetNextOjisanParameter(true);
		
		// Started by name to pair with the StopCoroutine call in OjisanGenerator.
		StartCoroutine(CoroutineOjisanGenerator);
		ChangeFood(foodID, true);
		// Records an analytics page view for each free or paid can, with the room number appended;
		// other food ids are not tracked.
		switch (foodID) {
			case FoodData.FoodID.FreeS:
				GoogleAnalytics.TrackPageView("/fusuma/can_use/use_can_s_fusuma" + (int)this.roomID, false);
				break;
			case FoodData.FoodID.FreeM:
				GoogleAnalytics.TrackPageView("/fusuma/can_use/use_can_m_fusuma" + (int)this.roomID, false);
				break;
			case FoodData.FoodID.FreeL:
				GoogleAnalytics.TrackPageView("/fusuma/can_use/use_can_l_fusuma" + (int)this.roomID, false);
				break;
			case FoodData.FoodID.Pay:
				GoogleAnalytics.TrackPageView("/fusuma/can_use/use_can_p_fusuma" + (int)this.roomID, false);
				break;
		}

		return true;
	}

	public float GetTotalTimeFusumaClose () {
		// With the Awake defaults this is 0.5 + 0.2 + 1.0 + 1.0 + 0.2 = 2.9 s, covering the drop,
		// the bounce, the wait, the fusuma close and the re-enable margin.
		return timeFoodOpen + timeFoodOpenBound + WaitFusumaClose + DurationFusumaClose + WaitFoodEnable;
	}

	// ------------------------------------------------------------------------
	//! 食料ボタンが開閉状態に設定
	// ------------------------------------------------------------------------
	public IEnumerator FoodOpen()
	{
		// Animates the food clip in three timed phases. Each phase steps every waitFoodOpen and
		// takes its fraction from elapsed Time.time. First the clip falls from foodOpenMoveY (800)
		// above its rest position down to rest over timeFoodOpen (0.5 s).
		Vector3 toPosi = new Vector3(fromFoodPosi.x, fromFoodPosi.y + foodOpenMoveY, fromFoodPosi.z);

		nextEnableFoodOpen = Time.time + GetTotalTimeFusumaClose();


		float stopTime = Time.time + timeFoodOpen;
		
		while (true)
		{
			if (Time.time >= stopTime)
			{
				break;
			}

			float lerpRate = (timeFoodOpen - (stopTime - Time.time)) / timeFoodOpen;

			Vector3 movePosi = Vector3.Lerp(toPosi, fromFoodPosi, lerpRate);
			
			mcbFood.transform.localPosition = movePosi;
			
			yield return new WaitForSeconds(waitFoodOpen);
		}
		
		mcbFood.transform.localPosition = fromFoodPosi;

		// The bounce splits timeFoodOpenBound 60/40: 0.12 s rising by 25 units while tilting up to
		// 30 degrees and back, then 0.08 s falling back while tilting to -30 degrees and back.
		float timeBoundTop = timeFoodOpenBound * 0.6f;
		float timeBoundBottom = timeFoodOpenBound * 0.4f;

		toPosi = new Vector3(fromFoodPosi.x, fromFoodPosi.y + foodOpenMoveBoundY, fromFoodPosi.z);

		float boundTopAngle = foodOpenBoundMaxAngle;
		float boundBottomAngle = -foodOpenBoundMaxAngle;

		stopTime = Time.time + timeBoundTop;
		
		while (true)
		{
			if (Time.time >= stopTime)
			{
				break;
			}
			
			float lerpRate = (timeBoundTop - (stopTime - Time.time)) / timeBoundTop;
			
			Vector3 movePosi = Vector3.Lerp(fromFoodPosi, toPosi, lerpRate);
			
			mcbFood.transform.localPosition = movePosi;

			float angle = 0;
			// The tilt follows a triangle: from 0 to the peak angle in the first half and back to
			// 0 in the second. At fraction 0.75 the factor is 0.5, which gives 15 degrees.
			if (lerpRate < 0.5f)
			{
				lerpRate *= 2;
			}
			else
			{
				lerpRate = 1.0f - ( (lerpRate - 0.5f) * 2);
			}
			
			angle = boundTopAngle * lerpRate;
			CSTransform.SetLocalRotationZ(mcbFood.transform, angle);

			yield return new WaitForSeconds(waitFoodOpen);
		}
		
		mcbFood.transform.localPosition = toPosi;

		stopTime = Time.time + timeBoundBottom;
		
		while (true)
		{
			if (Time.time >= stopTime)
			{
				break;
			}	

			float lerpRate = (timeBoundBottom - (stopTime - Time.time)) / timeBoundBottom;
			
			Vector3 movePosi = Vector3.Lerp(toPosi, fromFoodPosi, lerpRate);
			
			mcbFood.transform.localPosition = movePosi;

			float angle = 0;
			if (lerpRate < 0.5f)
			{
				lerpRate *= 2;
			}
			else
			{
				lerpRate = 1.0f - ( (lerpRate - 0.5f) * 2);
			}
			
			angle = boundBottomAngle * lerpRate;
			CSTransform.SetLocalRotationZ(mcbFood.transform, angle);
			
			yield return new WaitForSeconds(waitFoodOpen);
		}
		
		// The exact rest position and rotation are restored before the clip plays.
		mcbFood.transform.localPosition = fromFoodPosi;
		mcbFood.transform.localRotation = fromFoodRotation;
		
		mcbFood.movieClip.gotoAndPlay(0);
		mcbFood.loop = false;
		AudioManager.PlaySe(AudioManager.SE.FoodOpen);
		// After WaitFusumaClose (1 s) the fusuma slide fully closed, and the clip is left at its
		// full-open label.
		yield return new WaitForSeconds(WaitFusumaClose);
		
		AudioManager.PlaySe(AudioManager.SE.FusumaOpen);
		
		CloseFusumaOnMove(100);
		
		mcbFood.movieClip.gotoAndStop(MovieLabelFoodFullOpen);
		mcbFood.gotoAndStopLabel = MovieLabelFoodFullOpen;
		mcbFood.loop = false;
		mcbFood.Awake();

		yield return null;
	}
	
	// ------------------------------------------------------------------------
	//! 食料ボタンが開閉状態に設定
	// ------------------------------------------------------------------------
	public void ChangeFood(FoodData.FoodID foodID, bool isStartAnimation = true)
	{
		if(foodID == FoodData.FoodID.None)
		{

			MovieClipBehaviourUtil.ChangeActive(ref mcbFood, false);
			return;
		}
		MovieClipBehaviourUtil.ChangeActive(ref mcbFood, true);

		mcbFood.symbolName = MovieClipBehaviourUtil.GetSymbolNameFood(foodID);
		// 開始状態を全開状態必ずにすると遷移の時にズレるので、一度OpenAnimationさせる場合は閉じる状態にしておく
		mcbFood.gotoAndStopLabel = MovieLabelFoodClose;
		mcbFood.loop = false;
		mcbFood.Awake();

		// Any drop still running is stopped before a new one starts. With isStartAnimation false,
		// the clip jumps straight to full open, as when saved food is restored.
		StopCoroutine(CoroutineFoodOpen);
		if (isStartAnimation) {
			StartCoroutine(CoroutineFoodOpen);
		} else {
			mcbFood.gotoAndStopLabel = MovieLabelFoodFullOpen;
			mcbFood.loop = false;
			mcbFood.Awake();
		}
	}

	//! おじさんの撃退数
	public int GetRoomOjisanCatchCount(RoomData.RoomID roomID)
	{
		// Sums the catch counts of every ojisan id in the given room; the parameter hides the
		// roomID field.
		int count = 0;
		
		List<int> ojisanIDs = OjisanData.GetOjisanByRoomID(roomID);
		
		foreach (var ojisanID in ojisanIDs) {
			count += AppDataManager.GetOjisanCount(ojisanID);
		}
		
		return count;
	}
	
	//! おじさんを抽選
	public int LotOjisanNow(RoomData.RoomID roomID, bool isOnlyRare = false) 
	{	
		// Expired food is drawn as None. The odds also depend on whether the fusuma are fully
		// closed, the time-of-day type and the room's total catches.
		FoodData.FoodID food = AppDataManager.GetLastFood(roomID);
		if (!IsEffectiveFood()) {
			food = FoodData.FoodID.None;
		}
		return LotOjisan(roomID, IsFusumaFullyClose(), OjisanData.GetNowTimeType(), food, GetRoomOjisanCatchCount(roomID), isOnlyRare);
	}
	
	//! おじさんを抽選
	public int LotOjisan(RoomData.RoomID roomID, bool isClose, OjisanData.TimeType timeType, FoodData.FoodID foodID, int roomOjisanCatchCount, bool isOnlyRare = false) 
	{	
		// Weighted draw over cumulative shares. Without isOnlyRare, a no-food draw uses the list
		// limited by the area's catch points, and other foods use the room's full list. Each id
		// adds odds / totalOdds, and the first running total that reaches lotValue wins. With odds
		// 10, 30, 60 and lotValue 0.35, it passes 0.1 and stops at 0.4, picking the second id. The
		// last id is returned without a test. Non-positive total odds or an empty list return 0
		// with a warning.
		float lotValue = UnityEngine.Random.Range(0.0f, 1.0f);
		float lotRange = 0;
		
		int count = 0;
		
		List<int> ojisanIDs;
		//! おじさんの総和
		int totalOdds;
		
		// タイプによって出現するおじさんの抽選ロジックとたくさんのおじさんの抽選の処理を変更
		if (!isOnlyRare)
		{
			int catchPoint =  AppDataManager.GetCatchPoint();
			if (AppDataManager.GetArea() == AppDataManager.Area.After) {
				catchPoint = AppDataManager.GetCatchPoint2nd ();
			}

			if (FoodData.GetType (roomID, foodID) == FoodData.FoodType.None) {
				ojisanIDs = OjisanData.GetOjisanByRoomIDNonCap (roomID, catchPoint);
			} else {
				ojisanIDs = OjisanData.GetOjisanByRoomID (roomID);
			}
			
			totalOdds = OjisanData.GetOjisanTotalOddsByRoomID(roomID, isClose, timeType, foodID, roomOjisanCatchCount, catchPoint);
		}
		else
		{
			ojisanIDs = OjisanData.GetOjisanByRoomIDOnlyRare(roomID);
			totalOdds = OjisanData.GetOjisanTotalOddsByRoomIDOnlyRare(roomID, isClose, timeType, foodID, roomOjisanCatchCount);
		}
		
		var ojisanIDCount = ojisanIDs.Count;
		if (totalOdds <= 0) {
			Debug.LogWarning("おじさんの情報が未設定です");
			return 0;
		}
		
		float odds = 0;
		foreach (var ojisanID in ojisanIDs)
		{	
			++count;
			
			if (count >= ojisanIDCount)
			{
				return ojisanID;
			}
			
			if (!isOnlyRare)
			{
				odds = OjisanData.GetOjisanOdds(ojisanID, isClose, timeType, roomID, foodID, roomOjisanCatchCount, false);
			}
			else
			{
				odds = OjisanData.GetOjisanOdds(ojisanID, isClose, timeType, roomID, foodID, roomOjisanCatchCount, true);
			}
			
			lotRange += (odds / totalOdds);
			if (lotValue <= lotRange) 
			{
				return ojisanID;
			}
		}
		
		Debug.LogWarning("おじさんの生成に失敗しました");
		
		return 0;
	}

	public void DeleteRoomOjisan(int roomOjisanID)
	{
		// Acts only when the saved record exists. It removes the ojisan from saved data and the
		// dictionary, removes any saved obasan for the same id, and hides and forgets an obasan
		// that is present.
		if (AppDataManager.IsExistsRoomOjisan (roomID, roomOjisanID) == false) {
			return;
		}

		AppDataManager.DeleteRoomOjisan (roomID, roomOjisanID);
		ojisanDatas.Remove (roomOjisanID);
		
		AppDataManager.DeleteRoomObasan (roomID, roomOjisanID);
		
		if (obasanDatas.ContainsKey (roomOjisanID)) {
			DisableObasan (roomOjisanID);
			obasanDatas.Remove (roomOjisanID);
		}
	}

	//! おばさんを削除
	public void DeleteRoomObasan(int roomOjisanID) 
	{	
		// The saved and dictionary entries go immediately; the ojisan's OffObasan runs after
		// WaitOffObasan (0.3 s).
		AppDataManager.DeleteRoomObasan (roomID, roomOjisanID);
		obasanDatas.Remove (roomOjisanID);
		
		if (ojisanDatas.ContainsKey (roomOjisanID)) {
			StartCoroutine (LoopUtil.DelayLoop (WaitOffObasan, () => {
				// Dropping the rival from its character is delayed by WaitOffObasan; the character
				// may have been caught or deleted meanwhile.
				if (ojisanDatas.ContainsKey (roomOjisanID)) {
					ojisanDatas [roomOjisanID].OffObasan ();
				}
			}));
		}
	}
	
	//! おばさんを非表示に
	public void DisableObasan(int roomOjisanID)
	{
		// Deactivates the obasan rather than destroying it; a missing entry only logs a warning.
		if (!obasanDatas.ContainsKey(roomOjisanID) || obasanDatas[roomOjisanID] == null)
		{
			Debug.LogWarning("対象のおばさんが存在しません");
			return;
		}
		
		obasanDatas[roomOjisanID].gameObject.SetActiveRecursively(false);
	}

	public void ChangeFusumaEnabled(bool fusumaEnabled) 
	{
		// Null grids are ignored. IsFusumaFullyClose, IsFusumaClose and IsFusumaOpen all read the
		// active state of these grids first.
		if (gridFusumaLeft == null || gridFusumaRight == null) {
			return;
		}
		gridFusumaLeft.gameObject.SetActiveRecursively(fusumaEnabled);
		gridFusumaRight.gameObject.SetActiveRecursively(fusumaEnabled);
	}

	public void OpenFusumaOnMove(float targetPercentage = 100.0f)
	{
		OpenOrCloseFusuma(true, targetPercentage);
	}

	public void CloseFusumaOnMove(float targetPercentage = 100.0f)
	{
		OpenOrCloseFusuma(false, targetPercentage);
	}

	public void OpenOrCloseFusuma(bool isOpen = true, float targetPercentage = 100.0f) 
	{
		// Closing reactivates the grids first so they are shown while sliding.
		if (!isOpen)
		{
			ChangeFusumaEnabled(true);
		}

		// Targets are mirrored. Opening by p percent moves left to -p% and right to +p% of
		// fusumaWidth. Closing by p percent leaves them (100 - p)% out, so 100 ends at 0.
		float open = fusumaWidth * (targetPercentage / 100.0f);
		float toLeft = isOpen ? -open : -(fusumaWidth - open);
		float toRight = isOpen ? open : fusumaWidth - open;

		float speed = 1.0f;

		// Duration scales with how far the right fusuma has to travel relative to the width: half
		// the width takes 0.5 s, and zero travel keeps 1 s.
		float distance = Mathf.Abs(Mathf.Abs(toRight) - Mathf.Abs(fusumaRight.localPosition.x));
		if (distance != 0) {
			speed *= distance / fusumaWidth;
		}

		twPosiL = TweenPosition.Begin(fusumaLeft.gameObject, speed, new Vector3(toLeft, fusumaLeft.localPosition.y, fusumaLeft.localPosition.z));
		twPosiL.eventReceiver = null;
		twPosiL.callWhenFinished = string.Empty;
		twPosiR = TweenPosition.Begin(fusumaRight.gameObject, speed, new Vector3(toRight, fusumaRight.localPosition.y, fusumaRight.localPosition.z));
		// Only the right tween reports completion, so one callback, named for the direction,
		// resets both clip ranges.
		twPosiR.eventReceiver = this.gameObject;
		twPosiR.callWhenFinished = isOpen ? "OnFinishedOpenTween" : "OnFinishedCloseTween";
	}

	// ------------------------------------------------------------------------
	//! 開くTweenの終了コールバック
	// ------------------------------------------------------------------------
	public void OnFinishedOpenTween()
	{
		// After opening, the grids are deactivated, which makes IsFusumaOpen true and
		// IsFusumaFullyClose false.
		ResettingFusumaLeftClipRange();
		ResettingFusumaRightClipRange();
		
		ChangeFusumaEnabled(false);
	}
	
	// ------------------------------------------------------------------------
	//! 閉じるTweenの終了コールバック
	// ------------------------------------------------------------------------
	public void OnFinishedCloseTween()
	{
		ResettingFusumaLeftClipRange();
		ResettingFusumaRightClipRange();
		
		ChangeFusumaEnabled(true);
	}
	
	public void ResettingFusumaLeftClipRange()
	{
		// Clip x = -fusumaWidth minus the panel's local x; a width of 5 with x at -2 gives -3, and
		// x at 0 gives the closed value from CloseFusuma.
		panelFusumaLeft.clipRange = new Vector4(-fusumaWidth - fusumaLeft.localPosition.x, panelFusumaLeft.clipRange.y, panelFusumaLeft.clipRange.z, panelFusumaLeft.clipRange.w);
	}
	
	public void ResettingFusumaRightClipRange()
	{
		// Clip x = fusumaWidth minus the panel's local x; a width of 5 with x at 2 gives 3.
		panelFusumaRight.clipRange = new Vector4(fusumaWidth - fusumaRight.localPosition.x, panelFusumaRight.clipRange.y, panelFusumaRight.clipRange.z, panelFusumaRight.clipRange.w);
	}

	public void CloseFusuma() 
	{

		// Snaps both fusuma to world x 0 without a tween, and sets the clip ranges to their closed
		// values.
		fusumaLeft.position = new Vector3(0, fusumaLeft.position.y, fusumaLeft.position.z);
		panelFusumaLeft.clipRange = new Vector4(-fusumaWidth, panelFusumaLeft.clipRange.y, panelFusumaLeft.clipRange.z, panelFusumaLeft.clipRange.w);
		
		fusumaRight.position = new Vector3(0, fusumaRight.position.y, fusumaRight.position.z);
		panelFusumaRight.clipRange = new Vector4(fusumaWidth, panelFusumaRight.clipRange.y, panelFusumaRight.clipRange.z, panelFusumaRight.clipRange.w);
		
		ChangeFusumaEnabled(true);
	}

	public bool IsFusumaFullyClose()
	{		
		// Inactive grids mean the fusuma are not closed. Otherwise both must be within
		// fusumaCheckFullyCloseX (0.1) of the center: left not below -0.1 and right not above 0.1.
		if (gridFusumaLeft.gameObject.active == false || gridFusumaRight.gameObject.active == false) {
			return false;
		}

		if (fusumaLeft.localPosition.x < -fusumaCheckFullyCloseX) {
			return false;
		}
		if (fusumaRight.localPosition.x > fusumaCheckFullyCloseX) {
			return false;
		}
		
		return true;
	}

	public bool IsFusumaClose()
	{
		// A looser test using fusumaCheckOpenX, half the width: the fusuma count as closed until
		// either one passes the halfway point.
		if (gridFusumaLeft.gameObject.active == false || gridFusumaRight.gameObject.active == false) {
			return false;
		}
		
		if (fusumaLeft.localPosition.x < -fusumaCheckOpenX) {
			return false;
		}
		if (fusumaRight.localPosition.x > fusumaCheckOpenX) {
			return false;
		}
		
		return true;
	}

	public bool IsFusumaOpen()
	{
		// True only when both grids are inactive, as after OnFinishedOpenTween; partly slid fusuma
		// count as not open.
		if (gridFusumaLeft.gameObject.active == false && gridFusumaRight.gameObject.active == false) {
			return true;
		}
		
		return false;
	}
	
	public bool ReCloseFusuma() {
		// Slides the fusuma partly shut only when no ojisan is present and the grids are not both
		// active, and returns whether it did so.
		if (ojisans.GetChildCount () > 0) {
			return false;
		}
		if (gridFusumaLeft.gameObject.active && gridFusumaRight.gameObject.active) {
			return false;
		}

		CloseFusumaOnMove (fusumaReClosePercentage);
		return true;
	}

	public void ClearOjisans()
	{
		// すでに削除されているはずだが・・・
		Transform children = ojisans.GetComponentInChildren<Transform>();
		// GetComponentInChildren<Transform> returns the ojisans root's own Transform, and
		// enumerating a Transform yields its direct children, so each spawned character object is
		// destroyed at the end of the frame. Saved ojisans and obasans and both dictionaries are
		// cleared too.
		foreach (Transform child in children) {
			Destroy(child.gameObject);
		}

		AppDataManager.ClearRoomOjisan (roomID);
		AppDataManager.ClearRoomObasan (roomID);
		ojisanDatas.Clear ();
		obasanDatas.Clear ();
	}

	public static void EmptyFood(RoomData.RoomID targetRoomID, int addTime = 0)
	{
		// Moves the food timestamp back so the gauge ends now, or addTime seconds from now. With
		// now 10000, duration 3600 and addTime 0, the timestamp becomes 6400, and 6400 + 3600 =
		// 10000 makes IsEffectiveFood false. Food that has already expired is left unchanged.
		var nowTimestamp = TimeManager.GetTimestamp ();
		
		var nowFoodTimestamp = AppDataManager.GetLastFoodTimestamp (targetRoomID);
		var duration = FoodData.GetDuration (targetRoomID, AppDataManager.GetLastFood(targetRoomID));
		var boundTimestamp = nowFoodTimestamp + duration;
		var nextTimestamp = nowTimestamp - duration + addTime;
		
		// まだ食料ゲージが残っていたらタイムスタンプを進めて空にする
		if (nowTimestamp < boundTimestamp) {
			AppDataManager.SetLastFoodTimestamp (targetRoomID, nextTimestamp);
		}
	}
}
