/*
 * Lets the player drag two mirrored sliding door panels open. OnDrag records which side is being
 * dragged in a shared static flag. On that side's instance, Update moves the other panel to the
 * negated world X of the dragged one and has RoomScene reset that panel's clip range. When the
 * right panel's local X reaches fusumaOpenX in magnitude, the tutorial advances and
 * RoomScene.OpenFusumaOnMove(100) runs.
 */
using UnityEngine;

public class FusumaGUI : MonoBehaviour
{
	public bool isFusumaRight;
	/// <summary>
	/// Static so both instances read the same value; the instance for the side not being dragged
	/// returns early in Update.
	/// </summary>
	private static bool isDragFusumaRight;
	
	public RoomScene roomScene;
	public Transform fusumaLeft;
	public Transform fusumaRight;
	public UIPanel panelFusumaLeft;
	public UIPanel panelFusumaRight;
	public float fusumaOpenPercentage;	// 閉じ切っている襖の描画中心位置から何％の位置まで開いたと判定するか。%は100を基準にする
	public float fusumaOpenX;			// 閉じ切っている襖の描画中心位置から画面切り替え演出開始に移行する閾値となる描画X軸位置

	void Awake()
	{
		isFusumaRight = gameObject.name == "FusumaRight" ? true : false;
		fusumaOpenPercentage = 90f;
	}

	void Start()
	{
		roomScene	= GameObject.Find("RoomScene").GetComponent<RoomScene>();
		fusumaLeft	= GameObject.Find("PanelFusumaLeft").transform;
		fusumaRight	= GameObject.Find("PanelFusumaRight").transform;
		panelFusumaLeft	= fusumaLeft.GetComponent<UIPanel>();
		panelFusumaRight = fusumaRight.GetComponent<UIPanel>();
		// For example, a fusumaWidth of 400 gives a threshold of 400 * (90 / 100) = 360.
		fusumaOpenX = roomScene.fusumaWidth * (fusumaOpenPercentage / 100f);
	}

	void Update()
	{
		if (isFusumaRight != isDragFusumaRight) {
			return;
		}
		if (fusumaRight.position.x == -fusumaLeft.position.x) {
			return;
		}

		if (isFusumaRight) {
			fusumaLeft.position = new Vector3(-transform.position.x, fusumaLeft.position.y, fusumaLeft.position.z);
			roomScene.ResettingFusumaLeftClipRange();
		} else {
			fusumaRight.position = new Vector3(-transform.position.x, fusumaRight.position.y, fusumaRight.position.z);
			roomScene.ResettingFusumaRightClipRange();
		}

		if (fusumaOpenX <= Mathf.Abs(fusumaRight.localPosition.x)) {
			// チュートリアルで画面移動演出再生中なら何もしない
			if (roomScene.twPosiR != null && roomScene.twPosiR.enabled) {
				return;
			}

			// チュートリアル：次の手順へ
			TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.OpenFusuma);

			roomScene.OpenFusumaOnMove(100);
		}
	}

	/// <summary>
	/// 襖のパネルがドラッグされた時呼ばれる
	/// </summary>
	/// <param name="delta"></param>
	public void OnDrag(Vector2 delta)
	{
		if (isFusumaRight) {
			isDragFusumaRight = true;
		} else {
			isDragFusumaRight = false;
		}
	}
}
