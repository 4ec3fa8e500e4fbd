/*
 * Shows a six-step how-to-play guide made of a row of step buttons, whose sprites mark the current
 * step, and one window image that shows that step's page. Every step change goes through
 * ChangeStep, which updates nowStep and the button sprites. It then either swaps the window image
 * at once or starts FadeHowTo, which fades out, swaps the image through SetHowToWindow and fades
 * back in. Clicking the window moves to the next step, and on the last step it returns to help,
 * guarded by isChanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class HowToPlaySceneGUI : MonoBehaviour {
	public const int MaxStep = 6;
	
	// シーン遷移前のクリック等冗長アクション防止.
	// 多段シーンのとき、2重でシーン遷移イベントが流れると、
	// 意図しないシーンに遷移したりするので、
	// このフラグが真の時には、シーン遷移しないように制御する.
	public bool isChanged;
	
	// 現在ステップ(1-6).
	public int nowStep;
	
	
	private UISprite                 howToWindow;
	private Transform                step;
	private Dictionary<int, UISprite> imageSteps;


	// Fade in/out.
	public const string CoroutineFadeHowTo = "FadeHowTo";
	public float waitFade;
	public float timeFade;
	
	
	private void Awake() {
		isChanged = false;
		imageSteps = new Dictionary<int, UISprite>();
		waitFade = 0.01f;
		timeFade = 0.4f;
	}
	
	private void Start() {
		howToWindow = GameObject.Find("BtnHowToWindow").GetComponentInChildren<UISprite>();
		
		step        = GameObject.Find("Step").transform;
		for (int i = 1; i <= MaxStep; i++) {
			UISprite imageStep = step.Find("BtnStep" + i).GetComponentInChildren<UISprite>();
			imageSteps.Add(i, imageStep);
		}
		
		// nowStep starts at 0, which matches no step, so ChangeStep(1) passes its same-step check.
		// The false argument shows step 1 without a fade.
		nowStep = 0;
		ChangeStep(1, false);
	}
	
	private void Update() {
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
	
	// ステップを変更する.
	public void ChangeStep(int stepNum, bool isAnimation = true) {
		// A request for the step already shown does nothing, so no fade restarts. nowStep is set
		// before any fade starts, so FadeHowTo reads the new step when it swaps the image.
		if (stepNum == nowStep) {
			return;
		} else {
			nowStep = stepNum;
		}
		
		for (int i = 1; i <= MaxStep; i++) {
			if (i == stepNum) {
				imageSteps[i].spriteName = string.Format(ResourcesConst.SpriteHowToStepOn, i.ToString());
			} else {
				imageSteps[i].spriteName = string.Format(ResourcesConst.SpriteHowToStepOff, i.ToString());
			}
		}
		
		if (isAnimation) {
			// Stopping by name first keeps quick repeated clicks from running two fades on one
			// window. StopCoroutine with a string only finds coroutines that were started with the
			// same string.
			StopCoroutine(CoroutineFadeHowTo);
			StartCoroutine(CoroutineFadeHowTo);
		} else {
			SetHowToWindow(stepNum);
		}
	}
	
	public void SetHowToWindow(int stepNum) {
		// Steps 1 to 4 use atlas 1, and steps 5 and 6 use atlas 2; for example, step 5 loads atlas
		// 2. The atlas is replaced only when its name differs, and if the load returns null the
		// current atlas is kept.
		int atlasNum = 1;
		if (stepNum > 4) {
			atlasNum = 2;
		} else {
			atlasNum = 1;
		}
		
		GameObject atlasGameobject = Resources.Load(string.Format(ResourcesConst.PathAtlasHowTo, atlasNum.ToString())) as GameObject;
		if (atlasGameobject != null) {
			UIAtlas howToAtlas = atlasGameobject.GetComponent<UIAtlas>();
			
			if (howToWindow.atlas.name != howToAtlas.name) {
				howToWindow.atlas = howToAtlas;
			}
		}
		
		howToWindow.spriteName = string.Format(ResourcesConst.SpriteHowTo, stepNum);
	}
	
	
	public IEnumerator FadeHowTo() {
		float stopTime = Time.time + timeFade;
		howToWindow.alpha = 1.0f;
		// The rate is elapsed time over timeFade. With 0.4 s, at 0.1 s the rate is 0.25, so the
		// fade-out alpha is 0.75.
		while (Time.time < stopTime) {
			// フェードアウト.
			float alphaRate = (timeFade - (stopTime - Time.time)) / timeFade;
			alphaRate = 1.0f - alphaRate;
			howToWindow.alpha = alphaRate;
			
			yield return new WaitForSeconds(waitFade);
		}
		SetHowToWindow(nowStep);
		
		stopTime = Time.time + timeFade;
		while (Time.time < stopTime) {
			// フェードイン.
			float alphaRate = (timeFade - (stopTime - Time.time)) / timeFade;
			howToWindow.alpha = alphaRate;
			
			yield return new WaitForSeconds(waitFade);
		}
		howToWindow.alpha = 1.0f;
		
		yield return null;
	}
	
	
	public void OnClickBtnHowToWindow() {
		if (isChanged) {
			return;
		}
		
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		
		if (nowStep == MaxStep) {
			// シーン遷移中以外.
			if (isChanged) {
				return;
			} else {
				isChanged = true;
			}
			
			AppManager.ChangeScene(AppConst.SceneNameHelp);
		} else {
			ChangeStep(nowStep + 1, true);
		}
	}

	public void OnClickBtnStep1() {
		if (nowStep == 1) {
			return;
		}
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		
		ChangeStep(1, true);
	}
	
	public void OnClickBtnStep2() {
		if (nowStep == 2) {
			return;
		}
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		
		ChangeStep(2, true);
	}
	
	public void OnClickBtnStep3() {
		if (nowStep == 3) {
			return;
		}
		
		AudioManager.PlaySe(AudioManager.SE.Decide);

		ChangeStep(3, true);
	}
	
	public void OnClickBtnStep4() {
		if (nowStep == 4) {
			return;
		}
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		
		ChangeStep(4, true);
	}
	
	public void OnClickBtnStep5() {
		if (nowStep == 5) {
			return;
		}
		
		AudioManager.PlaySe(AudioManager.SE.Decide);
		
		ChangeStep(5, true);
	}
	
	public void OnClickBtnStep6() {
		if (nowStep == 6) {
			return;
		}

		AudioManager.PlaySe(AudioManager.SE.Decide);
		
		ChangeStep(6, true);
	}
}
