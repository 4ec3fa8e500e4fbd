using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CompleteScene : MonoBehaviour {

	/// <summary>
	/// The ending: the big character rises shaking from below the screen, opens, and the room's
	/// characters fly out of it one after another. It ends with the touch button tappable, so
	/// that CompleteSceneGUI.OnClickBtnEndingTouch can finish the ending.
	/// </summary>
	public IEnumerator EndingLoop()
	{
		ending.gameObject.SetActiveRecursively(true);
		// The button cannot be tapped and the hint stays hidden until the last character has
		// flown out.
		boxBtnEndingTouch.enabled = false;
		imageEndingTouch.gameObject.active = false;
		// The template is only copied for each flying character; it is never shown itself.
		imageOjisanTemp.gameObject.active = false;
		
		// The character is held closed on its first frame until it has risen.
		mcbOjisan.gotoAndStopLabel = MovieLabelOpenStart;
		mcbOjisan.loop = false;
		mcbOjisan.Awake();
		
		Transform tOjisan = mcbOjisan.transform;
		
		Vector3 fromOjisanPosi = new Vector3(tOjisan.localPosition.x, StartYEndingOjisan, tOjisan.localPosition.z);
		Vector3 toOjisanPosi = new Vector3(tOjisan.localPosition.x, EndYEndingOjisan, tOjisan.localPosition.z);
		
		// It waits below the screen.
		tOjisan.localPosition = fromOjisanPosi;
		
		yield return new WaitForSeconds(timeWaitStartEnding);
		
		float stopTime = Time.time + timeMoveEndingOjisan;
		while( true )
		{
			if( Time.time >= stopTime )
			{
				break;
			}
			
			float lerpRate = (timeMoveEndingOjisan - (stopTime - Time.time)) / timeMoveEndingOjisan;
			Vector3 movePosi = Vector3.Lerp(fromOjisanPosi, toOjisanPosi, lerpRate);
			// While rising it shakes sideways by up to shakeXEndingOjisan either way.
			movePosi.x += Mathf.Sin(Time.time * shakeXRateEndingOjisan) * shakeXEndingOjisan;
			tOjisan.localPosition = movePosi;
			yield return new WaitForSeconds(waitMoveEndingOjisan);
		}
		
		// The loop exits before the fraction reaches 1, so the end pose is set exactly here,
		// without the shake.
		tOjisan.localPosition = toOjisanPosi;
		
		yield return new WaitForSeconds(timeWaitOpenOjisan);
		
		// 開く
		// The stop label is cleared first; otherwise Awake would pin the clip back on the first
		// frame.
		mcbOjisan.gotoAndStopLabel = string.Empty;
		mcbOjisan.movieClip.gotoAndPlay(MovieLabelOpenStart);
		mcbOjisan.loop = false;
		mcbOjisan.Awake();
		
		yield return new WaitForSeconds(timeWaitFlyOjisan);
		
		// The character stays open on its last frame while the others fly out.
		mcbOjisan.movieClip.gotoAndStop(MovieLabelOpenEnd);
		mcbOjisan.gotoAndStopLabel = MovieLabelOpenEnd;
		mcbOjisan.loop = false;
		mcbOjisan.Awake();
		
		// 部屋のおじさんが飛び出す
		ojisanByRoomID = OjisanData.GetOjisanByRoomID(roomID);
		
		// The flying characters are drawn at the same size as in the room's row.
		float outOjisanRate = RoomOjisanRate;
		if( AppDataManager.GetArea() == AppDataManager.Area.After )
		{
			outOjisanRate = 0.3f;
		}
		
		int count = 0;
		int ojisan_no = 0;
		foreach(int ojisan in ojisanByRoomID )
		{
			// IDs 55 to 108 reuse the sprites of IDs 1 to 54, as in the room's row.
			if( ojisan >= 55 && ojisan <= AppConst.MaxOjisanID )
			{
				ojisan_no = ojisan - 54;
			}else{
				ojisan_no = ojisan;
			}
			
			Transform tFly = Instantiate(imageOjisanTemp.transform) as Transform;
			CSTransform.SetParentStay(tFly, imageOjisanTemp.transform.parent);
			tFly.gameObject.active = true;
			
			UISprite imageFly = tFly.GetComponent<UISprite>();
			imageFly.spriteName = string.Format(ResourcesConst.SpriteBookCharacter,ojisan_no.ToString());
			CSTransform.SetLocalScaleX(tFly, CSUISprite.GetOuterWidth(imageFly) * outOjisanRate);
			CSTransform.SetLocalScaleY(tFly, CSUISprite.GetOuterHeight(imageFly) * outOjisanRate);
			
			// They start on the left and the right by turns; ExitLoop flies each one off to the
			// side opposite its start, and destroys it.
			if( count % 2 == 0 )
			{
				CSTransform.SetLocalX(tFly, leftXFlyOjisan);
			}else{
				CSTransform.SetLocalX(tFly, rightXFlyOjisan);
			}
			CSTransform.SetLocalY(tFly, yFlyOjisan);
			
			StartCoroutine(ExitLoop(tFly));
			count++;
			
			yield return new WaitForSeconds(timeNextFlyOjisan);
		}
		
		yield return new WaitForSeconds(timeWaitLastFlyOjisan);
		
		boxBtnEndingTouch.enabled = true;
		
		imageEndingTouch.gameObject.active = true;
		StartCoroutine(FadeTouch(imageEndingTouch));
		
		yield return null;
	}
}
