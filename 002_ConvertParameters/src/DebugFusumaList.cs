/*
 * Debug-only IMGUI panel for quick game-state changes. Row one grants happy or catch points, wipes
 * save data and returns to the title, unloads unused assets or forces a garbage collection. Row
 * two completes every room and doubles or resets the debug app speed. Awake disables the component
 * outside debug mode, and OnGUI checks the mode again.
 */
using UnityEngine;
using RoomID = RoomData.RoomID;

public class DebugFusumaList : MonoBehaviour {

	void Awake()
	{
		if (DebugManager.IsDebug() == false)
		{
			enabled = false;
			return;
		}
	}
	
	// Use this for initialization
	void Start () {
	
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
		
		float height = 30.0f;
		float width = 64.0f;

		float baseX = 15.0f;
		float baseY = 15.0f;

		// Buttons sit on a grid at x + (baseX + width) * column and y + (baseY + height) * row.
		// Column 2 starts at 45 + 79 * 2 = 203, and row 1 starts at 215 + 45 = 260.
		float x = 30.0f + baseX;
		float y = 200.0f + baseY;

		if (GUI.Button (new Rect (x, y, width, height), "Get Pt"))
		{
			// In the After area the points go to the second-area counters; otherwise they go to
			// the first-area ones.
			if(AppDataManager.GetArea() == AppDataManager.Area.After){
				AppDataManager.AddHappyPoint2nd(25000, true);
			}else{
				AppDataManager.AddHappyPoint(25000, true);
			}
		}
		if (GUI.Button (new Rect (x+(baseX+width)*1, y, width, height), "Get Nin"))
		{
			if(AppDataManager.GetArea() == AppDataManager.Area.After){
				AppDataManager.AddCatchPoint2nd(5000, true);
			}else{
				AppDataManager.AddCatchPoint(5000, true);
			}
		}
		
		if (GUI.Button (new Rect (x+(baseX+width)*2, y, width, height), "Del all"))
		{
			// The permanent UI object is destroyed before the save data is deleted and the title
			// scene is loaded.
			GameObject.Destroy(UIPermanent.Instance.gameObject);

			AppDataManager.DeleteAllSaveData ();
			Application.LoadLevel(AppConst.SceneNameTitle);
		}
		
		if (GUI.Button (new Rect (x+(baseX+width)*3, y, width, height), "Unload"))
		{
			Resources.UnloadUnusedAssets ();
		}

		if (GUI.Button (new Rect (x+(baseX+width)*4, y, width, height), "GC"))
		{
			System.GC.Collect();
		}

		if (GUI.Button (new Rect (x, y+(baseY+height)*1, width, height), "AllComp"))
		{
			// Room numbers 1 to 9 are cast directly to RoomID, so they must be the enum values of
			// the rooms to mark complete.
			for(int roomNum = 1; roomNum <= 9; ++roomNum)
			{
				RoomID roomID = (RoomID)roomNum;
				
				// おじさん全部撮影済み、ビデオクリア
				foreach (OjisanParameters ojisanParam in Param.ojisan.Values)
				{
					// 出現するおじさんのみ
					if (ojisanParam.id > 54)continue;

					if ( AppDataManager.IsCaughtOjisan(ojisanParam.id) == false )
					{
						AppDataManager.CountUpOjisan(ojisanParam.id);
					}
				}
				
				// Each of the nine rooms is flagged as finished, and the all-complete flag is set
				// after the loop.
				AppDataManager.SetIsFinishedComplete (roomID, true);
			}

			AppDataManager.SetIsAllComplete ( true );
		}
		
		// The label shows the current debug speed, so each press can be seen doubling it.
		if (GUI.Button (new Rect (x+(baseX+width)*1, y+(baseY+height)*1, width, height), "2x ("+AppDataManager.GetDebugAppSpeed()+")"))
		{
			AppDataManager.DoubleDebugAppSpeed ();
		}
		
		if (GUI.Button (new Rect (x+(baseX+width)*2, y+(baseY+height)*1, width, height), "1x"))
		{
			AppDataManager.InitializeDebugAppSpeed ();
		}
	}
}
