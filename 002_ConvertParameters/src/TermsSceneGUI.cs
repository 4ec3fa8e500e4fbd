/*
 * The terms scene's only action is its close button, which plays the decide sound and returns to
 * help. isChanged lets only the first click through.
 */
using UnityEngine;



public class TermsSceneGUI : MonoBehaviour {

	// シーン遷移前のクリック等冗長アクション防止.
	// 多段シーンのとき、2重でシーン遷移イベントが流れると、
	// 意図しないシーンに遷移したりするので、
	// このフラグが真の時には、シーン遷移しないように制御する.
	public bool isChanged;


	private void Awake() {
		isChanged = false;
	}

	private void Start() {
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

}
