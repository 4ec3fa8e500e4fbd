/*
 * Handles the clicks of the completion scene and turns them into saved progress and scene changes,
 * working on the CompleteScene found in Awake. On its first Update it registers its own game
 * object and the OK and Yes method names with DialogManager, so the result dialog opened by
 * OpenDialog calls back into OnClickBtnDialogOK, which starts CompleteScene.CompleteOjisanLoop.
 * The big hand click marks the room finished, checks whether every room of the area is finished,
 * plays the room's voice, and then either fades into the ending or returns to the room scene. The
 * ending touch records the ending and goes to the title scene, and isChanged and isChangedEnding
 * make each of these two clicks act once.
 */
using UnityEngine;
using System;

public class CompleteSceneGUI : MonoBehaviour {

	public enum DialogType{
		None,
		ResultCompleteRoom,
	}

	public CompleteScene completeScene;
	public bool isStart;
	public bool isChanged;
	public bool isChangedEnding;
	
	public DialogType nowDialogType = DialogType.None;
	
	void Awake () {
		completeScene = GameObject.Find("CompleteScene").GetComponent<CompleteScene>();
		isStart = false;
		isChanged = false;
		isChangedEnding = false;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!isStart)
		{
			isStart = true;
			DialogManager.SetReceiver(gameObject);
			DialogManager.SetCallWhenClickYes(AppConst.MethodNameOnClickBtnDialogYes);
			DialogManager.SetCallWhenClickOK(AppConst.MethodNameOnClickBtnDialogOK);
		}
	}
	
	/// <summary>
	/// Opens the dialog and remembers its type; for the room result it shows only the OK button and
	/// a text that inserts the room's name, with one wording for the After area and another for
	/// other areas.
	/// </summary>
	public void OpenDialog(DialogType dialogType)
	{
		DialogManager.OpenDialog();
		
		nowDialogType = dialogType;
		switch( dialogType )
		{
			case DialogType.ResultCompleteRoom:
				DialogManager.EnableBtnDialogOK();

					if(AppDataManager.GetArea() == AppDataManager.Area.After )
					{
						DialogManager.SetText(string.Format("\r\n\r\n{0}のふすまの\r\n妖精おじさんミニを\r\nすべて集めました。", RoomData.GetName(completeScene.roomID)));
					}else{
						DialogManager.SetText(string.Format("\r\n\r\n{0}のふすまの\r\n妖精おじさんを\r\nすべて集めました。", RoomData.GetName(completeScene.roomID)));
					}

				AudioManager.PlaySe(AudioManager.SE.TouchTitle);
				break;
		
		}
	}
	
	public void OnClickBtnDialogYes()
	{
		switch( nowDialogType )
		{
		}
	}
	
	/// <summary>
	/// Acts only in the room path; in the ending path an OK click does nothing here.
	/// </summary>
	public void OnClickBtnDialogOK()
	{
		switch( completeScene.completeType )
		{
		case CompleteScene.CompleteType.CompleteRoom:
			StartCoroutine(completeScene.CompleteOjisanLoop());
			break;
		}
	}
	
	/// <summary>
	/// Routes the big hand click by area: the After area uses the second set of rooms and flags,
	/// other areas the first.
	/// </summary>
	public void OnClickBtnBigHand()
	{

		if( AppDataManager.GetArea() == AppDataManager.Area.After )
		{
			ClickBtnBigHand2nd();
		}else{
			ClickBtnBigHand();
		}
		
	}
	
	public void ClickBtnBigHand()
	{
		// Only the first click goes through, so a double tap can't record completion or change
		// scene twice.
		if(!isChanged)
		{
			isChanged = true;
		}else{
			return;
		}
		
		// Checked before the flag is set, so the page view is sent only the first time this room
		// is completed.
		if(!AppDataManager.IsFinishedComplete(completeScene.roomID))
		{
			GoogleAnalytics.TrackPageView("/complete/book_comp" + (int)completeScene.roomID, false);
		}
		
		AppDataManager.SetIsFinishedComplete(completeScene.roomID, true);

		bool isFinished = false;
		
		#region 博物館クリア確認
		// The check, voice and scene change below run only when GetArea() returns 1; for another
		// value the method ends after saving the room as finished.
		if( AppDataManager.GetArea() == 1 )
		{
			// Scans every RoomID except RoomNull and the nine listed rooms named with 2;
			// isFinished ends true only if each scanned room is finished, and the first unfinished
			// room stops the scan with it false.
			foreach (RoomData.RoomID room in Enum.GetValues(typeof(RoomData.RoomID)))
			{
		        if (room == RoomData.RoomID.RoomNull) continue;
				if (room == RoomData.RoomID.Plant2) continue;
				if (room == RoomData.RoomID.Health2) continue;
				if (room == RoomData.RoomID.Love2) continue;
				if (room == RoomData.RoomID.Learning2) continue;
				if (room == RoomData.RoomID.Work2) continue;
				if (room == RoomData.RoomID.Animal2) continue;
				if (room == RoomData.RoomID.Sickness2) continue;
				if (room == RoomData.RoomID.Safety2) continue;
				if (room == RoomData.RoomID.Premiere2) continue;
				//全部屋の中に、一つでもクリアしていない部屋が見つかったら
				//ループを止めて次の処理に進む。
				if (AppDataManager.IsFinishedComplete(room))
				{
					isFinished = true;
				}else{
					isFinished = false;
					break;
				}
			}
			
			if (isFinished)
			{
				//博物館クリアを完了にする。
				AppDataManager.SetIsAllComplete(true);
			}

			switch( completeScene.roomID )
			{
			case RoomData.RoomID.Plant:
				AudioManager.PlaySe(AudioManager.SE.vc1);
				break;
			case RoomData.RoomID.Health:
				AudioManager.PlaySe(AudioManager.SE.vc10);
				break;
			case RoomData.RoomID.Love:
				AudioManager.PlaySe(AudioManager.SE.vc2);
				break;
			case RoomData.RoomID.Learning:
				AudioManager.PlaySe(AudioManager.SE.vc3);
				break;
			case RoomData.RoomID.Work:
				AudioManager.PlaySe(AudioManager.SE.vc13);
				break;
			case RoomData.RoomID.Animal:
				AudioManager.PlaySe(AudioManager.SE.vc8);
				break;
			case RoomData.RoomID.Sickness:
				AudioManager.PlaySe(AudioManager.SE.vc6);
				break;
			case RoomData.RoomID.Safety:
				AudioManager.PlaySe(AudioManager.SE.vc11);
				break;
			case RoomData.RoomID.Premiere:
				AudioManager.PlaySe(AudioManager.SE.vc14);
				break;
			}			

			// Endingシーンへ
			if (AppDataManager.IsAllComplete() && !AppDataManager.IsFinishedEnding())
			{
				// The ending starts only while IsFinishedEnding is false; otherwise completing the
				// last room returns to the room scene. The callback switches completeType, hides
				// the complete-room group and starts EndingLoop on this component, so the
				// coroutine belongs to this object.
				AppManager.FadeOutAndIn(false, () => {
					completeScene.completeType = CompleteScene.CompleteType.Ending;
					completeScene.completeRoom.gameObject.SetActiveRecursively( false );
					StartCoroutine(completeScene.EndingLoop());
				});
			}else{
				AppManager.ChangeScene(AppConst.SceneNameRoom);
			}
		}
		#endregion
		
	}
	
	public void ClickBtnBigHand2nd()
	{
		if(!isChanged)
		{
			isChanged = true;
		}else{
			return;
		}
		
		if(!AppDataManager.IsFinishedComplete(completeScene.roomID))
		{
			GoogleAnalytics.TrackPageView("/complete/book_comp" + (int)completeScene.roomID, false);
		}
		
		AppDataManager.SetIsFinishedComplete(completeScene.roomID, true);
		// Second-area voices reuse the first area's clips, played at pitch 1.7.
		float pitch = 1.7f;
		
		bool isFinished = false;
		// Same scan as in ClickBtnBigHand, over the rooms named with 2 instead, and it sets the
		// second all-complete flag.
		foreach (RoomData.RoomID room in Enum.GetValues(typeof(RoomData.RoomID)))
		{
	        if (room == RoomData.RoomID.RoomNull) continue;
			if (room == RoomData.RoomID.Plant) continue;
			if (room == RoomData.RoomID.Health) continue;
			if (room == RoomData.RoomID.Love) continue;
			if (room == RoomData.RoomID.Learning) continue;
			if (room == RoomData.RoomID.Work) continue;
			if (room == RoomData.RoomID.Animal) continue;
			if (room == RoomData.RoomID.Sickness) continue;
			if (room == RoomData.RoomID.Safety) continue;
			if (room == RoomData.RoomID.Premiere) continue;
			//全部屋の中に、一つでもクリアしていない部屋が見つかったら
			//ループを止めて次の処理に進む。
			if (AppDataManager.IsFinishedComplete(room))
			{
				isFinished = true;
			}else{
				isFinished = false;
				break;
			}
		}
		
		if (isFinished)
		{
			//博物館クリアを完了にする。
			AppDataManager.SetIsAllComplete2nd(true);
		}

		switch( completeScene.roomID )
		{
		case RoomData.RoomID.Plant2:
			AudioManager.PlaySePitch(AudioManager.SE.vc1, pitch);
			break;
		case RoomData.RoomID.Health2:
			AudioManager.PlaySePitch(AudioManager.SE.vc10, pitch);
			break;
		case RoomData.RoomID.Love2:
			AudioManager.PlaySePitch(AudioManager.SE.vc2, pitch);
			break;
		case RoomData.RoomID.Learning2:
			AudioManager.PlaySePitch(AudioManager.SE.vc3, pitch);
			break;
		case RoomData.RoomID.Work2:
			AudioManager.PlaySePitch(AudioManager.SE.vc13, pitch);
			break;
		case RoomData.RoomID.Animal2:
			AudioManager.PlaySePitch(AudioManager.SE.vc8, pitch);
			break;
		case RoomData.RoomID.Sickness2:
			AudioManager.PlaySePitch(AudioManager.SE.vc6, pitch);
			break;
		case RoomData.RoomID.Safety2:
			AudioManager.PlaySePitch(AudioManager.SE.vc11, pitch);
			break;
		case RoomData.RoomID.Premiere2:
			AudioManager.PlaySePitch(AudioManager.SE.vc14, pitch);
			break;
		}
		
		
		// Same branch as in ClickBtnBigHand, using the second-area ending flags.
		if( AppDataManager.IsAllComplete2nd() && !AppDataManager.IsFinishedEnding2nd() )
		{
			AppManager.FadeOutAndIn(false, () => {
				completeScene.completeType = CompleteScene.CompleteType.Ending;
				completeScene.completeRoom.gameObject.SetActiveRecursively( false );
				StartCoroutine(completeScene.EndingLoop());
			});
		}else{
			AppManager.ChangeScene(AppConst.SceneNameRoom);
		}
	}
	
	public void OnClickBtnEndingTouch()
	{

		// Acts on the first touch only.
		if(!isChangedEnding )
		{
			isChangedEnding = true;
		}else{
			return;
		}
		

		// Area 1 records the first ending, with a page view only the first time, sets the
		// second-area tutorial to Title1 and marks the second area as started; other areas record
		// the second ending and play the same voice at pitch 1.7. Both branches then go to the
		// title scene.
		if( AppDataManager.GetArea() == 1 )
		{
			if(!AppDataManager.IsFinishedEnding())
			{
				GoogleAnalytics.TrackPageView("/complete/book_all_comp", false);
			}
			AppDataManager.SetIsFinishedEnding(true);
			
			AppDataManager.SetTutorialProgress2nd(TutorialManager.Tutorial2nd.Title1);

			AudioManager.PlaySe(AudioManager.SE.vc12);
			
			AppDataManager.SetIsAppStarted2nd(true);
		}else{
			if(!AppDataManager.IsFinishedEnding2nd())
			{
				GoogleAnalytics.TrackPageView("/complete/book_all_comp_2nd", false);
			}
			AppDataManager.SetIsFinishedEnding2nd(true);
			
			AudioManager.PlaySePitch(AudioManager.SE.vc12, 1.7f);
		}
		
		AppManager.ChangeScene(AppConst.SceneNameTitle);
	}
}
