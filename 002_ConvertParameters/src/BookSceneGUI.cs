/*
 * Runs the picture-book screen: a horizontally dragged strip of pages with a page counter, a
 * region-name sprite, previous/next arrows and a row of page-selector buttons, plus a detail
 * window for one caught ojisan with voice playback and SNS sharing. Start finds the scene objects,
 * builds the selector row in Initialize and jumps to the last saved page. From then on the current
 * page is always derived from scrollPage's local X through GetDisplayPage, measured against
 * scrollPageDefaultX in steps of gridCellWidth. RedisplayPageInfo refreshes the label, arrows and
 * selector, and is reached from spring completion, the polling coroutine and the arrow handlers.
 * IDs up to 54 each pair with a second entry at ID + 54.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BookSceneGUI : MonoBehaviour 
{
	/// <summary>
	/// VoicePitch is used for the delayed voice when a detail opens and for the main image button;
	/// VoicePitchbook2nd plays the same clip from the second image button at 1.4 times the pitch.
	/// </summary>
	public const float			VoicePitch = 1f;
	public const float			VoicePitchbook2nd = 1.4f;

	public BookScene			bookScene;
	public bool					isStart;

	/* --- 詳細画面 --- */
	public int					detailOjisanID;
	/// <summary>
	/// Root of the detail modal. Open/CloseOjisanDetail activate and deactivate the whole subtree.
	/// </summary>
	public Transform			ojisanDetail;
	public Transform			detailWindow;
	public Transform			disableBG;
	public UILabel				labelName;
	public UISprite				imageOjisan;
	public UISprite				imageOjisan2nd;
	/// <summary>
	/// These rates multiply the atlas sprite's outer pixel size to give localScale. For example, a
	/// 100 x 80 sprite at 1.5 becomes a scale of 150 x 120.
	/// </summary>
	public float				imageOjisanZoomRate;
	public float				imageOjisanZoomRate2nd;
	public float				imageOjisanDefaultY;
	public UILabel				labelCaption;
	public UILabel				labelReport;
	public UISprite				labelMini;
	public UISprite				imageMini;
	public Transform			buttonOjisan2nd;

	/* --- スクロールページング --- */
	public Transform			scroll;
	public Transform			scrollPage;
	public UIDraggablePanel		draggablePanel;
	/// <summary>
	/// X of scrollPage when page 1 is centred. Page n sits at this value minus (n - 1) *
	/// gridCellWidth, so larger pages lie further left.
	/// </summary>
	public float				scrollPageDefaultX;
	public UIGrid				grid;
	public float				gridCellWidth;
	public float				scrollSpringStrength;

	// アニメーションなしのときの時間
	public float				scrollSpringNonAnimation;
	/// <summary>
	/// The selector template button; Initialize reuses it as page 1's button and clones it for
	/// every later page.
	/// </summary>
	public UICenterOnChild		centerOnChild;
	public SpringPanel.OnFinished		onFinished;		// センタリング終了時に呼ばれる関数。

	// ドラッグ終了後ページがセンタリングされているかのチェック（頻度）
	public float				waitCheckXScrollPage;
	
	// ドラッグ終了後ページがセンタリングされているかのチェック（前フレームのX座標）
	public float				lastCheckXScrollPage;

	// ドラッグ終了後ページがセンタリングされているかのチェック（最低移動距離）
	public float				magnitudeCheckXScrollPage;

	// センタリングと見なす差分
	public float				allowedCenterPageX;

	// 総ページ数
	public int					bookPageNum;

	// 現在表示ページ
	public UILabel				labelNumberOfPages;

	// 地域名
	public UISprite				imageRoomName;

	// ページ送りボタン
	public Transform			btnPreviousPage;
	public Transform			btnNextPage;

	/* --- ページセレクタ --- */
	public Transform			selectPage;
	public Transform			btnSelectPage;
	public float				btnSelectPageMargin;

	// キー: ページ, 値: ボタンスプライト
	private Dictionary<int, UISlicedSprite>	btnSelectPageSprites;

	/* --- Dialog --- */
	public enum DialogType {
		None = 0,
		ResultBonusSNSPoint			// SNS投稿ボーナス
	};
	/// <summary>
	/// Records which dialog OpenDialog last showed.
	/// </summary>
	public DialogType nowDialogType;

	/// <summary>
	/// These assignments run after the Inspector values are loaded, so they replace whatever was
	/// set there for the same public fields. The dictionary must exist before Initialize fills it
	/// in Start.
	/// </summary>
	private void Awake()
	{
		// 起動フラグを下げる。
		this.isStart = false;

		// 突っかかりの動きのスピードを設定（普通サイズ。数が大きいほどゆっくりと動く）
		this.scrollSpringStrength = 8f;

		// 突っかかりの動きのスピードを設定（小さいサイズ。数が大きいほどゆっくりと動く）
		this.scrollSpringNonAnimation = 1000f;

		// ページセレクタのマージン
		this.btnSelectPageMargin = 30f;

		// Dictionaryの初期化
		this.btnSelectPageSprites = new Dictionary<int, UISlicedSprite> ();
		
		// 詳細妖精の拡大率
		this.imageOjisanZoomRate = 1.5f;
		this.imageOjisanZoomRate2nd = 0.7f;

		/* - スクロールページング - */

		// ドラッグ終了後ページがセンタリングされているかのチェック（頻度）
		this.waitCheckXScrollPage = 0.1f;

		// ドラッグ終了後ページがセンタリングされているかのチェック（最低移動距離）
		this.magnitudeCheckXScrollPage = 50f;
		
		// センタリング時の差異を許可する値
		this.allowedCenterPageX = 10f;
	}
		
	// Use this for initialization
	private void Start() 
	{
		/* - 妖精図鑑 Book - */

		// 本シーンの取得
		this.bookScene = GameObject.Find ("BookScene").GetComponent<BookScene> ();

		// 総ページ数を取得
		this.bookPageNum = this.bookScene.GetBookPageNum();

		// 図鑑の詳細
		this.ojisanDetail = GameObject.Find ("OjisanDetail").transform;
		// The detail subtree is switched on while its children are looked up, then switched off
		// again below so the screen starts with the detail hidden.
		this.ojisanDetail.gameObject.SetActiveRecursively (true);
		this.detailWindow = this.ojisanDetail.Find ("DetailWindow").transform;
		this.disableBG = this.ojisanDetail.Find ("DisableBG").transform;
		this.imageOjisan = detailWindow.Find ("ButtonOjisan/ImageOjisan").GetComponent<UISprite>();
		this.imageOjisan2nd = detailWindow.Find ("ButtonOjisan2nd/ImageOjisan2nd").GetComponent<UISprite>();
		this.imageOjisanDefaultY = this.imageOjisan.transform.localPosition.y;
		this.labelName = detailWindow.Find ("LabelName").GetComponent<UILabel>();
		this.labelCaption = detailWindow.Find ("LabelCaption").GetComponent<UILabel>();
		this.labelReport = detailWindow.Find ("LabelReport").GetComponent<UILabel>();
		this.labelName.text = string.Empty;
		this.labelCaption.text = string.Empty;
		this.labelReport.text = string.Empty;
		this.labelMini = detailWindow.Find ("LabelMini").GetComponent<UISprite> ();
		this.buttonOjisan2nd = ojisanDetail.Find("DetailWindow/ButtonOjisan2nd").transform;
		this.ojisanDetail.gameObject.SetActiveRecursively (false);

		/* - スクロールページング - */
		
		// スクロールを取得
		this.scroll = GameObject.Find("Scroll").transform;

		// スクロールページとドラッグパネルを取得	
		this.scrollPage = scroll.Find ("ScrollPage").transform;
		// Seeds the poller's baseline with the starting X, so CheckLoopScrollPage only reacts once
		// the strip has actually moved away from it.
		this.lastCheckXScrollPage = this.scrollPage.localPosition.x;
		this.draggablePanel = this.scrollPage.gameObject.GetComponent<UIDraggablePanel>();
		
		// デフォルト位置を取得
		this.scrollPageDefaultX = this.scrollPage.localPosition.x;
		
		// グリッドを取得	
		this.grid = this.scrollPage.Find ("Grid").GetComponent<UIGrid> ();
		
		// グリッドのセルの横幅を得る
		this.gridCellWidth = this.grid.cellWidth;

		// The same delegate is given to UICenterOnChild here and to every SpringPanel started in
		// TurnPage, so any settle of the strip ends in RedisplayPageInfo.
		this.onFinished = new SpringPanel.OnFinished(RedisplayPageInfo);

		// センタリングPrefabを得る
		this.centerOnChild = this.scrollPage.Find ("Grid").GetComponent<UICenterOnChild> ();
		this.centerOnChild.onFinished = this.onFinished;
		
		// 文章中の説明を取得
		this.labelNumberOfPages = scroll.Find ("LabelNumberOfPages").GetComponent<UILabel>();
		this.imageRoomName = scroll.Find ("ImageRoomName").GetComponent<UISprite>();
		
		// ページ送りボタンを取得
		this.btnPreviousPage = scroll.Find ("BtnPreviousPage").transform;
		this.btnNextPage = scroll.Find ("BtnNextPage").transform;

		/* - ページセレクタ - */
		this.selectPage = scroll.Find ("SelectPage").transform;
		this.btnSelectPage = selectPage.Find ("BtnSelectPage").transform;
		
		/* - Dialog --- */
		DialogManager.SetReceiver( this.gameObject );
		// The dialog's Yes click is routed to this GameObject by method name; OnClickBtnDialogYes
		// below is the receiver and does nothing.
		DialogManager.SetCallWhenClickYes( AppConst.MethodNameOnClickBtnDialogYes );

		// 初期化
		Initialize ();

		// 最後にみていたページを取得
		int displayPage = AppDataManager.GetLastPageBook();

		// ページの更新
		SetNumberOfPages (displayPage);

		// 前に見ていたページにページを飛ばす
		TurnPage (displayPage, false);

		// Started last, after TurnPage has set the target position, and it runs for as long as
		// this component's coroutines are allowed to run.
		StartCoroutine(CheckLoopScrollPage());
	}
	
	// Update is called once per frame
	private void Update() 
	{
	}
	
	/**
	 * マウススクロール後に動作を一定間隔で繰り返し処理したいので
	 * 無限ループ
	 */
	public IEnumerator CheckLoopScrollPage() {

		// Every waitCheckXScrollPage seconds (0.1) it compares X with the last recorded X. Only a
		// drift of more than magnitudeCheckXScrollPage (50) re-evaluates the page, so small drags
		// cost nothing; the exact settled state comes from the onFinished callback.
		while (true) {

			// 設定した秒数待つ
			yield return new WaitForSeconds(waitCheckXScrollPage);

			// 前回チェック時から一定以上移動した
			if ( Mathf.Abs( this.lastCheckXScrollPage - this.scrollPage.localPosition.x ) > magnitudeCheckXScrollPage ) {

				// 現時点でのページのローカルX座標を記憶
				this.lastCheckXScrollPage = this.scrollPage.localPosition.x;

				// ページ情報を再表示
				RedisplayPageInfo ();
			}
		}
	}

	/**
	 * 初期化
	 */
	public void	Initialize()
	{
		/* 妖精図鑑　Bookページ用
		 **********************************/

		/** 
		 * ページセレクタを作る
		 */

		// 取り回しやすいように変数に格納（ボタンの幅のEditor値はここから取ってる）
		float buttonWidth = this.btnSelectPage.Find ("BG").transform.localScale.x;

		// ページ全部の横幅を足す
		float selectPageWidth = buttonWidth * bookPageNum + ( bookPageNum - 1 ) * this.btnSelectPageMargin;

		// 子要素が親の中心なので、ボタン半分分を差っ引いた値を出し、親ゲームオブジェクトの座標を変更する（エディタでのローカル座標指定を中央地点にする）
		float selectPageX = selectPage.transform.localPosition.x - selectPageWidth / 2 + buttonWidth / 2;
		// Shifts the row so its centre lands on the editor position. For example, with a button
		// width of 20, 5 pages and a margin of 30, the width is 100 + 120 = 220. X moves by -110 +
		// 10 = -100, and the buttons at 0..200 are then centred on the original point.
		CSTransform.SetLocalX (selectPage.transform, selectPageX);
		
		// おおもとのボタンの座標よ
		Vector3 originalPosition = this.btnSelectPage.localPosition;
		Vector3 originalScale = this.btnSelectPage.localScale;

		// 最初のボタンの親を探してBtnSelectPageの親オブジェクトを作り必要個数のボタンをくっつける
		for ( int i = 0; i < bookPageNum; i++) {

			// Selector pages are 1-based while i is 0-based. Index 0 reuses the template itself,
			// so no surplus button is left over.
			int page = i + 1;

			/* - ボタンを作る - */
			Transform buttonClone = null;

			// 一個目の場合は自身を利用する。
			if ( i == 0 ) {
				buttonClone = this.btnSelectPage;

				// 二個目以降はクローンを生成する。
			} else {

				// ボタンのクローンを作る
				buttonClone = Instantiate( this.btnSelectPage ) as Transform;
				
				// クローンのボタンを「btnSelectPage」の子オブジェクトにする
				buttonClone.parent = selectPage;

				// クローンのポジションやスケールはおおもとのボタンのポジションとスケールを引き継ぐ
				buttonClone.localPosition =	originalPosition;
				// Assigning parent keeps the clone's world transform, so local position and scale
				// are copied from the template afterwards to match its local frame.
				buttonClone.localScale = originalScale;
			}
			
			// クローンのＹ軸はそのままに、Ｘ軸はinspectorで得たボタンの位置の分だけずらす
			float buttonX = i * ( buttonWidth + this.btnSelectPageMargin );
			// Buttons are spaced buttonWidth + margin apart, starting at 0 for page 1. Y keeps the
			// template's value.
			CSTransform.SetLocalX(buttonClone, buttonX);
			
			/* - ボタンの変数を設定する - */
			// 名前はシーンビューの見やすさのために付けておく
			buttonClone.name = "BtnSelectPage" + (i);
			
			// ページ数を設定
			SelectPage selectPageScript = buttonClone.GetComponent<SelectPage>();
			// SelectPage uses this 1-based number when the button is pressed.
			selectPageScript.targetPage = page;

			/* - ボタンのスプライトを保存する - */
			btnSelectPageSprites [page] = buttonClone.Find ("BG").GetComponent<UISlicedSprite> ();
		}
	}

	/**
	 * ページ数を設定
	 */
	public void SetNumberOfPages( int displayPage ) 
	{
		// ページ数表記
		this.labelNumberOfPages.text = GetNumberOfPagesText( displayPage );

		// 地域名
		this.imageRoomName.spriteName = string.Format(ResourcesConst.SpriteBookRoomName, displayPage.ToString() );
	}

	/**
	 * ページ数表記の文章を返す
	 */
	public string GetNumberOfPagesText( int displayPage ) 
	{
		// For example, page 3 of 12 gives "3 / 12". RedisplayPageInfo compares this exact string
		// to detect a page change.
		return displayPage + " / " + this.bookPageNum;
	}

	/**
	 * ページセンター時: 表記修正, 文書変更, ページセレクタ修正
	 */
	public void RedisplayPageInfo()
	{
		// The label text acts as the last known page. The sound, save and label update happen only
		// when the recomputed page differs from it.
		int displayPage = this.GetDisplayPage ();

		// ページ数の表記
		string pageText = this.GetNumberOfPagesText (displayPage);

		// マウスホイールした後のページ数と違う時
		if (this.labelNumberOfPages.text != pageText) {

			// ページめくり音声
			AudioManager.PlaySeOnce( AudioManager.SE.TurnPage );

			// 最後に見ていたページを保存
			AppDataManager.SetLastPageBook( displayPage );
		
			// ページ数を設定
			SetNumberOfPages( displayPage );
		}

		// 前のページボタン非活性
		if ( this.btnPreviousPage.gameObject.active && displayPage <= 1 ) {
			// Each arrow is toggled only when its active state disagrees with the page: previous
			// is hidden on page 1 and next on the last page. This avoids redundant recursive
			// activation calls on every refresh.
			this.btnPreviousPage.gameObject.SetActiveRecursively( false );
		
		// 前のページボタン活性
		} else if ( !this.btnPreviousPage.gameObject.active && displayPage > 1) {
			this.btnPreviousPage.gameObject.SetActiveRecursively( true );
		}

		// 次のページボタン非活性
		if ( this.btnNextPage.gameObject.active && displayPage >= this.bookPageNum ) {
			this.btnNextPage.gameObject.SetActiveRecursively( false );
		
		// 次のページボタン活性
		} else if ( !this.btnNextPage.gameObject.active && displayPage < this.bookPageNum ) {
			this.btnNextPage.gameObject.SetActiveRecursively( true );
		}

		// ページセレクタ修正
		RedisplaySelectPage (displayPage);
	}

	/**
	 * ページセレクタ
	 */
	public void RedisplaySelectPage(int displayPage) 
	{
		// Exactly one entry, the one keyed by displayPage, gets the On sprite and all others get
		// Off. Each sprite name is assigned only when it differs.
		foreach ( KeyValuePair<int, UISlicedSprite> item in this.btnSelectPageSprites ) {

			// 対象ページだったら
			if (item.Key == displayPage) {

				// ON
				if (item.Value.spriteName != ResourcesConst.SpriteBookPageOn) {
					item.Value.spriteName = ResourcesConst.SpriteBookPageOn;
				}

				// 対象ページじゃなかったら
			} else {

				// OFF
				if (item.Value.spriteName != ResourcesConst.SpriteBookPageOff) {
					item.Value.spriteName = ResourcesConst.SpriteBookPageOff;
				}
			}
		}
	}

	/// <summary>
	/// Compares the current X with the ideal X for the page GetDisplayPage reports. For example,
	/// with default 0 and cell width 640, page 2 expects -640, and any X within ±allowedCenterPageX
	/// (10) counts as centred.
	/// </summary>
	public bool IsOnCenterPage()
	{
		// 現在ページ
		int displayPage = this.GetDisplayPage ();

		// 現在ページにあるべきX座標
		float defaultX = this.scrollPageDefaultX - (displayPage-1) * this.gridCellWidth;

		// ページのあるべき座標との差分
		float diffScrollPageX = Mathf.Abs ( this.scrollPage.localPosition.x - defaultX );

		// 誤差がプラマイ10ある時はセンタリングされているとみなす。
		if( diffScrollPageX > this.allowedCenterPageX ) {
			return false;
		}

		return true;
	}

	/**
	 * 出している妖精を渡して、 図鑑詳細画面を開かせる
	 */
	public void ViewOjisanDetail(int ojisanID) 
	{		
		// 捕まえていない時
		if (! AppDataManager.IsCaughtOjisan (ojisanID) ) {
			// Uncaught entries open nothing and play no sound.
			return;
		}

		//妖精OP再生
		AudioManager.PlaySe( AudioManager.SE.OjisanDetail );
		
		//妖精再生
		StartCoroutine( LoopUtil.DelayLoop(0.8f, () => {
			// The lambda reads this.detailOjisanID when it fires 0.8 s later. By then the field
			// has been set below to ojisanID, so the voice matches the entry being opened.
			AudioManager.PlaySeOncePitch( this.GetOjisanVCBook( this.detailOjisanID ), VoicePitch );
		}));
		
		// 選択中の図鑑ぷりんと番号を保存
		this.detailOjisanID = ojisanID;

		// 本物の場合 （1-54の値が入ってくる想定）
		int viewedOjisanID = ojisanID;

		// ミニ出現フラグが1になっていたら (1-108の値が入ってくる想定)
		if( ojisanID <= 54 ) {
			
			// ミニが出現したら
			if( AppDataManager.IsCaughtOjisan( ojisanID + 54 )) {

				// ミニ版に切り替える (55-108)
				viewedOjisanID = ojisanID + 54;
				
				// 新しく見つけた妖精アイコンか確認する （看板は55-108の間隔）
				if( ! AppDataManager.IsOjisanViewed( viewedOjisanID ) ) {
					
					// 新ステータスをOFFにしておく （55-108の間隔）
					AppDataManager.SetIsOjisanViewed( viewedOjisanID, true );
					
					// ヘッダーの新しい画像を差し替える。
					InstallationHeader.RedisplayImageNew();
				}
				
			}
			
			// 新しく見つけた妖精アイコンか確認する （看板は55-108の間隔）
			if( ! AppDataManager.IsOjisanViewed( ojisanID ) ) {
				
				// 新ステータスをOFFにしておく （1-54の間隔）
				AppDataManager.SetIsOjisanViewed( ojisanID, true );
				
				// ヘッダーの新しい画像を差し替える。
				InstallationHeader.RedisplayImageNew();
			}
			
		}

		/* - 図鑑詳細を表示する - */
		this.OpenOjisanDetail ();

		// ページ解析タグを送る
		GoogleAnalytics.TrackPageView ("/button/book/ojisan/book_ojisan" + viewedOjisanID);

	}
	
	/**
	 * 戻るボタンを押したとき
	 */
	public void OnClickButtonClose() {

		// チュートリアルの処理
		TutorialManager.NextStepTutorialByEvent (TutorialManager.Event.CloseOjisanDetail);
		
		// SE
		AudioManager.PlaySe( AudioManager.SE.Decide );
		
		// 図鑑詳細画面を閉じる
		this.CloseOjisanDetail ();
	}
		
	/**
	 * 図鑑詳細画面を開く
	 */
	public void OpenOjisanDetail( bool isAnimation = true )
	{
		// 「2/51」非表示
		this.labelNumberOfPages.gameObject.active = false;

		// Activate first so the labels and sprites below are live when they are filled.
		this.ojisanDetail.gameObject.SetActiveRecursively (true);

		// 妖精画像を変える
		this.labelName.text = Param.ojisan [detailOjisanID].name;
		// Param.ojisan is indexed directly by the ID, which is also substituted into the sprite
		// name format.
		this.imageOjisan.spriteName = string.Format (ResourcesConst.SpriteBookCharacter, detailOjisanID);
		this.labelCaption.text = Param.ojisan [detailOjisanID].caption;
		this.labelReport.text = Param.ojisan [detailOjisanID].report;

		// 妖精の大きさを変える
		float x = this.imageOjisan.GetAtlasSprite ().outer.width * this.imageOjisanZoomRate;
		// Scale is taken from the sprite's own pixel size, so each character keeps its aspect
		// ratio at the zoom rate.
		float y = this.imageOjisan.GetAtlasSprite ().outer.height * this.imageOjisanZoomRate;
		Vector3 scale = new Vector3 ( x, y, this.imageOjisan.transform.localScale.z );
		this.imageOjisan.transform.localScale = scale;

		// ミニの場合
		if (detailOjisanID <= 54) {

			// ミニが開放されているとき
			if (AppDataManager.IsCaughtOjisan(detailOjisanID + 54)){

				// 妖精画像を変え
				this.imageOjisan2nd.spriteName = string.Format(ResourcesConst.SpriteBookCharacter, detailOjisanID );

				// 妖精の大きさを変える
				float x2nd = this.imageOjisan2nd.GetAtlasSprite().outer.width * this.imageOjisanZoomRate2nd;
				float y2nd = this.imageOjisan2nd.GetAtlasSprite().outer.height * this.imageOjisanZoomRate2nd;
				Vector3 scale2nd = new Vector3( x2nd, y2nd, this.imageOjisan2nd.transform.localScale.z );
				// The second image uses the smaller 0.7 rate.
				this.imageOjisan2nd.transform.localScale = scale2nd;

			// ミニが開放されていないとき
			} else {
			
				// 「MINI」ボタンを隠す
				buttonOjisan2nd.gameObject.SetActiveRecursively( false );
				// Hides the second-image button and its label when the ID + 54 entry is not
				// caught.
				this.labelMini.gameObject.SetActiveRecursively( false );				
			}
		}

		/* - チュートリアル - */
		// チュートリアルが未完了なら
		if( !AppDataManager.IsCompleteTutorial() && TutorialManager.IsEnableTutorial () ) {


			// 子オブジェクトのBoxCollider全てを非有効にする
			BoxCollider[] childrenCol = ojisanDetail.GetComponentsInChildren<BoxCollider>();	
			foreach( BoxCollider child in childrenCol ) {
				// While the tutorial is incomplete and enabled, every BoxCollider under the detail
				// root is turned off, so the detail buttons cannot be pressed.
				child.enabled = false;
			}
		}
		
		/* - 開くアニメーション - */
		if (isAnimation){
			// Without animation, detailWindow keeps whatever scale it currently has.
			OpenScaleWindow();
		}
	}

	/**
	* モーダルを開く処理
	*/
	public void OpenScaleWindow()
	{
		Vector3 from = new Vector3(0.01f, 0.01f, 1);
		Vector3 to = new Vector3(1f, 1f, 1);
		float time = 0.15f;

		// Grows the window from 1% to full scale over 0.15 s, with no completion action.
		StartCoroutine( LoopUtil.ScaleWindowLoop(this.detailWindow, from, to, time, null) );
	}

	/**
	* モーダルを閉じる処理
	*/
	public void CloseScaleWindow(Action action)
	{
		Vector3 from = new Vector3(1f, 1f, 1);
		Vector3 to = new Vector3(0.01f, 0.01f, 1);
		float time = 0.15f;

		// The caller's action is handed to ScaleWindowLoop together with the shrinking window.
		StartCoroutine( LoopUtil.ScaleWindowLoop(this.detailWindow, from, to, time, action) );

	}

	/**
	 * 図鑑詳細画面を閉じる
	 */
	public void CloseOjisanDetail( bool isAnimation = true ) 
	{
		// 「2/51」表示
		this.labelNumberOfPages.gameObject.active = true;

		// アニメーションする場合
		if (isAnimation) {
			// Deactivation is passed as the action rather than done at once, so the window is not
			// switched off before the shrink is handed over.
			CloseScaleWindow( () => this.ojisanDetail.gameObject.SetActiveRecursively (false) );
		
		// アニメーションしない場合
		} else {
			this.ojisanDetail.gameObject.SetActiveRecursively (false);
		}
	}

	// 表示中のページ数を返す
	public int GetDisplayPage()
	{
		// Uses the distance left of the default X divided by the cell width, rounded half away
		// from zero, plus one. For example, with default 0, width 640 and X -960, 1.5 rounds to 2,
		// giving page 3.
		int displayPage = 1;

		// 画面左端よりスクロールしていない場合
		if ( this.scrollPage.localPosition.x >= this.scrollPageDefaultX ) {
			// X at or right of the default (dragged past the left edge) is always page 1.
			return displayPage;
		}

		//スクロール量の距離を計算
		float scrollDistance = this.scrollPage.localPosition.x - this.scrollPageDefaultX;

		// 現在表示ページ数を計算
		displayPage = (int)System.Math.Round( (double)Mathf.Abs(scrollDistance) / this.gridCellWidth , MidpointRounding.AwayFromZero ) + 1;

		// 1ページ未満は1ページ目にする
		if( displayPage < 1 ) {
			displayPage = 1;

		// 全ページ数以上は現在の最大ページ数を入れる
		} else if( displayPage > this.bookPageNum ) {
			// Overscrolling past the last cell is clamped to bookPageNum.
			displayPage = this.bookPageNum;
		}

		return displayPage;
	}

	/**
	 * 特定のページを開く
	 */
	public void TurnPage( int targetPage, bool isAnimation = true ) 
	{
		// １ページ未満に行かないようにする
		if ( targetPage < 1 ) {
			targetPage = 1;
		}

		// 総ページ数より先に言ったら総ページ数目に合わせる
		if (targetPage > bookPageNum) {
			// Out-of-range targets from the arrows, such as 0 or bookPageNum + 1, are clamped
			// here, so the arrow handlers need no bounds checks.
			targetPage = bookPageNum;
		}

		/* - 指定ページを中心部に持ってくる - */
		// デフォルト座標から何個左にずれているか
		float targetX = this.scrollPageDefaultX - this.gridCellWidth * ( targetPage - 1 );

		// 中心部に持ってくるあるべき座標を実座標に当てはめる
		Vector3 position = new Vector3(
			targetX,
			this.scrollPage.localPosition.y,
			this.scrollPage.localPosition.z
		);

		// アニメーションするか
		float springStrength;
		if (isAnimation) {
			// A strength of 8 gives a visible slide.
			springStrength = this.scrollSpringStrength;
		// アニメーションしない場合は一瞬ページが飛ぶように見える
		} else {
			// A strength of 1000 makes the spring settle almost at once. The label is set here
			// directly, so when onFinished runs RedisplayPageInfo finds the text unchanged and
			// plays no page-turn sound and saves nothing for this jump.
			springStrength = this.scrollSpringNonAnimation;
			
			// こちらで表記修正する
			this.SetNumberOfPages(targetPage);
		}
		
		// 矢印押した先持ってく
		SpringPanel.Begin( this.draggablePanel.gameObject, position, springStrength ).onFinished = this.onFinished;
	}

	/**
	 * 戻るページ送りボタンをOnしたときの動作
	 */
	public void OnClickBtnPreviousPage() {

		// デフォルト位置になるように位置修正する
		RedisplayPageInfo ();

		// 前のページに持っていく
		TurnPage (this.GetDisplayPage () - 1);
	}
	
	/**
	 * 進むページ送りボタンをOnしたときの動作
	 */
	public void OnClickBtnNextPage() {

		// デフォルト位置になるように位置修正する
		RedisplayPageInfo ();

		// 次のページに持っていく
		TurnPage (this.GetDisplayPage () + 1 );
	}

	/**
	 * SNSの宣伝文章を返す
	 */
	public string GetSNSCommonMessage() 
	{
		// Compared with isWatchedMiniOjisan below to choose the message.
		bool isCaughtMini = true;

		// 本物妖精の場合
		string message = "{0}{1}を捕まえたよ！\r\nみんなも幸せを運ぶ妖精おじさんを探しに行こう。";
		
		string name = Param.ojisan[detailOjisanID].name;
		// Name and caption always come from detailOjisanID itself and fill {0} and {1} in
		// whichever message is chosen.
		string caption = Param.ojisan[detailOjisanID].caption; 

		// 本物ミニを探るための値
		int miniIDOffset = 0;
		if( detailOjisanID <= 54 ) {
			// IDs up to 54 look at their pair at ID + 54; larger IDs use an offset of 0 and so
			// check themselves.
			miniIDOffset = 54;
		}

		// Whether the ID + 54 pair has been viewed decides between the two message variants.
		bool isWatchedMiniOjisan = AppDataManager.IsOjisanViewed( detailOjisanID + miniIDOffset );

		// ミニ図鑑を見ていなかった場合
		if( !isWatchedMiniOjisan ) {
			message = "{0}{1}を捕まえたよ！\r\nみんなも幸せを運ぶ妖精おじさんを探しに行こう。";

		// ミニ図鑑を見ていた場合
		} else if ( isWatchedMiniOjisan == isCaughtMini ) {
			// The variant that appends ミニ after the caption.
			message = "{0}{1}ミニを捕まえたよ！\r\nみんなも幸せを運ぶ妖精おじさんを探しに行こう。";
		} else {
			Debug.LogError("GetSNSCommonMessage() -> invalid area value");
		}

		return string.Format( message, name, caption );
	}

	/**
	 * SNS Twitterボタンを押した時の動作
	 */
	public void OnClickButtonSNSTwitter() {

		// SE
		AudioManager.PlaySe( AudioManager.SE.Decide );

		// SNSシェアのハッピーポイント奨励
		BonusSNSPoint ();

		// ページTag用に数字が被らないように調整する
		int miniIDOffset = 0;
		int tagOjisanID = detailOjisanID;
		if (detailOjisanID <= 54) {
			// For example, ID 12 checks entry 66. If 66 has been viewed, its snsLink is shared and
			// the tag becomes 66; otherwise entry 12's link and tag are used.
			miniIDOffset = 54;
		}

		// ミニを見ていた場合
		if( AppDataManager.IsOjisanViewed( (detailOjisanID + miniIDOffset) ) ) {
			// The share text comes from GetSNSCommonMessage, which makes the same viewed check.
			SocialLinkUtil.TweetTwitter ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID+miniIDOffset].snsLink );
			tagOjisanID = detailOjisanID+miniIDOffset;

		} else {
			SocialLinkUtil.TweetTwitter ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID].snsLink );
		}

		// ページ解析タグを送る
		GoogleAnalytics.TrackPageView ("/button/book/ojisan_sns/twitter_ojisan" + tagOjisanID);
	}

	/**
	 * SNS Facebookボタンを押した時の動作
	 */
	public void OnClickButtonSNSFacebook() {

		// SE
		AudioManager.PlaySe(AudioManager.SE.Decide);

		// SNSシェアのハッピーポイント奨励
		BonusSNSPoint ();

		// ページTag用に数字が被らないように調整する
		int miniIDOffset = 0;
		int tagOjisanID = detailOjisanID;
		if (detailOjisanID <= 54) {
			miniIDOffset = 54;
		}

		// ミニを見ていた場合
		if( AppDataManager.IsOjisanViewed( (detailOjisanID + miniIDOffset) ) ) {
			// Same link and tag selection as the Twitter handler, sent through FeedFaceBook.
			SocialLinkUtil.FeedFaceBook ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID+miniIDOffset].snsLink );
			tagOjisanID = detailOjisanID+miniIDOffset;

		} else {
			SocialLinkUtil.FeedFaceBook ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID].snsLink );
		}

		// ページ解析タグを送る
		GoogleAnalytics.TrackPageView ("/button/book/ojisan_sns/facebook_ojisan" + tagOjisanID);
	}
	
	/**
	 * SNS mixiボタンを押した時の動作
	 */
	public void OnClickButtonSNSMixi() {

		// SE
		AudioManager.PlaySe( AudioManager.SE.Decide );

		// SNSシェアのハッピーポイント奨励
		BonusSNSPoint ();

		// ページTag用に数字が被らないように調整する
		int miniIDOffset = 0;
		int tagOjisanID = detailOjisanID;
		if (detailOjisanID <= 54) {
			miniIDOffset = 54;
		}

		// ミニを見ていた場合
		if( AppDataManager.IsOjisanViewed( (detailOjisanID + miniIDOffset) ) ) {
			// Same link and tag selection as the Twitter handler, sent through VoiceMixi.
			SocialLinkUtil.VoiceMixi ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID+miniIDOffset].snsLink );
			tagOjisanID = detailOjisanID+miniIDOffset;

		} else {
			SocialLinkUtil.VoiceMixi ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID].snsLink );
		}

		// ページ解析タグを送る
		GoogleAnalytics.TrackPageView ("/button/book/ojisan_sns/mixi_ojisan" + tagOjisanID);
	}
	
	/**
	 * SNS LINEボタンを押した時の動作
	 */
	public void OnClickButtonSNSLine() {

		// SE
		AudioManager.PlaySe( AudioManager.SE.Decide );

		// SNSシェアのハッピーポイント奨励
		BonusSNSPoint ();

		// ページTag用に数字が被らないように調整する
		int miniIDOffset = 0;
		int tagOjisanID = detailOjisanID;
		if (detailOjisanID <= 54) {
			miniIDOffset = 54;
		}

		// ミニを見ていた場合
		if( AppDataManager.IsOjisanViewed( (detailOjisanID + miniIDOffset) ) ) {
			// Same link and tag selection as the Twitter handler, sent through SendLINE.
			SocialLinkUtil.SendLINE ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID+miniIDOffset].snsLink );
			tagOjisanID = detailOjisanID+miniIDOffset;

		} else {
			SocialLinkUtil.SendLINE ( this.GetSNSCommonMessage(), Param.ojisan[detailOjisanID].snsLink );
		}

		// ページ解析タグを送る
		GoogleAnalytics.TrackPageView ("/button/book/ojisan_sns/line_ojisan" + tagOjisanID);
	}

	/**
	 * 妖精ボタンを押した時の動作
	 */
	public void OnClickButtonOjisan() {

		// SE
		AudioManager.PlaySePitch( this.GetOjisanVCBook( detailOjisanID ), VoicePitch );
	}

	/**
	 * 妖精ミニボタンを押した時の動作
	 */
	public void OnClickButtonOjisan2nd() {

		// SE
		AudioManager.PlaySePitch( this.GetOjisanVCBook( detailOjisanID ), VoicePitchbook2nd );
	}

	/**
	 * 図鑑用のボイスを返す
	 */
	public AudioManager.SE GetOjisanVCBook( int ojisanID )
	{
		// 文字列をパースしてenumを返す
		return (AudioManager.SE)Enum.Parse( typeof(AudioManager.SE), Param.ojisan[ojisanID].vcBook );
	}

	/**
	 * SNSシェアのハッピーポイント奨励
	 */
	public void BonusSNSPoint() {

		// 1日1回のみ反映させる
		string todayString = TimeManager.GetDefinedTodayString();
		// The bonus is limited to once a day by comparing today's string with the stored one. The
		// day is saved before the points are added, so another share on the same day finds equal
		// strings and adds nothing.
		string lastBonusSNSPointDay = AppDataManager.GetLastSNSPointDay();

		// 今日まだ反映していない場合のみ。
		if ( todayString != lastBonusSNSPointDay ) {

			// 情報の更新
			AppDataManager.SetLastSNSPointDay( todayString );

			// ハッピーポイントを加算
			AppDataManager.AddHappyPoint( AppConst.BonusSNSPoint, true );

			// エンディング後は2周目のハッピーポイントも加算
			if( AppDataManager.IsFinishedEnding() ) { 
				// After the ending, the same bonus is added to the second-round points too.
				AppDataManager.AddHappyPoint2nd( AppConst.BonusSNSPoint, true );
			}

			// ダイアログを出す
			this.OpenDialog (DialogType.ResultBonusSNSPoint);
		}
	}

	/**
	 * ダイアログ
	 */
	public void OpenDialog (DialogType dialogType) {
		// The dialog is opened first and then configured by type. Only ResultBonusSNSPoint sets an
		// OK button and text.
		DialogManager.OpenDialog();
		this.nowDialogType = dialogType;
		switch ( dialogType )
		{
		// 投稿ボーナスの結果
		case DialogType.ResultBonusSNSPoint:
			DialogManager.EnableBtnDialogOK();
			// Shows the bonus amount from AppConst.BonusSNSPoint.
			DialogManager.SetText( string.Format("投稿ボーナス\r\nハッピーポイント +{0}", AppConst.BonusSNSPoint.ToString() ) );
			break;
		}
		
	}

	/**
	 * ダイアログのはいボタンをおしたときの動作
	 */
	public void OnClickBtnDialogYes() {
	}
}
