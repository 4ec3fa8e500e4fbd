/*
 * Runs the help menu scene. On wake it writes the app version into the label it finds by name.
 * Each button handler plays the decide sound, then either opens another scene or an external page,
 * and records a page view. The shared isChanged flag lets only the first scene-changing click
 * through and ignores any later ones.
 */
using UnityEngine;



public class HelpSceneGUI : MonoBehaviour {

	// シーン遷移前のクリック等冗長アクション防止.
	// 多段シーンのとき、2重でシーン遷移イベントが流れると、
	// 意図しないシーンに遷移したりするので、
	// このフラグが真の時には、シーン遷移しないように制御する.
	public bool isChanged;
	
	
	public UILabel labelVersion;
	
	
	private void Awake() {
		isChanged = false;
		
		labelVersion = GameObject.Find("LabelVersion").GetComponent<UILabel>();
		labelVersion.text = string.Format("Ver. {0}", AppConst.AppVersion);
	}
	
	private void Start() {
	}
	
	private void Update() {
	}
	
	
	public void OnClickBtnHowToPlay() {
		if (isChanged) {
			return;
		} else {
			isChanged = true;
		}
		
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		AppManager.ChangeScene(AppConst.SceneNameHowToPlay);

		// Google Analytics.
		GoogleAnalytics.TrackPageView("/button/help/howto", false);
	}

	
	public void OnClickBtnSettings() {
		if (isChanged) {
			return;
		} else {
			isChanged = true;
		}
		
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		AppManager.ChangeScene(AppConst.SceneNameSettings);

		// Google Analytics.
		GoogleAnalytics.TrackPageView("/button/help/config", false);
	}

	
	/// <summary>
	/// This checks isChanged but never sets it, so the page can be opened more than once and the
	/// scene buttons still work afterward.
	/// </summary>
	public void OnClickBtnFanPage() {
		if (isChanged) {
			return;
		}
		
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		AppManager.OpenURL("http://fanpage.example/");

		// Google Analytics.
		GoogleAnalytics.TrackPageView("/button/help/fan_help", false);
	}
	
	public void OnClickBtnTermsPage() {
		if (isChanged) {
			return;
		} else {
			isChanged = true;
		}
		
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		AppManager.ChangeScene(AppConst.SceneNameTerms);

		// Google Analytics.
		GoogleAnalytics.TrackPageView("/button/help/terms", false);
}
}
