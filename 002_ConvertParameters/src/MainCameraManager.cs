/*
 * Sizes the main orthographic camera at startup so a screen narrower than the game's design ratio
 * still shows the full design width. It also exposes the screen measurements through static
 * properties backed by the first instance.
 */
using UnityEngine;

public class MainCameraManager : MonoBehaviour
{
	// インスタンス
	private static MainCameraManager _instance;
	public static MainCameraManager Instance {
		get { return _instance;}
	}
	
	// メインカメラ
	public static Camera MainCamera {
		get;
		set;
	}
	
	// 画面情報
	private float _deviceWidth;
	/// <summary>
	/// These static accessors read and write through Instance, so they work only after an Awake has
	/// set it; before that they throw.
	/// </summary>
	public static float DeviceWidth {
		get { return Instance._deviceWidth; }
		set { Instance._deviceWidth = value; }
	}
	private float _deviceHeight;
	public static float DeviceHeight {
		get { return Instance._deviceHeight; }
		set { Instance._deviceHeight = value; }
	}
	private float _deviceAspectRatio;
	public static float DeviceAspectRatio {
		get { return Instance._deviceAspectRatio; }
		set { Instance._deviceAspectRatio = value; }
	}
	private float _zoomRate;
	public static float ZoomRate {
		get { return Instance._zoomRate; }
		set { Instance._zoomRate = value; }
	}
	
	void Awake()
	{
		//初期化
		if (_instance == null) {
			_instance = this;
		}
		MainCamera = Camera.mainCamera.camera;
		
		// 画面情報
		DeviceWidth = AppConst.GameWidth;
		DeviceHeight = AppConst.GameHeight;
		DeviceWidth = Screen.width;
		DeviceHeight = Screen.height;
		DeviceAspectRatio = DeviceWidth / DeviceHeight;
		// GameAspectRatio is 640/960. Narrower screens zoom out, e.g. 640x1136 gives aspect 0.563 and
		// ZoomRate 1.18.
		if (DeviceAspectRatio >= AppConst.GameAspectRatio) {
			ZoomRate = 1f;
		} else {
			// Orthographic size is half the view height, so scaling it by ZoomRate keeps the
			// visible width fixed, e.g. 4.8 becomes about 5.66 at 1.18.
			ZoomRate = AppConst.GameAspectRatio / DeviceAspectRatio;
		}
		//	カメラ有効視野の調整
		MainCamera.orthographicSize = (480f * ZoomRate) / 100f;
	}
	
}
