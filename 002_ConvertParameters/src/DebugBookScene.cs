/*
 * Debug-only button that marks every ojisan listed in Param as caught, then asks the book scene to
 * redraw. Awake disables the component outside debug mode, and OnGUI checks the mode again before
 * drawing.
 */
using UnityEngine;

public class DebugBookScene : MonoBehaviour {
	public BookScene bookScene;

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
		// RedisplayBook in OnGUI depends on this lookup of the object named "BookScene" having
		// succeeded.
		bookScene = GameObject.Find("BookScene").GetComponent< BookScene >();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		if (DebugManager.IsDebug() == false)
		{
			return;
		}
		
		float height = 25.0f;
		float baseX = 15.0f;
		float baseY = 15.0f;

		float x = 30.0f + baseX;
		float y = 200.0f + baseY;

		if (GUI.Button (new Rect (x, y, 80, height), "Get All"))
		{
			AudioManager.PlaySe(AudioManager.SE.Kabuki);

			foreach (OjisanParameters ojisanParam in Param.ojisan.Values)
			{
				// Only ids not yet caught are counted up, so pressing the button again leaves
				// caught entries alone.
				if ( AppDataManager.IsCaughtOjisan(ojisanParam.id) == false )
				{
					AppDataManager.CountUpOjisan(ojisanParam.id);
				}
			}

			bookScene.RedisplayBook();
		}
		
	}
}
