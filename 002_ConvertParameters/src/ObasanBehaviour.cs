/*
 * Controls one obasan in a room. Initialize ties it to a room entry and starts its looping clip.
 * Attack lowers health and either shakes it or catches it. CatchObasan records the catch, drops it
 * from the room and plays a spinning exit. Both coroutines are started and stopped by name, so
 * stopping a running shake before restarting it keeps only one shake active. Awake sets every
 * tuning value, overwriting any inspector values.
 */
using UnityEngine;
using System.Collections;

public class ObasanBehaviour : MonoBehaviour {

	/// <summary>
	/// Each value must equal its coroutine method's name, because StartCoroutine and StopCoroutine
	/// look the method up by this string.
	/// </summary>
	public const string CoroutineShakeLoop = "ShakeLoop";
	public const string CoroutineExitLoop  = "ExitLoop";

	public int							roomOjisanID;
	public ObasanData.ObasanID			obasanID;
	public bool							isCaught;
	public int							health;
	public float						defLocalX;
	public RoomScene					roomScene;
	public MovieClipBehaviour			mcb;
	public float						waitShake;
	public float						timeShake;
	public float						shakeXRate;
	public float						shakeFrequencyRate;
	public float						waitExit;
	public float						timeExit;
	public float						exitRotationRate;
	public float						exitMoveX;		
	public float						exitMoveY;
	public float						exitObasanAddY;

	void Awake(){
		isCaught			= false;
		waitShake			= 0.03f;
		timeShake			= 1.0f;
		shakeXRate			= 25.0f;
		shakeFrequencyRate	= 55.0f;
		waitExit			= 0.03f;
		timeExit			= 4.0f;
		exitRotationRate	= 1440.0f;
		exitMoveX			= 10.0f;
		exitMoveY			= 12.5f;
		exitObasanAddY		= -0.5f;
	}

	// Use this for initialization
	void Start () {
		health = AppConst.ObasanHealth;
		if (roomScene == null)
			roomScene = GameObject.Find ("RoomScene").GetComponent<RoomScene> ();

		// This rest position is taken once here, and ShakeLoop always returns the obasan to it.
		defLocalX = this.transform.localPosition.x; 
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Initialize(int roomOjisanID, ObasanData.ObasanID obasanID){
		if (roomScene == null) {
			roomScene = GameObject.Find ("RoomScene").GetComponent<RoomScene> ();
		}

		this.roomOjisanID	= roomOjisanID;
		this.obasanID		= obasanID;

		// MCを部屋用のシンボルでループ再生する
		mcb = GetComponent<MovieClipBehaviour>();
		mcb.setUri(MovieClipBehaviourUtil.GetUri(roomScene.roomID, MovieClipBehaviourUtil.GetSymbolNameObasan()));
		mcb.loop = true;
		mcb.Awake();
	}

	public void Attack(int damage = 1){

		health -= damage;
		// Health is clamped at zero, so with health 1 and damage 3 it becomes 0 and the obasan is
		// caught.
		if (health < 0){
			health = 0;
		}

		if (health <= 0){
			AudioManager.PlaySe(AudioManager.SE.vc209);
			CatchObasan();
		}else{
			AudioManager.PlaySe (AudioManager.SE.vc208);
			StopCoroutine (CoroutineShakeLoop);
			StartCoroutine (CoroutineShakeLoop);
		}

	}

	public void CatchObasan(){
		// 捕獲済み処理
		if (isCaught) {
			return;
		}
		isCaught = true;
		GoogleAnalytics.TrackPageView ("/obasan/get/get_obasan_fusuma" + ( int )roomScene.roomID, false);

		// おばさんを捕獲した時間を記録
		AppDataManager.SetLastRemoveObasanTimestamp (roomScene.roomID, TimeManager.GetTimestamp ());

		// フスマの放置時間リセット
		roomScene.ClearElapsedFusuma ();

		// あたり判定をなくす
		GetComponent<BoxCollider>().enabled = false;
		roomScene.DeleteRoomObasan (roomOjisanID);

		// 振るのを停止
		StopCoroutine (CoroutineShakeLoop);
		// 退散演出を開始
		StartCoroutine (CoroutineExitLoop);
	}

	/// <summary>
	/// This removes and destroys the object at once, with no exit animation.
	/// </summary>
	public void OnCatch(){
		roomScene.DeleteRoomObasan (roomOjisanID);

		// MC終了
		GameObject.Destroy (this.gameObject);
	}

	public IEnumerator ExitLoop(){
		float stopTime = Time.time + timeExit;

		// MC内のおばさんを動かす
		bool isMoveRight = false;
		// The obasan flies away from the world x origin: at x 0 or to its right it moves right,
		// otherwise left.
		if (this.transform.position.x >= 0) {
			isMoveRight = true;
		} else {
			isMoveRight = false;
		}
			
		// おばさん移動先
		float moveX		= this.transform.localPosition.x;
		moveX += isMoveRight ? exitMoveX : -exitMoveX;
		float moveY		= this.transform.localPosition.y + exitMoveY;

		// 親オブジェクト作成
		Transform obasanRoot = new GameObject().transform;
		obasanRoot.name = "obasanRoot";
		obasanRoot.parent = transform.parent;
		obasanRoot.localPosition = Vector3.zero;

		CSTransform.SetParentStay (transform, obasanRoot);
		// Lowering the obasan by exitObasanAddY and raising the root by the same amount leaves it
		// where it was. The root then spins it around a point 0.5 above its origin when
		// exitObasanAddY is -0.5.
		CSTransform.SetLocalY (transform, transform.localPosition.y + exitObasanAddY);
		CSTransform.SetLocalY (obasanRoot, obasanRoot.localPosition.y - exitObasanAddY);
		CSTransform.SetLocalZ (obasanRoot, -5);

		Vector3 fromMovePosi = obasanRoot.localPosition;
		Vector3 toMovePosi = new Vector3 (moveX, moveY, obasanRoot.localPosition.z);

		while (true) {
			// 終了
			if (Time.time >= stopTime) {
				break;
			}

			// おばさんを上下左右に移動
			float lerpRate = (timeExit - (stopTime - Time.time)) / timeExit;
			Vector3 movePosi = Vector3.Lerp (fromMovePosi, toMovePosi, lerpRate);
			obasanRoot.localPosition = movePosi;

			// おばさんをくるくる回転
			float rotationZ = Time.time * exitRotationRate % 360;
			if (isMoveRight) {
				rotationZ = 360 - rotationZ;
			}
			CSTransform.SetLocalRotationZ (obasanRoot, rotationZ);

			yield return new WaitForSeconds (waitExit);
		}

		// Destroying the root also destroys the obasan, which is now its child.
		GameObject.Destroy (obasanRoot.gameObject);

		yield return null;
	}

	public IEnumerator ShakeLoop(){
		// おばさんのローカル座標を初期化
		CSTransform.SetLocalX (this.transform, defLocalX);

		float stopTime = Time.time + timeShake;

		while (true) {
			// シェイク終了
			if (Time.time >= stopTime) {
				break;
			}

			// 振れ幅を計算
			float x = Mathf.Sin (Time.time * shakeFrequencyRate) / shakeXRate + defLocalX;

			// おばさんでシェイク
			CSTransform.SetLocalX (this.transform, x);

			yield return new WaitForSeconds (waitShake);
		} 

		// おばさんのローカル座標を初期化
		CSTransform.SetLocalX (this.transform, defLocalX);

		yield return null;
	}
}
