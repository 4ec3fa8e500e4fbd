using UnityEngine;

/// <summary>
/// Debug button that marks the tutorial complete and reloads the current scene.
/// </summary>
public class DebugTutorial : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{
		if(!DebugManager.IsDebug()){
			enabled = false;
			return;
		}
	}

	// Use this for initialization
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// OnGUI
	/// </summary>
	void OnGUI()
	{
		if(!DebugManager.IsDebug()){
			return;
		}

		float buttonH	= 40.0f;
		float buttonW	= 60.0f;

		// Shows the current tutorial progress number, or "Fin." once it is complete.
		string btnStr	= "(" + ((int)AppDataManager.GetTutorialProgress()).ToString() + ")skip";

		if(AppDataManager.IsCompleteTutorial()){
			btnStr	= "Fin.";
		}

		if(GUI.Button(new Rect(Screen.width - buttonW, 0, buttonW, buttonH), btnStr)){
	
			AudioManager.PlaySe(AudioManager.SE.vc208);

			AppDataManager.SetIsCompleteTutorial(true);

			// The permanent UI is destroyed before reload so the reloaded scene can create it
			// anew.
			Destroy(UIPermanent.Instance.gameObject);

			Application.LoadLevel(Application.loadedLevelName); 
		}
	}
}
