/*
 * Plays a fortune-draw result. Awake caches each widget by name and hides it. Start picks a random
 * character ID, and OmikujiLoop credits that character's points to both happy point totals and
 * fills the labels from Param.ojisan. The character then fades in, rare ones trigger a particle
 * burst, and the points appear. The points then fade out while the voice plays, the message window
 * opens and the next button becomes clickable. FadeWindowTouch runs alongside and blinks the touch
 * hint without end.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class OmikujiScene : MonoBehaviour {
	public int ojisanID;
	
	public ParticleSystem particleKusudamaPoly;
	public BoxCollider boxBtnNext;
	
	public Transform panelOmikuji;
	public Transform ojisanWindow;
	public UISprite imageOjisan;
	public float imageOjisanDefaultY;
	public float imageOjisanZoomRate;


	public UISprite imageSmile;
	public UISprite imageHappyPoint;

	public UILabel labelOmikujiResult;
	public UILabel labelOjisanName;
	public UILabel labelHappyPoint;
	public UISprite imageWindowTouch;

	public MovieClipBehaviour mcbResultLight;

	// Fade in/out.
	public float timeWaitStart;
	public float timeWaitFadeOjisan;
	public float timeFadeOjisan;
	public float timeResultPoint;
	public float timeLookTouch;
	public float timeFadeTouch;
	public float waitFade;
	
	
	private void Awake() {
		// Fade in/out.
		imageOjisanZoomRate = 2.0f;
		timeWaitStart       = 0.5f;
		timeWaitFadeOjisan  = 0.5f;
		timeFadeOjisan      = 1.5f;
		timeResultPoint     = 1.5f;
		timeLookTouch       = 0.5f;
		timeFadeTouch       = 0.5f;
		waitFade            = 0.01f;
		
		
		particleKusudamaPoly = GameObject.Find("ParticleKusudamaPoly").GetComponent<ParticleSystem>();
		
		panelOmikuji         = GameObject.Find("PanelOmikuji").transform;
		boxBtnNext           = panelOmikuji.Find("BtnNext").GetComponent<BoxCollider>();
		imageOjisan          = panelOmikuji.Find("ImageOjisan").GetComponent<UISprite>();
		// The starting Y is captured here so SetOmikujiOjisanImage can put the image back at it
		// after rescaling.
		imageOjisanDefaultY  = imageOjisan.transform.localPosition.y;
		
		ojisanWindow      = panelOmikuji.Find("OjisanWindow").transform;
		imageSmile        = panelOmikuji.Find("ImageSmile").GetComponent<UISprite>();
		imageHappyPoint   = panelOmikuji.Find("ImageHappyPoint").GetComponent<UISprite>();
		labelHappyPoint   = panelOmikuji.Find("LabelHappyPoint").GetComponent<UILabel>();
		labelHappyPoint.text = string.Empty;
		
		labelOmikujiResult  = ojisanWindow.Find("LabelOmikujiResult").GetComponent<UILabel>();
		labelOmikujiResult.text = string.Empty;
		labelOjisanName     = ojisanWindow.Find("LabelOjisanName").GetComponent<UILabel>();
		labelOjisanName.text = string.Empty;
		imageWindowTouch    = ojisanWindow.Find("ImageWindowTouch").GetComponent<UISprite>();
		
		
		mcbResultLight = panelOmikuji.Find("MCBResultLight").GetComponent<MovieClipBehaviour>();
		
		imageOjisan.enabled = false;
		mcbResultLight.movieClip.visible = false;
		particleKusudamaPoly.gameObject.active = false;
		particleKusudamaPoly.enableEmission = false;
		
		imageSmile.enabled      = false;
		imageHappyPoint.enabled = false;
		labelHappyPoint.enabled = false;
		ojisanWindow.gameObject.SetActiveRecursively(false);
		
		// The next button stays disabled until OmikujiLoop shows the result window.
		boxBtnNext.enabled = false;
}
	
	private void Start() {
		ojisanID = GetOmikujiOjisanID();
		
		StartCoroutine(OmikujiLoop());
	}
	
	private void Update() {
	}
	
	
	public IEnumerator OmikujiLoop() {
		bool isRare = Param.ojisan[ojisanID].isRare;
		
		SetOmikujiOjisanImage(ojisanID);
		
		AppDataManager.AddHappyPoint(Param.ojisan[ojisanID].omikujiPoint, true);
		AppDataManager.AddHappyPoint2nd(Param.ojisan[ojisanID].omikujiPoint, true);
		// Google Analytics.
		GoogleAnalytics.TrackPageView("/login/login_ojisan" + ojisanID, false);
		
		
		labelHappyPoint.text = Param.ojisan[ojisanID].omikujiPoint.ToString();
		labelOjisanName.text = Param.ojisan[ojisanID].name + Param.ojisan[ojisanID].caption;
		labelOmikujiResult.text = Param.ojisan[ojisanID].omikujiMessage;
		
		// Result light.
		mcbResultLight.movieClip.visible = true;
		mcbResultLight.loop = true;
		mcbResultLight.Awake();
		
		// Ojisan.
		yield return new WaitForSeconds(timeWaitFadeOjisan);
		
		imageOjisan.enabled = true;
		imageOjisan.alpha = 0.0f;
		float stopTime = Time.time + timeFadeOjisan;
		// The rate is elapsed time over total time. With timeFadeOjisan at 1.5, alpha is 0.5 at
		// 0.75 s. The loop ends just short of 1, so full alpha is set after it.
		while (Time.time < stopTime) {
			// Fade in.
			float alphaRate = (timeFadeOjisan - (stopTime - Time.time)) / timeFadeOjisan;
			imageOjisan.alpha = alphaRate;

			yield return new WaitForSeconds(waitFade);
		}
		imageOjisan.alpha = 1.0f;
		

		if (isRare) {
			particleKusudamaPoly.gameObject.active = true;
			particleKusudamaPoly.enableEmission = true;
			particleKusudamaPoly.Play();
		}
		
		imageSmile.enabled      = true;
		imageHappyPoint.enabled = true;
		labelHappyPoint.enabled = true;
		yield return new WaitForSeconds(timeResultPoint);
		
		// 行ってきます.
		AudioManager.SE exitBook = (AudioManager.SE)Enum.Parse(typeof(AudioManager.SE), Param.ojisan[ojisanID].vcBook);
		AudioManager.PlaySe(exitBook);

		
		ojisanWindow.gameObject.SetActiveRecursively(true);
		
		boxBtnNext.enabled = true;
		
		// This runs as its own coroutine so the hint keeps blinking after this loop finishes.
		StartCoroutine(FadeWindowTouch());
		
		stopTime = Time.time + timeResultPoint;
		while (Time.time < stopTime) {
			// Fade out.
			float alphaRate = (timeResultPoint - (stopTime - Time.time)) / timeResultPoint;
			alphaRate = 1.0f - alphaRate;
			imageSmile.alpha      = alphaRate;
			imageHappyPoint.alpha = alphaRate;
			labelHappyPoint.alpha = alphaRate;

			yield return new WaitForSeconds(waitFade);
		}
		imageSmile.enabled      = false;
		imageHappyPoint.enabled = false;
		labelHappyPoint.enabled = false;
		
		yield return null;
	}

	
	public IEnumerator FadeWindowTouch() {
		// Each cycle holds the hint fully visible for timeLookTouch, then fades it out and back in
		// over timeFadeTouch each way. isFadeOut flips whenever a fade ends, and the loop never
		// exits on its own.
		bool isFadeOut = true;
		
		imageWindowTouch.alpha = 1.0f;
		yield return new WaitForSeconds(timeLookTouch);
		
		float stopTime = Time.time + timeFadeTouch;
		while (true) {
			if (Time.time >= stopTime) {
				if (isFadeOut) {
					imageWindowTouch.alpha = 0.0f;
				} else {
					imageWindowTouch.alpha = 1.0f;
					yield return new WaitForSeconds(timeLookTouch);
				}
				isFadeOut = !isFadeOut;
				stopTime = Time.time + timeFadeTouch;
			}

			// With timeFadeTouch at 0.5, 0.2 s into a fade gives a rate of 0.4, so alpha is 0.6
			// while fading out and 0.4 while fading in.
			float alphaRate = (timeFadeTouch - (stopTime - Time.time)) / timeFadeTouch;
			if (isFadeOut) {
				alphaRate = 1.0f - alphaRate;
			}
			imageWindowTouch.alpha = alphaRate;

			yield return new WaitForSeconds(waitFade);
		}
	}
	
	
	public int GetOmikujiOjisanID() {
		// Integer Random.Range excludes its upper bound, so adding 1 makes MaxOjisanOmikujiID
		// itself a possible result. Every ID from OjisanFirstID up to it is equally likely.
		return UnityEngine.Random.Range(AppConst.OjisanFirstID, AppConst.MaxOjisanOmikujiID + 1);
	}
	
	public void SetOmikujiOjisanImage(int ojisanID) {
		imageOjisan.spriteName = string.Format(ResourcesConst.SpriteBookCharacter, ojisanID);

		// The sprite's outer size is multiplied by imageOjisanZoomRate. A 100 by 150 sprite at 2.0
		// becomes 200 by 300, and z keeps its old value.
		float width  = imageOjisan.GetAtlasSprite().outer.width * imageOjisanZoomRate;
		float height = imageOjisan.GetAtlasSprite().outer.height * imageOjisanZoomRate;
		float y      = imageOjisanDefaultY;
		imageOjisan.transform.localScale = new Vector3(width, height, imageOjisan.transform.localScale.z);
		imageOjisan.transform.SetLocalY(y);
	}
}
