/*
 * Positions the footer for narrow screens and toggles its ad background. When a camera manager
 * exists and a UIAnchor is present, Start passes the anchor to SetAnchorFooter and then disables
 * itself. SetAnchorFooter shifts the anchor only when the device aspect ratio is below
 * AppConst.LargeBgAspectRatio. InitializeFooterGUI shows the ad background and its masks only in
 * the room scene.
 */
using UnityEngine;

public class InstallationFooter : MonoBehaviour
{
	public Transform footer;
	public Transform adsBG;
	public Transform adsBGMaskL;
	public Transform adsBGMaskR;
	
	void Awake()
	{
		footer = transform.Find("Footer");
		adsBG = footer.Find("AdsBG");
		adsBGMaskL = footer.Find("AdsBGMaskL");
		adsBGMaskR = footer.Find("AdsBGMaskR");
	}
	
	void Start()
	{
		if (MainCameraManager.Instance == null) {
			enabled = false;
			return;
		}
		UIAnchor anchor = gameObject.GetComponent<UIAnchor>();
		if (anchor == null) {
			return;
		}
		SetAnchorFooter(anchor);
		enabled = false;
	}
	
	
	#region Installation
	
	/// <summary>
	/// アンカーをフッター下部に設置する
	/// アスペクト比が一定以下なら最下部の表示を調整する。
	/// </summary>
	/// <param name="anchor">ヘッダーに貼り付けられているUIAnchorコンポーネント</param>
	public static void SetAnchorFooter(UIAnchor anchor)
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
		//		1.0 - 1.0 / (0.5633802816901408450704225352113 / (デバイスのアスペクト比))
		// ========================================
		float offset = (1f - (1f / (AppConst.LargeBgAspectRatio / MainCameraManager.DeviceAspectRatio))) / 2f;
		// For example, a device ratio of 0.5 against a reference of 0.5634 gives (1 - 0.5 /
		// 0.5634) / 2 ≈ 0.056; this value is positive, while the header applies the negated value.
		anchor.relativeOffset.y = offset;
	}
	
	#endregion


	#region Initialize
	
	/// <summary>
	/// フッター部の初期化を行う。
	/// </summary>
	public void InitializeFooterGUI()
	{
		if (Application.loadedLevelName == AppConst.SceneNameRoom) {
			// Only adsBG's state is checked, and the two masks are switched along with it.
			if (!adsBG.gameObject.active) {
				adsBG.gameObject.active = true;
				adsBGMaskL.gameObject.active = true;
				adsBGMaskR.gameObject.active = true;
			}
		} else if (adsBG.gameObject.active) {
			adsBG.gameObject.active = false;
			adsBGMaskL.gameObject.active = false;
			adsBGMaskR.gameObject.active = false;
		}
	}

	#endregion
}
