/*
 * Runs full-screen colour fades with an optional animated loading icon, on one persistent object
 * whose sprites and tween are held in static fields. A fade call colours the screen sprite, shows
 * it and, if asked, the icon, and starts a colour tween on this object. When the tween finishes it
 * calls PostProcessingOnStart or PostProcessingOnEnd by name, and the end variant hides both
 * sprites. ImageLoadingLoop cycles icon frames while the icon's object is active, and IsDoneFade
 * reports false from a fade's start until its callback runs.
 */
using UnityEngine;
using System.Collections;

public class ScreenFader : MonoBehaviour
{
//------------------------------------------------------------------------------
//	Field
//------------------------------------------------------------------------------
	
	// Const
	private const string CoroutineImageLoadingLoop = "ImageLoadingLoop";
	private const int ImageLoadingFirstNum = 1;
	private const int ImageLoadingMaxNum = 4;
	
	// インスタンス
	private static ScreenFader _instance;
	
	// 色
	private static readonly Color ColorWhiteFill = new Color(1f, 1f, 1f, 1f);
	private static readonly Color ColorWhiteTransparent = new Color(1f, 1f, 1f, 0f);
	private static readonly Color ColorBlackFill = new Color(0f, 0f, 0f, 1f);
	private static readonly Color ColorBlackTransparent = new Color(0f, 0f, 0f, 0f);
	
	// フェード中フラグ
	private static bool _isDone;
	
	// ゲームオブジェクト
	private static GameObject _gameObject;
	
	// スプライトイメージ
	private static UISprite _imageScreen;
	private static UISprite _imageLoading;
	
	// トゥイーン
	private static TweenColor _twColor;
	
//------------------------------------------------------------------------------
//	Property
//------------------------------------------------------------------------------
	
	public static ScreenFader Instance {
		get { return _instance; }
	}
	
//------------------------------------------------------------------------------
//	Method
//------------------------------------------------------------------------------
	
	void Awake()
	{
		//初期化
		if (_instance == null) {
			// Only the first instance sets up the statics and survives scene loads; later copies
			// destroy themselves, so the statics keep pointing at this one.
			_instance = this;
			_isDone = true;

			_gameObject = gameObject;
			// Needs children named ImageScreen and ImageLoading, each with a UISprite; if a child
			// is missing, Find returns null and this line throws.
			_imageScreen = transform.Find("ImageScreen").GetComponent<UISprite>();
			_imageLoading = transform.Find("ImageLoading").GetComponent<UISprite>();
			SetEnabled(_imageScreen, false);
			SetEnabled(_imageLoading, false);
			DontDestroyOnLoad(this.gameObject);
		}
		else {
			Destroy(this.gameObject);
		}
	}
	
	void Start()
	{

	}
	
	void Update()
	{

	}
	
	// フェードイン/アウト関数群
	public static void WhiteOutScreen(float duration, bool isFadeStart = true, bool isLoading = true)
	{
		FadeScreen(ColorWhiteTransparent, ColorWhiteFill, duration, isFadeStart, isLoading);
	}
	public static void WhiteInScreen(float duration, bool isFadeStart = true, bool isLoading = true)
	{
		FadeScreen(ColorWhiteFill, ColorWhiteTransparent, duration, isFadeStart, isLoading);
	}
	public static void BlackOutScreen(float duration, bool isFadeStart = true, bool isLoading = true)
	{
		FadeScreen(ColorBlackTransparent, ColorBlackFill, duration, isFadeStart, isLoading);
	}
	public static void BlackInScreen(float duration, bool isFadeStart = true, bool isLoading = true)
	{
		FadeScreen(ColorBlackFill, ColorBlackTransparent, duration, isFadeStart, isLoading);
	}
	/// <summary>
	/// isFadeStart chooses what happens when the tween ends: true keeps the overlay showing and
	/// restarts the icon loop, false hides both sprites. A new call replaces _twColor and its
	/// callback.
	/// </summary>
	public static void FadeScreen(Color fromColor, Color toColor, float duration, bool isFadeStart = true, bool isLoading = true)
	{
		// 初期化
		_isDone = false;
		_imageScreen.color = fromColor;
		SetEnabled(_imageScreen, true);
		// The icon is only switched on here when hidden, and without animation; its loop is
		// started only on the isFadeStart path.
		if (isLoading && !_imageLoading.enabled) {
			SetDisplayLoading(true);
		}
		
		// フェードをタイムリーに開始
		_twColor = TweenColor.Begin(_gameObject, duration, toColor);
		_twColor.eventReceiver = _gameObject;
		if (isFadeStart) {

			// These strings must match the public methods below, since the tween calls them on
			// eventReceiver by name.
			_twColor.callWhenFinished = "PostProcessingOnStart";
			// Stopping by name first keeps at most one loop running even if an earlier fade's loop
			// is still going.
			_instance.StopCoroutine(CoroutineImageLoadingLoop);
			_instance.StartCoroutine(CoroutineImageLoadingLoop);
		}
		else {

			_twColor.callWhenFinished = "PostProcessingOnEnd";
		}
	}
	/// <summary>
	/// Leaves the overlay and icon showing; only the done flag changes.
	/// </summary>
	public void PostProcessingOnStart()
	{
		_isDone = true;
	}
	public void PostProcessingOnEnd()
	{
		SetEnabled(_imageScreen, false);
		SetEnabled(_imageLoading, false);
		_isDone = true;
	}
	
