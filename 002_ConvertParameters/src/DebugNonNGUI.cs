/*
 * Debug-only button at the top right that loads the fusuma list scene; Start also initializes
 * AdBannerObserver.
 */
using UnityEngine;

public class DebugNonNGUI : MonoBehaviour
{
    void Awake()
    {
        if (DebugManager.IsDebug() == false)
        {
            enabled = false;
            return;
        }
    }

	// Use this for initialization
	void Start ()
    {
        AdBannerObserver.Initialize ();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

	void OnGUI()
	{
		if (DebugManager.IsDebug() == false)
		{
			return;
		}

		float height = 30.0f;
		float width = 64.0f;
		float offsetX = 15.0f;

		// The left edge is Screen.width - 2 * width - offsetX. On a 960-wide screen that is 960 -
		// 128 - 15 = 817.
		if (GUI.Button (new Rect (Screen.width - width - offsetX - width, 0, width, height), "Fusuma"))
		{
			Application.LoadLevel(AppConst.SceneNameFusumaList);
		}
	}
}
