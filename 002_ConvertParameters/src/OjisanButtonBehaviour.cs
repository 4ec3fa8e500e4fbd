/*
 * Attached to each ojisan button on a book page: it holds the button's ID and, on click, advances
 * the tutorial, then checks that the page is centred and the entry is caught. It hides the NEW
 * badge where needed and asks BookSceneGUI to open the detail.
 */
using UnityEngine;

public class OjisanButtonBehaviour : MonoBehaviour {
	
	// 表示格納用（1から始まる）
	public int buttonOjisan;

	// 妖精図鑑 
	public GameObject	ObjbookSceneGUI;
	/// <summary>
	/// Resolved in Start from ObjbookSceneGUI and used by every click.
	/// </summary>
	private BookSceneGUI bookSceneGUI;

	
	// Use this for initialization
	void Start () {
		// ブックシーンGUIオブジェクトが設定されていないなら何もしない
		if( this.ObjbookSceneGUI == null ) {
			// Without the reference, Start stops here and bookSceneGUI stays unassigned.
			Debug.LogError( "GameObjectが設定されていません" );
			return;
		}
		
		// 図鑑スクリプトを取得
		this.bookSceneGUI = ObjbookSceneGUI.GetComponent<BookSceneGUI>();		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/**
	 * 表示妖精の設定
	 */
	public void	SetButtonOjisan( int ojisanID ) 
	{
		// 妖精番号を格納
		this.buttonOjisan = ojisanID;
	}
	
	/**
	 * 妖精ボタンのＣＬＩＣＫ
	 */
	public void OnClickOjisanButton()
	{
		// チュートリアルの処理
		TutorialManager.NextStepTutorialByEvent (TutorialManager.Event.OjisanDetail );

		// ブック画面が設定されていなかったら何もしない
		if( this.ObjbookSceneGUI == null ) {
			return;
		}

		// 現在にいない妖精の場合、詳細出さない
		if (! this.bookSceneGUI.IsOnCenterPage()) {
			return;
		}

		// まだ捕まえていない妖精なら捕まえられないSEを鳴らして返す。
		if (!AppDataManager.IsCaughtOjisan (this.buttonOjisan)) {
			// Uncaught entries play the cancel sound and open nothing.
			AudioManager.PlaySe( AudioManager.SE.Cancel );			
			return;
		}

		// ミニ妖精なら
		if (this.buttonOjisan <= 54 && AppDataManager.IsCaughtOjisan (this.buttonOjisan + 54)) {

			// 見ていない妖精ミニならば、「NEW」表示をやめ、見たことにする
			if (OjisanData.IsNewOjisan ( this.buttonOjisan + 54 )) {
				// When the ID + 54 pair is caught, its new status decides the badge. Otherwise the
				// button's own ID is checked below.
				UISprite imageNewOjisan = transform.Find ("ImageNewOjisan").GetComponent<UISprite> ();
				imageNewOjisan.enabled = false;
			}

			// 本物妖精なら
		} else {

			// 見ていない妖精ならば、「NEW」表示をやめ、見たことにする
			if (OjisanData.IsNewOjisan (this.buttonOjisan)) {
				UISprite imageNewOjisan = transform.Find ("ImageNewOjisan").GetComponent<UISprite> ();
				imageNewOjisan.enabled = false;
			}
		}
		
		// 図鑑詳細を表示するために、渡す
		this.bookSceneGUI.ViewOjisanDetail (this.buttonOjisan);

	}
}