	// ローディング表示関数
	public static void SetDisplayLoading(bool enable, bool isAnimation = false)
	{
		SetEnabled(_imageLoading, enable);
		if (enable) {
			if (isAnimation) {
				_instance.StartCoroutine(CoroutineImageLoadingLoop);
			}
		}
		else {
			_instance.StopCoroutine(CoroutineImageLoadingLoop);
		}
	}
	public IEnumerator ImageLoadingLoop()
	{
		// 初期化
		int loadingNum = ImageLoadingFirstNum;
		// SpriteLoading is a format string that takes the frame number.
		_imageLoading.spriteName = string.Format(ResourcesConst.SpriteLoading, loadingNum);

		// With no fade running the icon is fully opaque; during a fade the loop makes it follow
		// the screen sprite's alpha instead.
		if(_isDone) {
			_imageLoading.alpha = 1.0f;
		}
		
		// 速さに関する設定値
		float waitLoading = 0.015f;
		float timeChangeLoading = 0.2f;
		float nextTimeLoading = Time.time + timeChangeLoading;
		
		// 点滅中
		while (true) {
			
			// 画像のα値を調整
			if (!_isDone) {
				_imageLoading.alpha = _imageScreen.alpha;
			}
			
			// 抜ける条件
			if (!_imageLoading.gameObject.active) {
				// Ends once SetEnabled has deactivated the icon's object, e.g. from
				// PostProcessingOnEnd or SetDisplayLoading(false).
				break;
			}
			
			// 画像を切り替える操作
			if (Time.time >= nextTimeLoading) {
				// Frames advance every 0.2 s while the loop polls every 0.015 s, so four frames
				// take about 0.8 s per cycle; after 4 it wraps back to 1.
				nextTimeLoading = Time.time + timeChangeLoading;
				loadingNum++;
				if (loadingNum > ImageLoadingMaxNum) {
					loadingNum = ImageLoadingFirstNum;
				}
				_imageLoading.spriteName = string.Format(ResourcesConst.SpriteLoading, loadingNum);
			}
			
			// 逐次出力
			yield return new WaitForSeconds(waitLoading);
		}
		yield return null;
	}
	
	// フェード中判別用
	public static bool IsDoneFade()
	{
		return _isDone;
	}
	
	// ビヘイビアの状態をもとにゲームオブジェクト自体のアクティブ状態を変更する
	public static void SetEnabled(MonoBehaviour behaviour, bool enabled)
	{
		// Switches both the component and its object, writing only on change; null is ignored.
		if (behaviour == null) {
			return;
		}
		if (behaviour.enabled != enabled) {
			behaviour.enabled = enabled;
		}
		if (behaviour.gameObject != null && behaviour.gameObject.active != enabled) {
			behaviour.gameObject.active = enabled;
		}
	}
}
