/*
 * Runs a paged, horizontally scrolling list of room panels. Start caches scene objects, adds a
 * lock movie or a progress bar to each panel, restores the saved page and starts a coroutine that
 * refreshes page state whenever the scroll position has moved. The current page is derived from
 * the scroll x, the starting x and the grid cell width, and TurnPage springs the panel to a page
 * and calls RedisplayPageInfo when it finishes. Clicking an unlocked panel zooms it and changes to
 * the room scene, and clicking a locked one opens a dialog whose Yes button spends points and
 * unlocks the room.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class FusumaListSceneGUI : MonoBehaviour
{
	//const
	public const string			MovieLabelUnlockLock			= "lock";
	/// <summary>
	/// Label played when a room is unlocked; a locked panel's clone is instead stopped on
	/// MovieLabelUnlockLock.
	/// </summary>
	public const string			MovieLabelUnlockUnLock			= "unlock";
	public const string			MovieLabelUnlockEnd				= "end";
	/// <summary>
	/// Local x offset given to the left and right background halves of an opened panel; it also
	/// sets their fill, e.g. an outer width of 150 gives 1 - 15/150 = 0.9.
	/// </summary>
	public const float			OpenFusumaX						= 15.0f;
	/// <summary>
	/// Size in local units that the zoomed button should cover; ZoomFusuma divides these by the
	/// button's collider size to get scale factors.
	/// </summary>
	public const float			ZoomFusumaScaleX				= 1013.0f;
	public const float			ZoomFusumaScaleY				= 1136.0f;
	public const float			ZoomFusumaPosiX					= 0.0f;
	public const float			ZoomFusumaPosiY					= 0.0f;
	/// <summary>
	/// A z of -3000 moves the zoomed button in front of the other panels, and depth 200 raises its
	/// sprites' draw order, with BGOjisan one below the rest.
	/// </summary>
	public const float			ZoomFusumaPosiZ					= -3000.0f;
	public const int			ZoomFusumaDepth					= 200;


	
	//Transform
	public Transform			scroll;
	public Transform			scrollPage;
	public Transform			grid;
	/// <summary>
	/// Holds page2 while the premium page is disabled, so the real grid does not lay it out or
	/// scroll to it.
	/// </summary>
	public Transform			gridDummy;
	public Transform			page0;
	public Transform			page1;
	public Transform			page2;
	public Transform			imgArea2nd;
	//var
	public UIDraggablePanel		draggablePanel;
	/// <summary>
	/// Scroll x at which page 1 is shown; page n sits at scrollPageDefaultX - (n-1) *
	/// gridCellWidth.
	/// </summary>
	public float				scrollPageDefaultX;
	public UIGrid				uiGrid;
	public float				gridCellWidth;
	public float				scrollSpringStrength;
	public float				scrollSpringNonAnimation;
	public UICenterOnChild		centerOnChild;
	public SpringPanel.OnFinished	onFinished;
	/// <summary>
	/// Polling interval in seconds, the x at the last refresh and the distance the scroll must move
	/// before CheckLoopScrollPage refreshes again.
	/// </summary>
	public float				waitCheckXScrollPage;
	public float				lastCheckXScrollPage;
	public float				magnitudeCheckXScrollPage;
	/// <summary>
	/// Page last announced; RedisplayPageInfo compares against it so the sound and the save happen
	/// once per page change.
	/// </summary>
	public int					displayPageNum;
	/// <summary>
	/// When set, the next Update clears it and re-lays out the grid once.
	/// </summary>
	public bool					isRepositionNow;
	/// <summary>
	/// How far, in local x units, the scroll may sit from a page's exact position and still count
	/// as centred for clicks.
	/// </summary>
	public float				allowedCenterPageX;
	//scroll-Middle
	public Transform			btnPreviousPage;
	public Transform			btnNextPage;

    //個別プロパティ
	public int fusumaListPageNum;

	//各ふすまの進捗
	private Dictionary<RoomData.RoomID,Transform>	dictRoomFusuma;
	/// <summary>
	/// Template cloned onto every unlocked panel and destroyed at the end of
	/// InitializeRoomProgress; the position fields set where each clone goes.
	/// </summary>
	public Transform			progressFood;
	public float				progressFoodPosiX;
	public float				progressFoodPosiY;
	/// <summary>
	/// Template for the lock movie cloned onto every locked panel; it is also destroyed after the
	/// clones are made.
	/// </summary>
	public Transform			tMcbUnlock;
	public float				mcbUnlockPosiX;
	public float				mcbUnlockPosiY;

	//解禁ダイアログ
	public enum DialogType{
		/// <summary>
		/// Confirm is used when the player has enough points to unlock, Condition when they only
		/// need to be told the requirement.
		/// </summary>
		None,
		ConditionUnlockFusuma,
		ConfirmUnlockFusuma
	}
	/// <summary>
	/// Room and dialog type of the open dialog, read later by OnClickBtnDialogYes.
	/// </summary>
	public DialogType			nowDialogType;
	public RoomData.RoomID		nowDialogRoomID;
	//レア度ダイアログの情報
	private Transform			dialog;
	private Transform			dialogWindow;
	private Transform			btnDialogOK;
	private Transform			btnDialogYes;
	private Transform			btnDialogNo;
	//レア度の情報
	private Transform			infoUnlock;
	private UILabel				labelUnlock1;
	private UILabel				labelUnlock2;
	private UILabel				labelUnlockHappyPoint;
	private UILabel				labelUnlockCatchPoint;
	private UILabel				labelTutorial1;
	private UILabel				labelTutorial2;
	private UILabel				labelTutorial3;

	//ズームの状態
	public bool					isZoomFusuma;
	/// <summary>
	/// Not referenced anywhere in the code shown here.
	/// </summary>
	private TweenScale			_twScaleFusuma;
	private TweenPosition		_twPosiFusuma;




	//Initialiieze
	void Awake()
	{
		// Awake runs after serialized values are loaded, so these assignments replace any
		// inspector values for the public fields.
		scrollSpringStrength = 8.0f;
		scrollSpringNonAnimation = 1000.0f;
		waitCheckXScrollPage = 0.1f;
		magnitudeCheckXScrollPage = 50.0f;
		displayPageNum = 1;

		// Starts at the maximum; Start lowers it to 2 through SetPremiumPageEnabled when the next
		// page is still locked.
		fusumaListPageNum = AppConst.MaxFusumaListPageNum;

		progressFoodPosiX = -50.0f;
		progressFoodPosiY = -124.0f;
		mcbUnlockPosiX = -4.0f;
		mcbUnlockPosiY = 9.0f;

		isZoomFusuma = false;
		allowedCenterPageX = 10.0f;
	}

	void Start()
	{
		//オブジェクトのキャッシュを取得
		scroll = GameObject.Find("Scroll").transform;
		scrollPage = scroll.Find("ScrollPage").transform;
		grid = scrollPage.Find("Grid").transform;//すべて
		gridDummy = scrollPage.Find("GridDummy").transform;//ダミー
		page0 = grid.Find("Page0").transform;
		page1 = grid.Find("Page1").transform;
		page2 = grid.Find("Page2").transform;
		imgArea2nd = GameObject.Find("area2nd/Background").transform;
		GameObject imgArea2ndRoot = GameObject.Find("area2nd");

		//2周目以前のデータなら出さない
		if(!AppDataManager.IsFinishedEnding()){
			// Before the ending is finished, the second-area background is deactivated, its root
			// is shifted by 1 on y and its button message is turned off.
			imgArea2nd.gameObject.SetActiveRecursively(false);
			imgArea2ndRoot.transform.Translate(0,1,0);
			imgArea2ndRoot.GetComponent<UIButtonMessage>().active = false;
		}

		// Seeding the last checked x with the current x stops the polling coroutine from
		// refreshing on its first tick.
		lastCheckXScrollPage = scrollPage.localPosition.x;
		draggablePanel = scrollPage.gameObject.GetComponent<UIDraggablePanel>();
		scrollPageDefaultX = scrollPage.localPosition.x;
		uiGrid = scrollPage.Find("Grid").GetComponent<UIGrid>();
		gridCellWidth = uiGrid.cellWidth;
		// The same delegate is used by UICenterOnChild and by every SpringPanel started in
		// TurnPage, so any finished scroll refreshes the page info.
		onFinished = RedisplayPageInfo;//終了時はRedisplayPageInfoで前面を再表示
		centerOnChild = scrollPage.Find("Grid").GetComponent<UICenterOnChild>();
		centerOnChild.onFinished = onFinished;
		btnPreviousPage = scroll.Find("BtnPreviousPage").transform;
		btnNextPage = scroll.Find("BtnNextPage").transform;

		progressFood = scrollPage.Find("ProgressFood").transform;
		tMcbUnlock = scrollPage.Find("MCBUnlock").transform;
		//ふすま側ボタンの初期化
		SetPremiumPageEnabled(true);
		// page2 was activated on the line above first because GameObject.Find only returns active
		// objects, so its panels are found here before the page is hidden again.
		InitializeRoomProgress();
		//収集率を満たしていないならPremium側を隠す
		if(!RoomData.IsUnlockNextPageFusumaList()){
			SetPremiumPageEnabled(false);
		}
		//前面の情報を更新
		RedisplayPageInfo();
		// GameObject.Find only returns active objects, so the dialog must be active in the scene
		// at this point; InitializeDialog then shrinks and hides it.
		dialog = GameObject.Find("FusumaOpenDialog").transform;
		dialogWindow = dialog.Find("DialogWindow").transform;
		btnDialogOK = dialogWindow.Find("BtnDialogOK").transform;
		btnDialogYes = dialogWindow.Find("BtnDialogYes").transform;
		btnDialogNo = dialogWindow.Find("BtnDialogNo").transform;
		infoUnlock = dialogWindow.Find("InfoUnlock").transform;
		labelUnlock1 = infoUnlock.Find("LabelUnlock1").GetComponent<UILabel>();
		labelUnlock2 = infoUnlock.Find("LabelUnlock2").GetComponent<UILabel>();
		labelUnlockHappyPoint = infoUnlock.Find("UnlockHappyPoint/LabelUnlockHappyPoint").GetComponent<UILabel>();
		labelUnlockCatchPoint = infoUnlock.Find("UnlockCatchPoint/LabelUnlockCatchPoint").GetComponent<UILabel>();
		InitializeDialog();
		//最後に見ていた部屋を再表示
		int lastPageFusumaList = AppDataManager.GetLastPageFusumaList();
		displayPageNum = lastPageFusumaList;
		TurnPage(lastPageFusumaList,false);
		//ページの再表示をループでチェック
		StartCoroutine(CheckLoopScrollPage());
		// Only after the ending is finished while the second tutorial is still incomplete is the
		// tutorial message turned off.
		if(AppDataManager.IsFinishedEnding()
			&& !AppDataManager.IsCompleteTutorial2nd()){
			//1周目のエンディングのチュートリアルを見終わっているが
			//2周目のチュートリアルは見ていないならメッセージを閉じる
			TutorialManager.SetDisableMessage();
		}
	}
	
	/// <summary>
	/// Applies a pending reposition request on the next frame and clears the flag so it runs once.
	/// </summary>
	void Update()
	{
		if(isRepositionNow){
			isRepositionNow = false;
			uiGrid.repositionNow = true;
			uiGrid.Reposition();
		}
	}

	//ダイアログの初期化
	public void InitializeDialog ()
	{
		// Closing here runs the shrink animation, and the dialog is deactivated only when that
		// animation finishes.
		CloseDialog();
	}

    //モード解禁のダイアログ
	public void CloseDialog()
	{
		// The dialog is deactivated in the callback so that it stays visible while it shrinks.
		CloseScaleWindow(()=>{
			dialog.gameObject.SetActiveRecursively(false);
		});
	}

	public void OpenDialog()
	{
		// The dialog is activated before the grow animation so the window can be seen while it
		// scales up.
		dialog.gameObject.SetActiveRecursively(true);
		OpenScaleWindow();
	}

	/// <summary>
	/// The three methods below each set which dialog buttons are active: none, OK only, or Yes and
	/// No.
	/// </summary>
	public void DisableBtnDialog()
	{
		btnDialogOK.gameObject.SetActiveRecursively(false);
		btnDialogYes.gameObject.SetActiveRecursively(false);
		btnDialogNo.gameObject.SetActiveRecursively(false);
	}
	public void EnableBtnDialogOK()
	{
		btnDialogOK.gameObject.SetActiveRecursively(true);
		btnDialogYes.gameObject.SetActiveRecursively(false);
		btnDialogNo.gameObject.SetActiveRecursively(false);
	}
	public void EnableBtnDialogYesNo()
	{
		btnDialogOK.gameObject.SetActiveRecursively(false);
		btnDialogYes.gameObject.SetActiveRecursively(true);
		btnDialogNo.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Every waitCheckXScrollPage seconds, refreshes the page info once the scroll has moved more
	/// than the threshold since the last refresh, e.g. last x 0 and current x -60 refreshes and
	/// stores -60.
	/// </summary>
	public IEnumerator CheckLoopScrollPage ()
	{
		while(true){
			yield return new WaitForSeconds(waitCheckXScrollPage);
			if(Mathf.Abs(lastCheckXScrollPage - scrollPage.localPosition.x) > magnitudeCheckXScrollPage){
				lastCheckXScrollPage = scrollPage.localPosition.x;
				RedisplayPageInfo();
			}
		}
	}

	//進捗の初期化
	public void InitializeRoomProgress ()
	{
		// Every RoomID except None is looked up as Fusuma plus its integer value, e.g. a value of
		// 3 finds Fusuma3; rooms without such an object are left out of the dictionary.
		dictRoomFusuma = new Dictionary<RoomData.RoomID, Transform>();
		foreach(RoomData.RoomID rID in Enum.GetValues(typeof(RoomData.RoomID))){
			if(rID == RoomData.RoomID.None){
				continue;
			}
			string fusumaNum = ((int)rID).ToString();
			GameObject fusuma = GameObject.Find("Fusuma" + fusumaNum);
			if(fusuma == null){
				continue;
			}
			dictRoomFusuma[rID] = fusuma.transform;

			//ロック状態の処理
			if(!AppDataManager.IsUnlock(rID)){
				//Instantiate解禁ムービー
				Transform cloneTMCBUnlock = Instantiate(tMcbUnlock) as Transform;
				CSTransform.SetParentStay(cloneTMCBUnlock,dictRoomFusuma[rID]);
				CSTransform.SetLocalX(cloneTMCBUnlock,mcbUnlockPosiX);
				CSTransform.SetLocalY(cloneTMCBUnlock,mcbUnlockPosiY);
				cloneTMCBUnlock.name = "MCBUnlock" + fusumaNum;
				MovieClipBehaviour mcbUnlock = cloneTMCBUnlock.gameObject.GetComponent<MovieClipBehaviour>();
				mcbUnlock.loop = false;
				mcbUnlock.gotoAndStopLabel = MovieLabelUnlockLock;
				mcbUnlock.Awake();//自動呼び出しされないのでここで呼び出す
				continue;
			}
			//アンロックされている場合
			//収集率の取得
			float foodRate = RoomScene.GetProgressFood(rID);//0〜1.0
			//プログレスの表示
			Transform cloneTProgressFood = Instantiate(progressFood) as Transform;
			CSTransform.SetParentStay(cloneTProgressFood,dictRoomFusuma[rID]);
			CSTransform.SetLocalX(cloneTProgressFood,progressFoodPosiX);
			CSTransform.SetLocalY(cloneTProgressFood,progressFoodPosiY);
			cloneTProgressFood.name = "ProgressFood" + fusumaNum;
			cloneTProgressFood.GetComponent<UISlider>().sliderValue = foodRate;
			//EmptySpriteの取得
			UISprite imageEmpty = cloneTProgressFood.Find("ImageEmpty").GetComponent<UISprite>();
			if(foodRate <= 0){
				imageEmpty.enabled = true;
			}else{
				imageEmpty.enabled = false;
			}
			//収集率ごとのレア度表示
			int ojisanCount = RoomScene.GetTotalRoomOjisan(rID);
			UISprite bgOjisan = dictRoomFusuma[rID].Find("Button/BGOjisan").GetComponent<UISprite>();
			UIFilledSprite bgLeft = dictRoomFusuma[rID].Find("Button/BGLeft").GetComponent<UIFilledSprite>();
			UIFilledSprite bgRight = dictRoomFusuma[rID].Find("Button/BGRight").GetComponent<UIFilledSprite>();

			//おじさんが4人未満なら開く前の状態
			if(ojisanCount < AppConst.StatusRoomOjisanCountLevel1){
				CSTransform.SetLocalX(bgLeft.transform,0f);
				CSTransform.SetLocalX(bgRight.transform,0f);
				bgLeft.fillAmount = 1f;
				bgRight.fillAmount = 1f;
			}else{
				//開いた状態
				CSTransform.SetLocalX(bgLeft.transform,-OpenFusumaX);
				CSTransform.SetLocalX(bgRight.transform,OpenFusumaX);
				// Each half moves out by OpenFusumaX, so its fill is reduced by the same share of
				// its width to keep the halves inside the panel.
				float bgOpenFillAmount = 1.0f - OpenFusumaX / CSUISprite.GetOuterWidth(bgLeft);
				bgLeft.fillAmount = bgOpenFillAmount;
				bgRight.fillAmount = bgOpenFillAmount;
			}

			//おじさんの人数毎にレアリティ変更
			if(ojisanCount < AppConst.StatusRoomOjisanCountLevel1){
				bgOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv1;
				bgOjisan.color = Color.black;
			}else if(ojisanCount < AppConst.StatusRoomOjisanCountLevel2){
				bgOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv1;
			}else if(ojisanCount < AppConst.StatusRoomOjisanCountLevel3){
				bgOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv2;
			}else{
				bgOjisan.spriteName = ResourcesConst.SpriteFusumaListOjisanLv3;
			}
		}
		// The templates are destroyed only after every room has been cloned, because each clone is
		// made from them.
		Destroy(progressFood.gameObject);
		Destroy(tMcbUnlock.gameObject);
	}

	/// <summary>
	/// Animates the clicked panel's button toward a centred, enlarged rectangle over 0.4 seconds;
	/// the flag is set before anything else so that a second click or page turn is ignored.
	/// </summary>
	public IEnumerator ZoomFusuma (RoomData.RoomID targetRoomID)
	{
		if(isZoomFusuma){
			yield break;
		}
		isZoomFusuma = true;
		//ターゲットのトランスフォーム
		if(dictRoomFusuma[targetRoomID] == null){
			yield break;
		}
		Transform fusumaButton = dictRoomFusuma[targetRoomID].Find("Button");
		//次ページにあわせて座標を復帰
		float posiX = ZoomFusumaPosiX - dictRoomFusuma[targetRoomID].localPosition.x;
		float posiY = ZoomFusumaPosiY - dictRoomFusuma[targetRoomID].localPosition.y;
		//現在の端末でのふすまのサイズ
		BoxCollider box = fusumaButton.GetComponent<BoxCollider>();
		float buttonWidth = box.size.x;
		float buttonHeight = box.size.y;
		//ふすまの最終サイズ
		float scaleWidth = fusumaButton.localScale.x * (ZoomFusumaScaleX / buttonWidth);
		float scaleHeight = fusumaButton.localScale.y * (ZoomFusumaScaleY / buttonHeight);
		// The button offset and panel dragging are turned off so they cannot move the button or
		// the list while it is zoomed.
		fusumaButton.GetComponent<UIButtonOffset>().enabled = false;
		draggablePanel.enabled = false;
		//トランスフォームの座標をふすまのデプスにあわせる
		CSTransform.SetLocalZ(fusumaButton,ZoomFusumaPosiZ);
		// BGOjisan is placed one depth below the other sprites so that it still draws behind them
		// after the raise.
		UISprite[] images = fusumaButton.GetComponentsInChildren<UISprite>();
		foreach(UISprite image in images){
			if(image.gameObject.name == "BGOjisan"){
				image.depth = ZoomFusumaDepth - 1;
			}else{
				image.depth = ZoomFusumaDepth;
			}
		}
		float waitOpen = 0.01f;
		float duration = 0.4f;
		//変化前のパラメーターの取得
		Vector3 fromPosi = fusumaButton.localPosition;
		Vector3 fromScale = fusumaButton.localScale;
		Vector3 zoomPosi = new Vector3(posiX,posiY,fusumaButton.localPosition.z);
		Vector3 zoomScale = new Vector3(scaleWidth,scaleHeight,fusumaButton.localScale.y);
		// The rate is elapsed time over duration, e.g. 0.2 s in gives 0.5, and the loop ends at
		// stopTime, so the last applied rate is the one from the final tick before it.
		float stopTime = Time.time + duration;
		while(true){
			if(Time.time >= stopTime){
				break;
			}
			// A destroyed Unity object compares equal to null, so this ends the loop when the
			// scene unloads during the zoom.
			if(fusumaButton == null){
				//シーン遷移で終了する可能性がある
				break;
			}
			//ふすまのトランスフォームをLerpで徐々に移動
			float lerpRate = (duration - (stopTime-Time.time)) / duration;
			Vector3 posi = Vector3.Lerp(fromPosi,zoomPosi,lerpRate);
			fusumaButton.localPosition = posi;
			Vector3 scale = Vector3.Lerp(fromScale,zoomScale,lerpRate);
			fusumaButton.localScale = scale;
			yield return new WaitForSeconds(waitOpen);
		}
		yield return null;
	}

	//Room移行用のメソッド
	public void ChangeSceneRoom (RoomData.RoomID targetRoomID)
	{
		// Does nothing when the scene change is not allowed; otherwise it saves the room and
		// starts the zoom, then requests the scene change without waiting for the zoom to finish.
		if(!AppManager.IsEnableChangeScene(AppConst.SceneNameRoom)){
			return;
		}
		AppDataManager.SetLastRoomID (targetRoomID);
		//ズームを先に実行
		StartCoroutine(ZoomFusuma(targetRoomID));
		AppManager.ChangeScene(AppConst.SceneNameRoom);
	}

    //周回するたびスクロールでの値がずれるので補正
	public bool IsOnCenterPage ()
	{
		// Rejects clicks while the list sits between pages, e.g. default x 0, cell width 640 and
		// page 2 expect -640, so x -645 passes and -660 fails against a tolerance of 10.
		int nowDisplayPage = GetDisplayPage();
		//対象のページの位置
		float displayPageX = scrollPageDefaultX - (nowDisplayPage-1) * gridCellWidth;
		//対象ページとのX差
		float checkCourseDifferenceX = Mathf.Abs(scrollPage.localPosition.x - displayPageX);
		//許容範囲内か
		if(checkCourseDifferenceX > allowedCenterPageX){
			return false;
		}
		return true;
	}

	//Room移行用のメソッド
	public void OnClickFusuma1 ()
	{
		// Each panel handler ignores clicks during a zoom or off-centre scroll; this one has no
		// unlock check and also advances the tutorial.
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		//進行をセット
		TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.FusumaPlant);
		RoomData.RoomID rID = RoomData.RoomID.Plant;
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomClappers);
		ChangeSceneRoom(rID);

		// The page-view path ends in the room's integer value.
		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	/// <summary>
	/// The panel handlers below differ only in room and sound, and open the unlock dialog instead
	/// of the room while that room is locked.
	/// </summary>
	public void OnClickFusuma2 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Health;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomClappers);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma3 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Love;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomBell);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma4 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Learning;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomBell);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma5 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Work;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomClappers);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma6 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Animal;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomClappers);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma7 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Sickness;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomBell);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma8 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Safety;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			OpenDialogUnlock(rID);
			return;
		}
		//SE
		AudioManager.PlaySe(AudioManager.SE.SelectRoomBell);
		ChangeSceneRoom(rID);

		GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
	}
	public void OnClickFusuma9 ()
	{
		if(isZoomFusuma){
			return;//2重処理禁止
		}
		if(!IsOnCenterPage()){
			return;
		}
		RoomData.RoomID rID = RoomData.RoomID.Premiere;
		//解禁前の処理
		if(!AppDataManager.IsUnlock(rID)){
			// Besides the room's own unlock, this panel also needs the next-page condition; if
			// that fails the click does nothing.
			OpenDialogUnlock(rID);
			return;
		}
		//解禁されていればOK
		if(RoomData.IsUnlockNextPageFusumaList()){
			//SE
			AudioManager.PlaySe(AudioManager.SE.SelectRoomClappers);
			ChangeSceneRoom(rID);

			GoogleAnalytics.TrackPageView("/fusuma/open/open_fusuma" + (int)rID, false);
		}
	}

	/// <summary>
	/// The page is the distance from the default x in cell widths, rounded half away from zero,
	/// plus one, then clamped to the page count; any x at or right of the default is page 1.
	/// </summary>
	public int GetDisplayPage ()
	{
		int nowDisplayPage = 1;
		if(scrollPage.localPosition.x >= scrollPageDefaultX){
			return nowDisplayPage;
		}
		float distanceX = scrollPage.localPosition.x - scrollPageDefaultX;
		// Example: default 0, cell width 640, x -1000 gives 1000/640 = 1.5625, which rounds to 2,
		// so page 3.
		nowDisplayPage = (int)Math.Round((double)Mathf.Abs(distanceX) / gridCellWidth,MidpointRounding.AwayFromZero) + 1;
		//調整
		if(nowDisplayPage < 1){
			nowDisplayPage = 1;
		}else if(nowDisplayPage > fusumaListPageNum){
			nowDisplayPage = fusumaListPageNum;
		}
		return nowDisplayPage;
	}

	/// <summary>
	/// Clamps the page into 1..fusumaListPageNum and springs the panel to that page's x; the
	/// non-animated strength of 1000 makes the jump close to instant.
	/// </summary>
	public void TurnPage (int targetPage, bool isAnimation = true)
	{
		if(isZoomFusuma){
			return;
		}
		if(targetPage < 1){
			targetPage = 1;
		}
		if(targetPage > fusumaListPageNum){
			targetPage = fusumaListPageNum;
		}
		float posiX = scrollPageDefaultX - gridCellWidth * (targetPage-1);
		Vector3 posiScrollPage = new Vector3(posiX,scrollPage.localPosition.y,scrollPage.localPosition.z);

		float springStrength;
		if(isAnimation){
			springStrength = scrollSpringStrength;
		}else{
			springStrength = scrollSpringNonAnimation;
		}
		SpringPanel.Begin(draggablePanel.gameObject,posiScrollPage,springStrength).onFinished = onFinished;
	}

	/// <summary>
	/// Saves the page and plays the sound only when the page changed, and switches each arrow only
	/// when its active state is wrong, hiding Previous on page 1 and Next on the last page.
	/// </summary>
	public void RedisplayPageInfo ()
	{
		int newDisplayPage = GetDisplayPage();
		if(displayPageNum != newDisplayPage){
			displayPageNum = newDisplayPage;
			AudioManager.PlaySeOnce(AudioManager.SE.BackRoom);
			//メニューに戻ったときに表示する画面全体の記憶
			AppDataManager.SetLastPageFusumaList(newDisplayPage);
		}
		//矢印の表示切り替え
		if((btnPreviousPage.gameObject.active) && (newDisplayPage <= 1)){
			btnPreviousPage.gameObject.SetActiveRecursively(false);
		}else if((!btnPreviousPage.gameObject.active) && (1 < newDisplayPage)){
			btnPreviousPage.gameObject.SetActiveRecursively(true);
		}
		if((btnNextPage.gameObject.active) && (newDisplayPage >= fusumaListPageNum)){
			btnNextPage.gameObject.SetActiveRecursively(false);
		}else if((!btnNextPage.gameObject.active) && (newDisplayPage < fusumaListPageNum)){
			btnNextPage.gameObject.SetActiveRecursively(true);
		}
	}

	public void OnClickBtnPreviousPage ()
	{
		//前面のズレを直す
		RedisplayPageInfo();

		// The new page comes from the current scroll position, and TurnPage clamps it, so Previous
		// on page 1 stays on page 1.
		int newPage = GetDisplayPage() - 1;
		TurnPage(newPage);
	}
	
	public void OnClickBtnNextPage ()
	{
		//前面のズレを直す
		RedisplayPageInfo();
		
		int newPage = GetDisplayPage() + 1;
		TurnPage(newPage);
	}

	//解禁前ならダイアログを開いて解禁メソッドを呼ぶ
	public void OpenDialogUnlock (RoomData.RoomID rID)
	{
		// Returns early only when a zoom is running and the room is already unlocked.
		if(isZoomFusuma && AppDataManager.IsUnlock(rID)){
			return;
		}
		//開いたSEを先に
		AudioManager.PlaySe(AudioManager.SE.Decide);
		DialogType type;
		// Both points must meet the room's requirements for the Yes/No confirm dialog; otherwise
		// the dialog only shows the requirements with an OK button.
		if(Param.room[rID].unlockHappyPoint <= AppDataManager.GetHappyPoint() && Param.room[rID].unlockCatchPoint <= AppDataManager.GetCatchPoint()){
			type = DialogType.ConfirmUnlockFusuma;
		}else{
			type = DialogType.ConditionUnlockFusuma;
		}
		nowDialogType = type;
		nowDialogRoomID = rID;
		OpenDialog();
		labelUnlockHappyPoint.text = string.Format("{0}ptと",Param.room[rID].unlockHappyPoint);
		labelUnlockCatchPoint.text = string.Format("{0}人が必要です。",Param.room[rID].unlockCatchPoint);
		labelUnlock1.gameObject.SetActiveRecursively(true);
		switch(type){
		case DialogType.ConditionUnlockFusuma:
			EnableBtnDialogOK();
			labelUnlock2.gameObject.SetActiveRecursively(false);
			break;
		case DialogType.ConfirmUnlockFusuma:
			EnableBtnDialogYesNo();
			labelUnlock2.gameObject.SetActiveRecursively(true);
			break;
		}
	}

	//ダイアログボタンのイベント
	public void OnClickBtnDialogOK ()
	{
		AudioManager.PlaySe(AudioManager.SE.OK);
		
		CloseDialog();
	}
	public void OnClickBtnDialogNo ()
	{
		AudioManager.PlaySe(AudioManager.SE.Cancel);
		
		CloseDialog();
	}
	public void OnClickBtnDialogYes ()
	{
		// Only the confirm type unlocks; any other type just closes the dialog and refreshes.
		switch(nowDialogType){
		case DialogType.ConfirmUnlockFusuma:
			//フリーズしないように保険
			if(nowDialogRoomID == RoomData.RoomID.None){
				return;
			}
			// Points are checked again because they may have changed since the dialog opened; if
			// they fall short, or the room is None, the method returns and the dialog stays open.
			if(AppDataManager.GetHappyPoint() < Param.room[nowDialogRoomID].unlockHappyPoint
				|| AppDataManager.GetCatchPoint() < Param.room[nowDialogRoomID].unlockCatchPoint){
				return;
			}
			//ハピネスポイント減
			AppDataManager.ExpendHappyPoint(Param.room[nowDialogRoomID].unlockHappyPoint);
			//解禁のGoogleAnalyticsデータ送信
			if(!AppDataManager.IsUnlock(nowDialogRoomID)){
				// The unlock page view is sent only when the room was not already unlocked.
				GoogleAnalytics.TrackPageView("/event/unlock_fusuma" + (int)nowDialogRoomID, false);
			}
			//解禁処理
			AppDataManager.SetIsUnlock(nowDialogRoomID,true);
			// Only happy points are spent; catch points are checked but not spent, and the new
			// state is saved before the panel is updated.
			AppDataManager.Save();
			//ページが解禁されていればPremiumを有効にする
			if(RoomData.IsUnlockNextPageFusumaList()){
				SetPremiumPageEnabled(true);
			}
			//ロックムービーを終了、Destroy
			StartCoroutine(UnlockFusumaLoop(nowDialogRoomID));
			// The unlock animation runs as a coroutine, so the dialog closes without waiting for
			// it.
			break;
		default:
			break;
		}
		CloseDialog();
		//前面の更新
		RedisplayPageInfo();
	}

	//mcbLockを止めて、Destroyする
	public IEnumerator UnlockFusumaLoop (RoomData.RoomID rID)
	{
		//解禁ムービーのmcbを探す
		MovieClipBehaviour mcbUnlock = dictRoomFusuma[rID].GetComponentInChildren<MovieClipBehaviour>();
		// Uses the first MovieClipBehaviour under the panel; clearing the stop label lets the clip
		// play the unlock label, and after five seconds its object is destroyed.
		if(mcbUnlock == null){
			yield break;
		}
		mcbUnlock.gotoAndStopLabel = string.Empty;//ラベル止め解除
		mcbUnlock.movieClip.gotoAndPlay(MovieLabelUnlockUnLock);
		mcbUnlock.loop = false;
		mcbUnlock.Awake();
		//SE
		AudioManager.PlaySe(AudioManager.SE.TouchTitle);
		//mcb待ち
		WaitForSeconds timeWaitMCBUnlockDestroy = new WaitForSeconds(5.0f);
		yield return timeWaitMCBUnlockDestroy;
		//mcb消去
		Destroy(mcbUnlock.gameObject);
		//終了
		yield return null;
	}

	//8ボタン、9ボタンの状態を開放しているか
	public void SetPremiumPageEnabled (bool isEnabled)
	{
		//有効・無効の切り替え
		if(page2.gameObject.active != isEnabled){
			// Each setting is written only when it differs from the wanted value, so repeated
			// calls change nothing.
			page2.gameObject.SetActiveRecursively(isEnabled);
		}
		if(page2.GetComponent<UIDragPanelContents>().enabled != isEnabled){
			page2.GetComponent<UIDragPanelContents>().enabled = isEnabled;
		}
		if(page2.GetComponent<BoxCollider>().enabled != isEnabled){
			page2.GetComponent<BoxCollider>().enabled = isEnabled;
		}
		//Grid+Gridダミーに再セットしないとスワイプ移動が起こる
		if(isEnabled){
			//9番目を有効化したグリッドに配置
			if(page2.parent != grid){
				// Moving page2 between the real grid and the dummy keeps a hidden page out of
				// layout and swiping, and the page count becomes the maximum or 2 to match.
				page2.parent = grid;
			}
			//表示ページ数の変更
			fusumaListPageNum = AppConst.MaxFusumaListPageNum;
		}else{
			//ダミーにして移動を防ぐ
			if(page2.parent != gridDummy){
				page2.parent = gridDummy;
			}
			//表示ページ数の変更
			fusumaListPageNum = 2;
		}
	}

	//選択ダイアログの開閉
	public void OpenScaleWindow ()
	{
		// The window grows from 0.01 to full scale over 0.15 s; closing reverses this and runs the
		// given callback when done.
		Vector3 scaleFrom = new Vector3(0.01f,0.01f,1f);
		Vector3 scaleTo = new Vector3(1f,1f,1f);
		float duration = 0.15f;
		StartCoroutine(LoopUtil.ScaleWindowLoop(dialogWindow,scaleFrom,scaleTo,duration,null));
	}
	public void CloseScaleWindow (Action action)
	{
		Vector3 scaleFrom = new Vector3(1f,1f,1f);
		Vector3 scaleTo = new Vector3(0.01f,0.01f,1f);
		float duration = 0.15f;
		StartCoroutine(LoopUtil.ScaleWindowLoop(dialogWindow,scaleFrom,scaleTo,duration,action));
	}

	public void OnClickBtn2nd ()
	{
		//2周目のはじめ
		AudioManager.PlaySePitch(AudioManager.SE.vc240,1.7f);
		// The area and the tutorial flag are saved before the scene change so the second round
		// starts from that state.
		AppDataManager.SetArea(2);
		AppDataManager.SetIsCompleteTutorial2nd(true);//2周目チュートリアル終了
		//2周目に切り替えたタイミング
		AppDataManager.Save();
		AppManager.ChangeScene(AppConst.SceneNameFusumaList2);
	}
}
