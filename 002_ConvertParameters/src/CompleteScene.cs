/*
 * Runs the scene shown after a room's collection is completed, either as a room-complete sequence
 * or as the ending. Awake reads the last room and the area from AppDataManager, picks completeType
 * from that area's all-complete flag, caches scene objects by name and hides the RoomOjisans,
 * CompleteRoom and Ending groups. The first Update then opens the result dialog or starts
 * EndingLoop. In the room path, InitializeRoomOjisans lays out the room's ojisan sprites, and
 * CompleteOjisanLoop, started from CompleteSceneGUI after the dialog, grows the big hand and then
 * starts FadeTouch. ExitLoop flies one transform off screen and destroys it, and all these
 * coroutines share the timing fields set in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CompleteScene : MonoBehaviour {

	public enum CompleteType{
		CompleteRoom,
		Ending,
	}
	
	public enum CompleteType2nd{
		CompleteRoom,
		Ending,
	}
	
	/// <summary>
	/// Number of ImageRoomOjisan sprites looked up and positioned; six sprites leave five gaps,
	/// which is why the row width adds margin * 5.
	/// </summary>
	public const int MaxRoomOjisan = 6;
	/// <summary>
	/// Scale applied to each sprite's outer size outside the After area; the After area uses 0.3
	/// instead.
	/// </summary>
	public const float RoomOjisanRate = 0.75f;
	public const float MarginOjisan = 9f;
	public const float MarginOjisan2nd = 40f;
	/// <summary>
	/// Start and end local position and scale of the big hand; CompleteOjisanLoop interpolates
	/// between each start and end pair.
	/// </summary>
	public const float StartXBigHand = 55f;
	public const float StartYBigHand = -95f;
	public const float StartSizeXBigHand = 173f;
	public const float StartSizeYBigHand = 177f;
	public const float EndXBigHand = 31f;
	public const float EndYBigHand = 47f;
	public const float EndSizeXBigHand = 556f;
	public const float EndSizeYBigHand = 569f;
	public const float StartYEndingOjisan = -1100f;
	public const float EndYEndingOjisan = 0f;
	public const string MovieLabelOpenStart = "start";
	public const string MovieLabelOpenEnd = "end";
	
	public RoomData.RoomID roomID;
	public bool isStart;
	/// <summary>
	/// Sum of the scaled widths of the room's sprites, accumulated in InitializeRoomOjisans.
	/// </summary>
	public float totalOjisanWidth;
	public float roomOjisanWidth;
	
	public CompleteSceneGUI completeSceneGUI;
	public UISprite completeBG;

	public Transform roomOjisans;
	public List<UISprite> imageRoomOjisans;
	public List<int> ojisanByRoomID;

	public Transform completeRoom;
	public Transform btnBigHand;
	public BoxCollider boxBtnBigHand;
	public UISprite imageBigHand;
	public UISprite imageCompleteOjisan;
	public UISprite imageTouch;

	public Transform ending;
	public UISprite imageOjisanTemp;
	public Transform btnEndingTouch;
	public BoxCollider boxBtnEndingTouch;
	public UISprite imageEndingTouch;
	public MovieClipBehaviour mcbOjisan;

	public CompleteType completeType;
	public CompleteType2nd completeType2nd;

	/// <summary>
	/// Durations and step waits in seconds for the coroutines; Awake assigns all of them, so values
	/// set in the inspector are overwritten.
	/// </summary>
	public float timeWaitStartScale;
	public float timeBigHandScale;
	public float waitBigHandScale;
	public float timeLookTouch;
	public float timeFadeTouch;
	public float waitFadeTouch;
	public float timeWaitStartEnding;
	public float timeMoveEndingOjisan;
	public float waitMoveEndingOjisan;
	public float shakeXEndingOjisan;
	public float shakeXRateEndingOjisan;
	public float timeWaitOpenOjisan;
	public float timeWaitFlyOjisan;
	public float timeNextFlyOjisan;
	public float timeFlyOjisan;
	public float waitFlyOjisan;
	public float leftXFlyOjisan;
	public float rightXFlyOjisan;
	public float yFlyOjisan;
	public float timeWaitLastFlyOjisan;

	void Awake () {
		roomID = AppDataManager.GetLastRoomID();
		isStart = false;
		
		timeWaitStartScale = 1f;
		timeBigHandScale = 0.75f;
		waitBigHandScale = 0.01f;
		timeLookTouch = 0.5f;
		timeFadeTouch = 0.5f;
		waitFadeTouch = 0.01f;
		timeWaitStartEnding = 1.5f;
		timeMoveEndingOjisan = 2f;
		waitMoveEndingOjisan = 0.01f;
		shakeXEndingOjisan = 20f;
		shakeXRateEndingOjisan = 1000f;
		timeWaitOpenOjisan = 0.5f;
		timeWaitFlyOjisan = 3.5f;
		timeNextFlyOjisan = 0.1f;
		timeFlyOjisan = 1f;
		waitFlyOjisan = 0.01f;
		leftXFlyOjisan = -100f;
		rightXFlyOjisan = 100f;
		yFlyOjisan = 0f;
		timeWaitLastFlyOjisan = 0.5f;
		
		
		// The After area decides between the room result and the ending with the second set of
		// completion flags; other areas use the first set.
		if( AppDataManager.GetArea() == AppDataManager.Area.After )
		{
			if(!AppDataManager.IsAllComplete2nd())
			{
				completeType = CompleteType.CompleteRoom;
			}else{
				completeType = CompleteType.Ending;
			}
		}else{
			if(!AppDataManager.IsAllComplete())
			{
				completeType = CompleteType.CompleteRoom;
			}else{
				completeType = CompleteType.Ending;
			}
		}
		
		completeSceneGUI = GameObject.Find("CompleteSceneGUI").GetComponent<CompleteSceneGUI>();
		completeBG = GameObject.Find("BG").GetComponent<UISprite>();
		
		imageRoomOjisans = new List<UISprite>();
		roomOjisans = GameObject.Find("RoomOjisans").transform;
		// Each of the three groups is hidden once its parts are cached, and is shown later by the
		// step that needs it.
		roomOjisans.gameObject.SetActiveRecursively(false);
		
		
		completeRoom = GameObject.Find("CompleteRoom").transform;
		btnBigHand = completeRoom.Find("BtnBigHand").transform;
		boxBtnBigHand = btnBigHand.GetComponent<BoxCollider>();
		imageBigHand = btnBigHand.Find("ImageBigHand").GetComponent<UISprite>();
		imageCompleteOjisan = completeRoom.Find("ImageCompleteOjisan").GetComponent<UISprite>();
		imageTouch = completeRoom.Find("ImageTouch").GetComponent<UISprite>();
		completeRoom.gameObject.SetActiveRecursively(false);
		

		ending = GameObject.Find("Ending").transform;
		imageOjisanTemp = ending.Find("ImageOjisanTemp").GetComponent<UISprite>();
		btnEndingTouch = ending.Find("BtnEndingTouch").transform;
		boxBtnEndingTouch = btnEndingTouch.gameObject.GetComponent<BoxCollider>();
		imageEndingTouch = btnEndingTouch.Find("ImageEndingTouch").GetComponent<UISprite>();
		mcbOjisan = ending.Find("MCBEndingOjisan").GetComponent<MovieClipBehaviour>();
		ending.gameObject.SetActiveRecursively(false);

		// After-area room IDs are shifted back by 9 so both areas share the room atlases, e.g. an
		// After room whose ID is 12 loads atlas 3; if no atlas loads, the background keeps its
		// current atlas.
		int roomIDOffset = 0;
		if( AppDataManager.GetArea() == AppDataManager.Area.After )
		{
			roomIDOffset = 9;
		}
		GameObject objAtlas = Resources.Load(string.Format(ResourcesConst.PathAtlasRoom, ((int)roomID-roomIDOffset).ToString())) as GameObject;
		if( objAtlas != null )
		{
			UIAtlas atlas = objAtlas.GetComponent<UIAtlas>();
			completeBG.atlas = atlas;
		}
		
		// Only the room path builds the sprite row.
		if( completeType == CompleteType.CompleteRoom )
		{
			InitializeRoomOjisans();
		}

	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The isStart flag makes this run only on the first frame: the room path opens the result
		// dialog, whose OK button leads to CompleteOjisanLoop, and the ending path starts
		// EndingLoop directly.
		if(!isStart)
		{
			isStart = true;
			
			switch( completeType )
			{
			case CompleteType.CompleteRoom:
				completeSceneGUI.OpenDialog(CompleteSceneGUI.DialogType.ResultCompleteRoom);
				break;
			
			case CompleteType.Ending:
				StartCoroutine(EndingLoop());
				break;

			}
			
		}
	}
	
	/// <summary>
	/// Fills the six sprites with the room's ojisan images, scales each to its outer size times the
	/// rate, and centres the row on x = 0.
	/// </summary>
	public void InitializeRoomOjisans()
	{
		ojisanByRoomID = OjisanData.GetOjisanByRoomID(roomID);
		
		for(int i=0; i<MaxRoomOjisan; i++)
		{
			UISprite imageRoomOjisan = roomOjisans.Find("ImageRoomOjisan"+i).GetComponent<UISprite>();
			imageRoomOjisans.Add(imageRoomOjisan);
			
		}
		
		int count=0;
		int ojisan_no = 0;
		float outOjisanRate = RoomOjisanRate;
		foreach(int ojisan in ojisanByRoomID )
		{
			// IDs from 55 up to AppConst.MaxOjisanID reuse the book sprite of ID minus 54, so 55
			// draws sprite 1 and 60 draws sprite 6; lower IDs use their own number.
			if( ojisan >= 55 && ojisan <= AppConst.MaxOjisanID )
			{
				ojisan_no = ojisan - 54;
			}else{
				ojisan_no = ojisan;
			}	
			
			if( AppDataManager.GetArea() == AppDataManager.Area.After )
			{
				outOjisanRate = 0.3f;
			}
			
			imageRoomOjisans[count].spriteName = string.Format(ResourcesConst.SpriteBookCharacter,ojisan_no.ToString());
			
			// Local scale is set to the scaled pixel size, so a 200 by 240 sprite at 0.75 becomes
			// 150 by 180 and adds 150 to totalOjisanWidth.
			float width = CSUISprite.GetOuterWidth(imageRoomOjisans[count]) * outOjisanRate;
			float height = CSUISprite.GetOuterHeight(imageRoomOjisans[count]) * outOjisanRate;
			CSTransform.SetLocalScaleX(imageRoomOjisans[count].transform, width);
			CSTransform.SetLocalScaleY(imageRoomOjisans[count].transform, height);
			totalOjisanWidth += width;
			count++;
		}

		float margin = MarginOjisan;
		if(AppDataManager.GetArea() == AppDataManager.Area.After)
		{
			margin = MarginOjisan2nd;
		}
		// Full row width is the sprites plus five gaps; for example sprites totalling 600 with
		// margin 9 give 645, so the row runs from -322.5 to +322.5.
		roomOjisanWidth = totalOjisanWidth + margin * 5;
		
		float _x;
		_x = -(roomOjisanWidth / 2f);
		
		// Each sprite's x is its left edge: the cursor advances by one margin before every sprite
		// but the first, and by the sprite's scaled width after it.
		for(int i=0; i<MaxRoomOjisan; i++)
		{
			if( i != 0 )
			{
				_x += margin;
			}
			CSTransform.SetLocalX(imageRoomOjisans[i].transform, _x);
			_x += CSUISprite.GetOuterWidth(imageRoomOjisans[i] ) * outOjisanRate;
		}
		
		roomOjisans.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Hides the sprite row, shows the complete-room group and grows the big hand from its start to
	/// its end placement; the button collider stays off until the growth ends, then the touch
	/// prompt appears and blinks.
	/// </summary>
	public IEnumerator CompleteOjisanLoop()
	{
		roomOjisans.gameObject.SetActiveRecursively(false);
		completeRoom.gameObject.SetActiveRecursively(true);
		boxBtnBigHand.enabled = false;
		imageTouch.gameObject.active = false;
		
		Transform tHand = imageBigHand.transform;
		
		Vector3 fromHandSize = new Vector3( StartSizeXBigHand, StartSizeYBigHand, tHand.localScale.z);
		Vector3 toHandSize =  new Vector3( EndSizeXBigHand, EndSizeYBigHand, tHand.localScale.z);
		Vector3 fromHandPosi = new Vector3(StartXBigHand, StartYBigHand, btnBigHand.localPosition.z);
		Vector3 toHandPosi = new Vector3(EndXBigHand, EndYBigHand, btnBigHand.localPosition.z);
		
		tHand.localScale = fromHandSize;
		btnBigHand.localPosition = fromHandPosi;
		
		yield return new WaitForSeconds(timeWaitStartScale);
		
		float stopTime = Time.time + timeBigHandScale;
		while( true )
		{
			if( Time.time >= stopTime )
			{
				break;
			}
			
			// Fraction of the animation elapsed: with 0.75 s in total and 0.45 s left it is 0.4,
			// placing the hand at x = 55 + 0.4 * (31 - 55) = 45.4 and y = -95 + 0.4 * (47 + 95) =
			// -38.2.
			float lerpRate = (timeBigHandScale - (stopTime - Time.time)) / timeBigHandScale;
			Vector3 movePosi = Vector3.Lerp(fromHandPosi, toHandPosi, lerpRate);
			btnBigHand.localPosition = movePosi;
			Vector3 scale = Vector3.Lerp(fromHandSize, toHandSize, lerpRate);
			tHand.localScale = scale;
			yield return new WaitForSeconds(waitBigHandScale);
		}
		
		// The loop stops before the fraction reaches 1, so the end placement is set explicitly;
		// the collider then takes the hand's final scale, so the clickable area matches the
		// enlarged image.
		btnBigHand.localPosition = toHandPosi;
		tHand.localScale = toHandSize;
		boxBtnBigHand.size = toHandSize; 
		boxBtnBigHand.enabled = true;
		
		imageTouch.gameObject.active = true;
		StartCoroutine(FadeTouch(imageTouch));
		
		yield return null;
	}
	
	/// <summary>
	/// Blinks the sprite without end: it shows fully for timeLookTouch, fades out over
	/// timeFadeTouch, fades back in, holds again, and repeats until the coroutine is stopped or its
	/// object is gone.
	/// </summary>
	public IEnumerator FadeTouch(UISprite touch)
	{
		bool isFadeOut = true;
		touch.alpha = 1f;
		yield return new WaitForSeconds(timeLookTouch);
		

		float stopTime = Time.time + timeFadeTouch;

		while( true )
		{
			if( Time.time >= stopTime )
			{
				// At each phase end the alpha is snapped to its target; the hold after a fade-in
				// comes before stopTime is reset, so the hold does not use up the next fade's
				// time.
				if( isFadeOut )
				{
					touch.alpha = 0f;
				}else{
					touch.alpha = 1f;
					yield return new WaitForSeconds(timeLookTouch);
				}
				isFadeOut = !isFadeOut;
				stopTime = Time.time + timeFadeTouch;
			}
			
			// Elapsed fraction of the current phase, inverted while fading out: 0.2 s into a 0.5 s
			// fade-out gives 0.4, so alpha 0.6.
			float alphaRate = (timeFadeTouch - (stopTime - Time.time)) / timeFadeTouch;
			if( isFadeOut )
			{
				alphaRate = 1f - alphaRate;
			}
			touch.alpha = alphaRate;

			yield return new WaitForSeconds(waitFadeTouch);
		}
	}
	
	/// <summary>
	/// Moves tFly off screen over timeFlyOjisan toward the side opposite its world x, turning it
	/// along its path, then destroys its game object.
	/// </summary>
	public IEnumerator ExitLoop(Transform tFly)
	{
		bool isMoveRight;

		if( tFly.position.x >= 0 )
		{
			isMoveRight = false;
		}else{
			isMoveRight = true;
		}
		
		float moveX = tFly.localPosition.x;
		float exitMoveX = 600f;
		float exitMoveY = 800f;
		float exitRandomRateX = 400f;
		float exitRandomRateY = 100f;
		
		// The target is 600 units sideways and 800 up from the local position, each jittered at
		// random by up to 400 and 100; a transform at local (0, 0) with negative world x ends
		// between x 200 and 1000 and y 700 and 900.
		moveX += (isMoveRight ? exitMoveX : -exitMoveX);
		float moveY = tFly.localPosition.y + exitMoveY;
		moveX += Random.Range(-exitRandomRateX, exitRandomRateX);
		moveY += Random.Range(-exitRandomRateY, exitRandomRateY);
		
		Vector3 fromMovePosi = tFly.localPosition;
		Vector3 toMovePosi = new Vector3(moveX, moveY, tFly.localPosition.z);
		
		Vector3 prePosi = fromMovePosi;

		
		float zAngle = 0f;
		float stopTime = Time.time + timeFlyOjisan;
		while( true )
		{
			if( Time.time >= stopTime )
			{
				break;
			}
			
			float lerpRate = (timeFlyOjisan - (stopTime - Time.time)) / timeFlyOjisan;
			Vector3 movePosi = Vector3.Lerp(fromMovePosi, toMovePosi, lerpRate);
			tFly.localPosition = movePosi;
			
			if( prePosi != movePosi )
			{
				// Heading angle in degrees from this step's direction, offset by 90 and scaled by
				// the elapsed fraction, so the tilt grows from none at the start to the full
				// heading near the end; steps with no movement keep the last rotation.
				zAngle = Mathf.Atan2( prePosi.y - movePosi.y, prePosi.x - movePosi.x ) * 180 / Mathf.PI + 90;
				zAngle = zAngle * lerpRate;

				CSTransform.SetLocalRotationZ(tFly, zAngle);
			}

			prePosi = movePosi;
			
			yield return new WaitForSeconds(waitFlyOjisan);
		}
		
		Destroy(tFly.gameObject);
		
		yield return null;
		
	}
}
