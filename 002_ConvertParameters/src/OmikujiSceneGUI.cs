/*
 * The first next-button click plays a sound and opens the second list scene if the stored area is
 * After, otherwise the first; later clicks are ignored.
 */
using UnityEngine;



public class OmikujiSceneGUI : MonoBehaviour {
	public bool isChanged;

	private void Awake() {
		isChanged = false;
	}
	
	private void Start() {
	}
	
	private void Update() {
	}
	
	public void OnClickBtnNext() {
		if (!isChanged) {
			isChanged = true;
			AudioManager.PlaySe(AudioManager.SE.Decide);
			
			if (AppDataManager.GetArea() == AppDataManager.Area.After) {
				AppManager.ChangeScene(AppConst.SceneNameFusumaList2);
			} else {
				AppManager.ChangeScene(AppConst.SceneNameFusumaList);
			}
		}
	}
}
