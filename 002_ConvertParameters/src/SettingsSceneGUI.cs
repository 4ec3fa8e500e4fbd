/*
 * Shows and toggles the sound effect and music settings. Start finds both toggle sprites under
 * Config, and RedisplayConfig sets each one to the on or off sprite. Each toggle flips its setting
 * through AudioManager, redraws, plays the decide sound and logs a page view. Close returns to
 * help once, guarded by isChanged.
 */
using UnityEngine;



public class SettingsSceneGUI : MonoBehaviour {

	// シーン遷移前のクリック等冗長アクション防止.
	// 多段シーンのとき、2重でシーン遷移イベントが流れると、
	// 意図しないシーンに遷移したりするので、
	// このフラグが真の時には、シーン遷移しないように制御する.
	public bool isChanged;
	
	
	private Transform config;
	private UISprite  imageBtnConfigSE;
	private UISprite  imageBtnConfigBGM;

	
	private void Awake() {
		isChanged = false;
	}

	private void Start() {
		config           = GameObject.Find("Config").transform;
		imageBtnConfigSE = config.Find("SE/BtnConfigSE").GetComponentInChildren<UISprite>();
		imageBtnConfigBGM = config.Find("BGM/BtnConfigBGM").GetComponentInChildren<UISprite>();
		
		RedisplayConfig();
	}

	private void Update() {
	}
	
	
	private void RedisplayConfig() {
		if (AppDataManager.IsSeEnabled()) {
			imageBtnConfigSE.spriteName = ResourcesConst.SpriteConfigOn;
		} else {
			imageBtnConfigSE.spriteName = ResourcesConst.SpriteConfigOff;
		}
		
		if (AppDataManager.IsBgmEnabled()) {
			imageBtnConfigBGM.spriteName = ResourcesConst.SpriteConfigOn;
		} else {
			imageBtnConfigBGM.spriteName = ResourcesConst.SpriteConfigOff;
		}
	}


	public void OnClickBtnConfigSE() {
		// The new value is the negation of what AppDataManager reports, so each click toggles.
		// RedisplayConfig then reads AppDataManager again to pick the sprite.
		AudioManager.SetSeEnabled(!AppDataManager.IsSeEnabled(), true);

		RedisplayConfig();
		AudioManager.PlaySe(AudioManager.SE.Decide);
		

		// Google Analytics.
		GoogleAnalytics.TrackPageView("/button/help/settings_se", false);
	}
	
	public void OnClickBtnConfigBGM() {
		AudioManager.SetBgmEnabled(!AppDataManager.IsBgmEnabled(), true);

		RedisplayConfig();
		AudioManager.PlaySe(AudioManager.SE.Decide);
		

		// Google Analytics.
		GoogleAnalytics.TrackPageView("/button/help/settings_bgm", false);
	}

	public void OnClickBtnClose() {
		if (isChanged) {
			return;
		} else {
			isChanged = true;
		}
		
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		AppManager.ChangeScene(AppConst.SceneNameHelp);
	}
	
}
