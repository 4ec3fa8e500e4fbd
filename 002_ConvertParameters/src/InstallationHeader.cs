/*
 * Sets up the header bar for each scene and stores the latest instance in a static field. Awake
 * finds the labels and icons, blanks the labels, records their local scales and hides the new
 * mark. Start finds the three image buttons, runs InitializeHeaderGUI, applies the aspect-ratio
 * anchor offset and disables itself. InitializeHeaderGUI shows or hides the header by scene,
 * redraws the points, restores the recorded scales, sets the button art and updates the new mark.
 * PreInitializeHeaderButton lets GUIHeaderManager set the button art before a scene change.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstallationHeader : MonoBehaviour
{
	/// <summary>
	/// Overwritten by each Awake, so it refers to the most recently awakened header;
	/// PreInitializeHeaderButton goes through it.
	/// </summary>
	public static InstallationHeader installationHeader;
	
	public Transform header;
	
	public UILabel labelHappyPoint;
	public UILabel labelCatchPoint;
	public UISprite imageOjisanIcon;
	public UISprite imageWhiteOjisanIcon;
	
	public Vector3 scaleLabelHappyPoint;			// ヘッダー上部に表示している獲得ハピネスポイントのラベルのLocalScale
	public Vector3 scaleLabelCatchPoint;			// ヘッダー上部に表示している獲得キャッチポイントのラベルのLocalScale
	public Vector3 scaleImageOjisanIcon;			// ヘッダー上部に表示している現在獲得しているおじさんのアイコン(真っ黒バージョン)のピクチャのLocalScale
	public Vector3 scaleImageWhiteOjisanIcon;		// ヘッダー上部に表示している現在獲得しているおじさんのアイコン(真っ白バージョン)のピクチャのLocalScale
	
	public UIImageButton imageButtonHeaderStage;
	public UIImageButton imageButtonHeaderBook;
	public UIImageButton imageButtonHeaderHelp;
	
	/// <summary>
	/// Static so RedisplayImageNew and SetDisplayImageNew work without an instance; both need an
	/// Awake to have assigned it first.
	/// </summary>
	public static UISprite imageNew;
	
	void Awake()
	{
		installationHeader = this;
		
		header = transform.Find("Header");
		
		labelHappyPoint		 = header.Find("LabelHappyPoint").GetComponent<UILabel>();
		labelCatchPoint		 = header.Find("LabelCatchPoint").GetComponent<UILabel>();
		imageOjisanIcon		 = header.Find("ImageOjisanIcon").GetComponent<UISprite>();
		imageWhiteOjisanIcon = header.Find("ImageWhiteOjisanIcon").GetComponent<UISprite>();

		// ラベルを空にしておく
		if (labelHappyPoint != null) {
			// Left blank until GUIHeaderManager.RedisplayPoint fills the labels during
			// InitializeHeaderGUI.
			labelHappyPoint.text = string.Empty;
		}
		if (labelCatchPoint != null) {
			labelCatchPoint.text = string.Empty;
		}
		
		// LocalScaleを記録しておく
		scaleLabelHappyPoint		= labelHappyPoint.transform.localScale;
		scaleLabelCatchPoint		= labelCatchPoint.transform.localScale;
		scaleImageOjisanIcon		= imageOjisanIcon.transform.localScale;
		scaleImageWhiteOjisanIcon	= imageWhiteOjisanIcon.transform.localScale;
		
		imageNew = header.Find("ImageNew").GetComponent<UISprite>();
		imageNew.enabled = false;
	}
	
	void Start()
	{
		// The buttons are found in Start, not Awake, so InitializeHeaderButton returns early on
		// any call made before this Start has run.
		imageButtonHeaderStage	= header.Find("BtnStage").GetComponent<UIImageButton>();
		imageButtonHeaderBook	= header.Find("BtnBook").GetComponent<UIImageButton>();
		imageButtonHeaderHelp	= header.Find("BtnHelp").GetComponent<UIImageButton>();
		
		// Runs before the camera check, so the header is set up even when the anchor step is
		// skipped.
		InitializeHeaderGUI();
		if (MainCameraManager.Instance == null) {
			enabled = false;
			return;
		}
		UIAnchor anchor = gameObject.GetComponent<UIAnchor>();
		if (anchor == null) {
			return;
		}
		SetAnchorHeader(anchor);
		enabled = false;
	}
	
	#region Installation
	
	/// <summary>
	/// アンカーをヘッダー上部に設置する
	/// アスペクト比が一定以下なら最上部の表示を調整する。
	/// </summary>
	/// <param name="anchor">ヘッダーに貼り付けられているUIAnchorコンポーネント</param>
	public static void SetAnchorHeader(UIAnchor anchor)
	{
		if (MainCameraManager.Instance == null || anchor == null) {
			return;
		}
		// アスペクト比が基準以下なら、参照解像度から一定の解像度だけ縮小された状態にしているので調整を行う
		if (AppConst.LargeBgAspectRatio <= MainCameraManager.DeviceAspectRatio) {
			return;
		}
		
		
		// ========================================
		// 参考にしているUIRootの参照解像度が標準アスペクト比なので、検知しているアスペクト比が基準以下なら調整を行う
		//	-(1.0 - 1.0 / (0.5633802816901408450704225352113 / (デバイスのアスペクト比)))
		// ========================================
		float offset = -((1f - (1f / (AppConst.LargeBgAspectRatio / MainCameraManager.DeviceAspectRatio))) / 2f);
		// For example, a device ratio of 0.5 against a reference of 0.5634 gives about -0.056.
		anchor.relativeOffset.y = offset;
	}
	
	#endregion


	#region Initialize
	
	/// <summary>
	/// ヘッダー部の初期化を行う。
	/// </summary>
	public void InitializeHeaderGUI()
	{
		// ヘッダー自体の表示・非表示をチェックしている
		if (Application.loadedLevelName == AppConst.SceneNameTitle || Application.loadedLevelName == AppConst.SceneNameOmikuji ||
			Application.loadedLevelName == AppConst.SceneNameComplete || Application.loadedLevelName == AppConst.SceneNameSceneSpace) {
			// The whole hierarchy is switched only when the header's active state differs from the
			// one wanted for this scene.
			if (header.gameObject.active) {
				header.gameObject.SetActiveRecursively(false);
			}
		} else if (!header.gameObject.active) {
			header.gameObject.SetActiveRecursively(true);
		}



		// ポイントの表示を再描画する
		GUIHeaderManager.RedisplayPoint();


		// 各種画像・ラベルのLocalScaleを調整する
		if (labelHappyPoint.transform.localScale != scaleLabelHappyPoint) {
			// Each element is put back to the scale captured in Awake, and written only when it
			// differs.
			labelHappyPoint.transform.localScale = scaleLabelHappyPoint;
		}
		if (labelCatchPoint.transform.localScale != scaleLabelCatchPoint) {
			labelCatchPoint.transform.localScale = scaleLabelCatchPoint;
		}
		if (imageOjisanIcon.transform.localScale != scaleImageOjisanIcon) {
			imageOjisanIcon.transform.localScale = scaleImageOjisanIcon;
		}
		if (imageWhiteOjisanIcon.transform.localScale != scaleImageWhiteOjisanIcon) {
			imageWhiteOjisanIcon.transform.localScale = scaleImageWhiteOjisanIcon;
		}

		// 画面切り替え演出完了後画像を変更するので途中で表示されるのを防ぐ
		imageWhiteOjisanIcon.alpha = 0f;

		// 画面移動時のヘッダーの装飾を行う
		InitializeHeaderButton(AppManager.lastLoadLevelName);
		
		// newマークの表示設定
		RedisplayImageNew();
	}

	/// <summary>
	/// シーン遷移前にヘッダーのボタンの見た目を初期化する。
	/// </summary>
	/// <param name="lastLoadLevelName">シーン名</param>
	public static void PreInitializeHeaderButton(string lastLoadLevelName)
	{
		if (installationHeader == null) {
			return;
		}
		
		installationHeader.InitializeHeaderButton(lastLoadLevelName);
	}

	/// <summary>
	/// シーンに合わせてヘッダーのボタンの見た目を初期化する。
	/// </summary>
	/// <param name="lastLoadLevelName">シーン名</param>
	public void InitializeHeaderButton(string lastLoadLevelName)
	{
		// All three buttons are assigned on consecutive lines in Start, so checking the stage
		// button tells whether they are set.
		if (imageButtonHeaderStage == null) {
			return;
		}
		
		// 全てのボタンの通常時の画像を、押されていない状態の画像に変更する
		imageButtonHeaderStage.normalSprite	= ResourcesConst.SpriteHeaderStageOff;
		imageButtonHeaderStage.hoverSprite	= ResourcesConst.SpriteHeaderStageOff;
		imageButtonHeaderBook.normalSprite	= ResourcesConst.SpriteHeaderBookOff;
		imageButtonHeaderBook.hoverSprite	= ResourcesConst.SpriteHeaderBookOff;
		imageButtonHeaderHelp.normalSprite	= ResourcesConst.SpriteHeaderHelpOff;
		imageButtonHeaderHelp.hoverSprite	= ResourcesConst.SpriteHeaderHelpOff;


		// 現在のシーンに対応したボタンの通常時の画像を、押されている状態の画像に変更する
		switch (lastLoadLevelName) {
		case AppConst.SceneNameFusumaList:
		case AppConst.SceneNameFusumaList2:
			imageButtonHeaderStage.normalSprite = ResourcesConst.SpriteHeaderStageOn;
			imageButtonHeaderStage.hoverSprite	= ResourcesConst.SpriteHeaderStageOn;
			break;
		case AppConst.SceneNameBook:
			imageButtonHeaderBook.normalSprite	= ResourcesConst.SpriteHeaderBookOn;
			imageButtonHeaderBook.hoverSprite	= ResourcesConst.SpriteHeaderBookOn;
			break;
		case AppConst.SceneNameHelp:
			imageButtonHeaderHelp.normalSprite	= ResourcesConst.SpriteHeaderHelpOn;
			imageButtonHeaderHelp.hoverSprite	= ResourcesConst.SpriteHeaderHelpOn;
			break;
		default:
			break;
		}


		// ヘッダーのボタンの通常時の画像をセットして、該当するBoxColliderのサイズを調整する。
		List<UIImageButton> lstUIImageButton = new List<UIImageButton>() {
			imageButtonHeaderStage,
			imageButtonHeaderBook,
			imageButtonHeaderHelp
		};
		foreach (UIImageButton uiImageButton in lstUIImageButton) {
			// The chosen art is applied at once and the sprite is resized to its pixel size. The
			// collider's X and Y are then fitted to the sprite's outer size, with Z kept, so the
			// tap area matches the new image.
			uiImageButton.target.spriteName = uiImageButton.normalSprite;
			uiImageButton.target.MakePixelPerfect();

			UISprite btnSprite					= uiImageButton.target;
			BoxCollider boxCollider				= uiImageButton.transform.GetComponent<BoxCollider>();
			boxCollider.size					= new Vector3(btnSprite.GetOuterWidth(), btnSprite.GetOuterHeight(), boxCollider.size.z);
		}
	}
	
	#endregion


	#region Display,Set
	
	/// <summary>
	/// 新しいおじさんが見つかったら表示するnewマークの表示状況を再描画させる
	/// </summary>
	public static void RedisplayImageNew()
	{
		// A new-ojisan check that returns true shows the mark, and false hides it.
		if (OjisanData.IsExistsNewOjisan()) {
			SetDisplayImageNew(true);
		} else {
			SetDisplayImageNew(false);
		}
	}
	
	/// <summary>
	/// newマークの表示したかを設定する
	/// </summary>
	/// <param name="enabled">表示設定</param>
	public static void SetDisplayImageNew(bool enabled)
	{
		// Acts on the sprite found by the most recent Awake.
		imageNew.enabled = enabled;
	}

	#endregion
}
