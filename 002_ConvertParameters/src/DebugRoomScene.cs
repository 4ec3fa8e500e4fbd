/*
 * Debug-only room tools: a component that disables itself outside debug mode, finds the room scene
 * by name, applies a stored scale to effects and ojisans, and draws on-screen buttons that call
 * straight into RoomScene. The static methods run repeated draws through RoomScene.LotOjisan and
 * RoomScene.IsRareGarantee and write tab- or text-formatted tallies to the log. OnGUI relies on
 * Start having filled roomScene and ojisans, so the scene must contain objects named "RoomScene"
 * and "Ojisans".
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugRoomScene : MonoBehaviour
{
	/// <summary>
	/// Any inspector value is overwritten in Start by a name lookup; every OnGUI button acts
	/// through this reference.
	/// </summary>
	public RoomScene roomScene;
	public Transform ojisans;

	// Use this for initialization
	void Awake()
	{
		// A disabled MonoBehaviour gets no Start, Update or OnGUI calls, so the name lookups below
		// never run outside debug mode.
		if(!DebugManager.IsDebug()){
			enabled = false;
			return;
		}
	}

	void Start()
	{
		// GameObject.Find returns null when no object has this name, so the member access here
		// would throw.
		ojisans	= GameObject.Find("Ojisans").transform;
		roomScene	= GameObject.Find("RoomScene").GetComponent<RoomScene>();

		// Applies the stored debug scale once at startup, so a value saved earlier takes effect
		// without a button press.
		DebugChangeScaleOjisan();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// おじさんのサイズ変更
	/// </summary>
	public void DebugChangeScaleOjisan()
	{
		// The stored debug scale is applied directly; for example, a stored 1.2 sets each effect's
		// local X and Y scale to 1.2, leaving Z as it is.
		float	scaleRate	= 1.0f * AppDataManager.GetDebugScaleOjisan();

		var ojisansGo = GameObject.Find("Ojisans");
		// GetComponentsInChildren without arguments returns only components on active objects, so
		// activating the Ojisans hierarchy first affects what the searches below can find.
		ojisansGo.SetActiveRecursively(true);


		// エフェクトのサイズ調整
		MovieClipBehaviour[] effects = GameObject.Find("Room").GetComponentsInChildren<MovieClipBehaviour>();

		foreach(var effect in effects){

			effect.transform.SetLocalScaleX(scaleRate);
			effect.transform.SetLocalScaleY(scaleRate);
		}

		// ふきだしのサイズ調整
		OjisanBehaviour[] ojisanBehaviours	= GameObject.Find("Room").GetComponentsInChildren<OjisanBehaviour>();

		foreach(var ojisan in ojisanBehaviours){

			// The net result of these two calls is that every ojisan ends with effect None.
			ojisan.ChangeEffect(OjisanBehaviour.OjisanEffect.Shock);
			ojisan.ChangeEffect(OjisanBehaviour.OjisanEffect.None);
		}
	}

	/// <summary>
	/// Runs DebugLotOjisan for 3 times of day × 2 close states × every RoomID except None, with
	/// 10000 draws each, and logs all results together with the elapsed timestamp difference.
	/// </summary>
	public static void DebugLotOjisanAll(bool isOnlyRare = false)
	{
		var start = TimeManager.DoubleGetTimestamp();

		string str = string.Empty;

		bool[] closeFlags = new bool[]{
			true,
			false,
		};

		OjisanData.TimeType[] lotOjisanTimes = new OjisanData.TimeType[]{
			OjisanData.TimeType.Morning,
			OjisanData.TimeType.Daytime,
			OjisanData.TimeType.Night,
		};

		foreach(var lotOjisanTime in lotOjisanTimes){
			foreach(var close in closeFlags){
				foreach(RoomData.RoomID roomID in System.Enum.GetValues(typeof(RoomData.RoomID))){

					if(roomID == RoomData.RoomID.None){
						continue;
					}

					// A newline is added only between blocks, so the log has no leading blank
					// line.
					if(str != string.Empty){
						str += "\n";
					}
					str += DebugLotOjisan(roomID, close, lotOjisanTime, isOnlyRare);
				}
			}
		}

		Debug.Log(str);

		Debug.Log(string.Format("DebugLotOjisanAll time : {0}", (TimeManager.DoubleGetTimestamp() - start)));
	}

	/// <summary>
	/// Calls LotOjisan 10000 times with fixed food Pay and count 1000, tallies the returned ids and
	/// returns one line per id.
	/// </summary>
	public static string DebugLotOjisan(
		  RoomData.RoomID roomID
		, bool isClose
		, OjisanData.TimeType timeType
		, bool isOnlyRare = false
	)
	{
		int lotTestCount	= 10000;
		FoodData.FoodID usedFoodID	= FoodData.FoodID.Pay;
		int usedCount	= 1000;

		string str = string.Empty;

		var scene = GameObject.Find("RoomScene").GetComponent<RoomScene>();

		int lotCount = 0;
		int lotOjisanId;
		Dictionary<int, int> ojisanCounts = new Dictionary<int, int>();

		var ojisanIDList = OjisanData.GetOjisanByRoomID(roomID);

		foreach(var ojisanID in ojisanIDList){
			ojisanCounts[(int)ojisanID] = 0;
		}

		for(int i =0 ; i < lotTestCount ; i++){
			lotCount++;

			lotOjisanId	= scene.LotOjisan(roomID, isClose, timeType, usedFoodID, usedCount, isOnlyRare);

			if(!ojisanCounts.ContainsKey(lotOjisanId)){
				ojisanCounts[lotOjisanId] = 0;
			}

			ojisanCounts[lotOjisanId]++;
		}

		foreach(var ojisanCount in ojisanCounts){

			if(str != string.Empty){
				str += "\n";
			}

			// Placeholder 6 comes first, so each row reads: id, percent, room, open/closed mark,
			// morning/daytime/night mark, hits / total. For example, 2500 hits in 10000 draws
			// prints 25%.
			str += string.Format("{6}\t{5}%\t{0}\t{1}\t{2}\t{3} / {4}"
					, roomID.ToString()
					, isClose ? "閉" : "開"
					, timeType == OjisanData.TimeType.Morning ? "朝" : timeType == OjisanData.TimeType.Daytime ? "昼" : "夜"
					, ojisanCount.Value
					, lotCount
					, ((float)ojisanCount.Value / lotCount) * 100.0f
					, ojisanCount.Key
				);
		}

		return str;
	}

	/// <summary>
	/// Simulates 10000 sequences of 18 draws with 3 rares planned, asking IsRareGarantee at each
	/// 0-based position with the rares drawn so far, and tallies the 1-based positions where a rare
	/// came out.
	/// </summary>
	public static void DebugFoodRareGarantee()
	{
		int lotCount	= 10000;
		int lotNormalCount	= 18;
		int lotRareCount	= 3;
		int drawnRareCount	= 0;

		string str	= string.Empty;
		string lineTail	= string.Empty;

		Dictionary<int, int> rareCounts = new Dictionary<int, int>();

		// Positions 1 to 18 start at zero; positions that stay at zero are skipped when printing.
		for(int i = 0 ; i < lotNormalCount ; i++){

			int rareTime = i + 1;

			rareCounts[rareTime] = 0;
		}

		for(int j = 0 ; j < lotCount ; j++){
			// The rare count restarts for each sequence because IsRareGarantee is given the rares
			// already drawn in the current sequence.
			drawnRareCount	= 0;

			for(int i = 0 ; i < lotNormalCount ; i++){

				if(RoomScene.IsRareGarantee(lotNormalCount, lotRareCount, i, drawnRareCount)){
					drawnRareCount++;

					int rareTime = i + 1;

					if(!rareCounts.ContainsKey(rareTime)){
						rareCounts[rareTime] = 0;
					}

					rareCounts[rareTime]++;
				}
			}

			str	+= lineTail;
		}

		string rateStr	= string.Empty;
		int rareCountSum	= 0;

		// The denominator is the total of all rare hits, so the printed rates add up to 100%. For
		// example, 3000 of 30000 hits at position 18 shows 10%.
		foreach(var rareCount in rareCounts){
			rareCountSum	+= rareCount.Value;
		}

		foreach(var rareCount in rareCounts){

			if(rareCount.Value <= 0){
				continue;
			}

			if(rateStr != string.Empty){
				rateStr	+= "\n";
			}

			rateStr	+= string.Format("rareTime : {0}, rareCount : {1}, rareRate : {2}%", rareCount.Key, rareCount.Value, ((float)rareCount.Value / rareCountSum) * 100.0f);
		}

		// The per-position summary is placed before the accumulated text.
		str = rateStr + "\n" + str;

		Debug.Log(str);
	}

	/// <summary>
	/// DebugRareGarantee
	/// </summary>
	public static void DebugRareGarantee()
	{
		// For each planned size from 4 to 50 with 4 rares, runs one pass of IsRareGarantee and
		// logs how many rares were given, followed by an indented line for each rare showing its
		// 1-based position.
		int lotStartCount	= 4;
		int lotEndCount	= 50;
		int drawnRareCount	= 0;
		int lotRareCount	= 4;

		string str	= string.Empty;
		string lineTail	= string.Empty;

		for(int lotNormalCount = lotStartCount ; lotNormalCount <= lotEndCount ; lotNormalCount++){

			drawnRareCount = 0;
			// Both the count and the detail text are reset per planned size, so each block
			// describes one size only.
			lineTail	= string.Empty;

			for(int i = 0 ; i < lotNormalCount ; i++){

				if(RoomScene.IsRareGarantee(lotNormalCount, lotRareCount, i, drawnRareCount)){
					drawnRareCount++;
					lineTail	+= "\n  ";
					lineTail	+= string.Format("planOjisan : {0}, rareCount : {1}, now : {2}", lotNormalCount, drawnRareCount, i + 1);
				}
			}

			if(str != string.Empty){
				str	+= "\n";
			}
			str	+= string.Format("planOjisan : {0}, rareCount : {1}", lotNormalCount, drawnRareCount);
			str	+= lineTail;
		}

		Debug.Log(str);
	}

	/// <summary>
	/// OnGUI
	/// </summary>
	void OnGUI()
	{
		// Repeats the Awake check, so nothing is drawn while debug mode is off even if the
		// component is enabled.
		if(!DebugManager.IsDebug()){
			return;
		}

		// Buttons are 80×25 with 15 gaps, so column n sits at x = 45 + 95n and row m at y = 215 +
		// 40m; for example, column 3 row 1 is at (330, 255).
		float buttonH	= 25.0f;
		float buttonW	= 80.0f;
		float space		= 15.0f;
		float orgX		= 30.0f;
		float orgY		= 200.0f;
		float x, y;


		////////////////

		if(GUI.Button( new Rect(x = (orgX + space), y = (orgY + space), buttonW, buttonH), "Add : " + ojisans.transform.GetChildCount().ToString())){

			AudioManager.PlaySe(AudioManager.SE.Kabuki);

			// Each click generates five ojisans; the label shows the current child count of
			// Ojisans.
			for(int i = 0 ; i < 5 ; i++){
				roomScene.GenerateOjisan(true, -1);
			}
		}

		string comboStr	= "CLEAR";

		// Shows "CLEAR:n" only for a combo above 1, otherwise "CLEAR:x".
		if(roomScene.comboCounter > 1){
			comboStr	+= ":" + roomScene.comboCounter;
		}
		else{
			comboStr	+= ":x";
		}

		if(GUI.Button( new Rect(x = (orgX + space), y = (orgY + space + ((space + buttonH) * 1)), buttonW, buttonH), comboStr)){
			AudioManager.PlaySe(AudioManager.SE.Ching);
			roomScene.ClearOjisans();
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 1)), y = (orgY + space), buttonW, buttonH), "Close : " + (roomScene.isAutoClose ? "on" : "off"))){
			AudioManager.PlaySe(AudioManager.SE.Puff);
			roomScene.isAutoClose = !roomScene.isAutoClose;
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 2)), y = (orgY + space), buttonW, buttonH), "Empty")){
			AudioManager.PlaySe(AudioManager.SE.Puff);
			RoomScene.EmptyFood(roomScene.roomID, 2);

			// Each click toggles a grid overlay: an existing "testGrids" object is destroyed,
			// otherwise a new one is built.
			var testGridsGo	= GameObject.Find("testGrids");

			if(testGridsGo != null){
				Destroy(testGridsGo);
			}
			else{
				var testGrids	= new GameObject().transform;
				testGrids.name	= "testGrids";
				testGrids.SetParentStay(roomScene.btnFood);

				var btnFoodSprite	= roomScene.btnFoodImage.transform;

				UILabel label	= null;
				{
					// The overlay labels need a font, so it is taken from the dialog's label by
					// briefly opening and closing the dialog.
					DialogManager.OpenDialog();
					label	= GameObject.Find("UIPermanent/PanelDialog").GetComponentInChildren<UILabel>();
					DialogManager.CloseDialog();
				}

				for(int i=0 ; i < roomScene.grids.Length ; i++){

					var testGrid	= new GameObject().transform;
					testGrid.name	= "grid" + i;
					testGrid.SetParentStay(testGrids);
					testGrid.SetX(roomScene.grids[i].x);
					testGrid.SetY(roomScene.grids[i].y);
					testGrid.SetZ(-30);

					// Each cell's background is a copy of the food button image, reskinned to
					// "UI_mask" at alpha 120/255.
					var gridBg	= (Instantiate(btnFoodSprite, Vector3.zero, btnFoodSprite.localRotation) as Transform);
					var bgSpr	= gridBg.GetComponent<UISlicedSprite>();
					bgSpr.spriteName	= "UI_mask";
					bgSpr.alpha	= 120.0f/255.0f;
					gridBg.name	= "gridBG" + i;
					gridBg.SetParentStay(testGrid);

					// Size is splitAddValX × 200 minus 2; for example, 0.5 gives 98.
					gridBg.SetLocalScaleX(roomScene.splitAddValX * 2 * 100.0f - 2.0f);// 幅（ピクセル単位）x高さ（ピクセル単位）を変更
					gridBg.SetLocalScaleY(roomScene.splitAddValY * 2 * 100.0f - 2.0f);// 幅（ピクセル単位）x高さ（ピクセル単位）を変更


					var gridLabel	= new GameObject().transform;
					gridLabel.name	= "label" + i;
					gridLabel.SetParentStay(testGrid);

					var numLabel	= gridLabel.gameObject.AddComponent<UILabel>();
					numLabel.font	= label.font;
					numLabel.text	= i.ToString();

					// Checks run in order, so a grid that is both hidden and food shows blue;
					// black means food inside, yellow means food, and white means neither.
					if(roomScene.IsHiddenGridNum(i)){
						numLabel.color	= Color.blue;
					}
					else if(roomScene.IsFoodInsideGridNum(i)){
						numLabel.color	= Color.black;
					}
					else if(roomScene.IsFoodGridNum(i)){
						numLabel.color	= Color.yellow;
					}
					else{
						numLabel.color	= Color.white;
					}

					gridLabel.SetLocalScaleX(30);
					gridLabel.SetLocalScaleY(30);

				}
			}
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 3)), y = (orgY + space), buttonW, buttonH), "Hungry")){
			foreach(OjisanBehaviour ojisan in roomScene.ojisanDatas.Values){
				if(ojisan == null){
					continue;
				}
				// Sets the action field directly and then picks the next target, rather than going
				// through ChangeAction as Follow and Peep do.
				ojisan.ojisanAction	= OjisanBehaviour.OjisanAction.Hungry;
				ojisan.SetTargetPosiNext();
			}
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 4)), y = (orgY + space), buttonW, buttonH), "　-　")){

			// Lowers the stored scale by 0.1 and reapplies it at once; no lower bound is checked
			// here.
			AppDataManager.AddDebugScaleOjisan(-0.1f);
			DebugChangeScaleOjisan();
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 5)), y = (orgY + space), buttonW, buttonH), "Follow")){
			foreach(OjisanBehaviour ojisan in roomScene.ojisanDatas.Values){
				if(ojisan == null){
					continue;
				}
				// Only ojisans whose Param entry allows following are switched.
				if(!Param.ojisan[ojisan.ojisanID].isCharacterFollow){
					continue;
				}
				ojisan.ChangeAction(OjisanBehaviour.OjisanAction.Follow);
			}
		}

		////

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 1)), y = (orgY + space + ((space + buttonH) * 1)), buttonW, buttonH), "Complete")){
			// Generates one of each ojisan listed for the current room.
			var ojisanIDs	= OjisanData.GetOjisanByRoomID(roomScene.roomID);

			foreach(var ojisanID in ojisanIDs){
				roomScene.GenerateOjisan(true, ojisanID);
			}
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 2)), y = (orgY + space + ((space + buttonH) * 1)), buttonW, buttonH), "Obasan")){

			for(int i=0 ; i<5 ; i++){
				// Five obasans, all stamped with the same current timestamp.
				roomScene.GenerateObasan(TimeManager.GetTimestamp());
			}
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 3)), y = (orgY + space + ((space + buttonH) * 1)), buttonW, buttonH), "Hidden")){

			foreach(OjisanBehaviour ojisan in roomScene.ojisanDatas.Values){
				if(ojisan == null){
					continue;
				}

				ojisan.ojisanAction	= OjisanBehaviour.OjisanAction.Hidden;
				ojisan.SetTargetPosiNext();
			}
		}

		// The label shows the current stored scale, for example "+ (1.1x)".
		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 4)), y = (orgY + space + ((space + buttonH) * 1)), buttonW, buttonH), "　+ (" + AppDataManager.GetDebugScaleOjisan() + "x)　")){

			AppDataManager.AddDebugScaleOjisan(0.1f);
			DebugChangeScaleOjisan();
		}

		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 5)), y = (orgY + space + ((space + buttonH) * 1)), buttonW, buttonH), "Peep")){
			foreach(OjisanBehaviour ojisan in roomScene.ojisanDatas.Values){
				if(ojisan == null){
					continue;
				}
				if(!Param.ojisan[ojisan.ojisanID].isCharacterPeep){
					continue;
				}
				ojisan.ChangeAction(OjisanBehaviour.OjisanAction.Peep);
			}
		}

		// Sits alone at column 0 of the third row and selects the Pay food.
		if(GUI.Button( new Rect(x = (orgX + space + ((space + buttonW) * 0)), y = (orgY + space + ((space + buttonH) * 2)), buttonW, buttonH), "PayCan")){

			roomScene.SelectFood(FoodData.FoodID.Pay);
		}
	}
}
