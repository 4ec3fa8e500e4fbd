/*
 * Builds the ojisan book UI when the scene loads. Awake picks the page count and clones the
 * PageTemp child of ScrollPage/Grid once per page. For each page it clones that page's ButtonTemp
 * once per button slot, fills every button from OjisanData and AppDataManager, and then destroys
 * both templates. The grid is laid out at once and again on the first Update. RedisplayBook later
 * refreshes the same buttons in place by looking them up through the Page and Button names given
 * here, so those names must stay in step.
 */
using UnityEngine;

public class BookScene : MonoBehaviour
{
	/// <summary>
	/// Awake sets this so Update runs one more grid layout; Update clears it, so each setting
	/// triggers exactly one layout.
	/// </summary>
	public bool isRepositionNow;
	public int bookPageNum;

	private void Awake()
	{
		bookPageNum = GetBookPageNum();
		InitializeBook();
		isRepositionNow = true;
	}

	private void Start()
	{
	}

	private void Update()
	{
		// Destroy in Awake takes effect only at the end of that frame, so this second layout runs
		// after the page template is gone.
		if(isRepositionNow)
		{
			isRepositionNow = false;
			Transform objBookBoard = GameObject.Find("ScrollPage/Grid").transform;
			UIGrid componentUIGrid = objBookBoard.GetComponent<UIGrid>();
			componentUIGrid.repositionNow = true;
			componentUIGrid.Reposition();
        }
	}

	public int GetBookPageNum()
	{
		//ふすま記録ページが開放されているかどうかチェック
		if(RoomData.IsUnlockNextPageFusumaList() == true)
		{
			// All AppConst.MaxPageNum pages once the extra record page is unlocked; otherwise only
			// pages 0 to 7 are built.
			return AppConst.MaxPageNum;
		}
		else
		{
			return 8;
		}
	}

	private void InitializeBook()
	{
		Transform objBookBoard = GameObject.Find("ScrollPage/Grid").transform;
		Transform objPageTempBase = objBookBoard.Find("PageTemp").transform;
		Vector3 scalePageTemp = objPageTempBase.localScale;

		for(int i = 0; i < bookPageNum; i++)
		{
			// The clone gets the template's local scale back after re-parenting, because setting
			// parent keeps the world transform and can change the local scale. The name PageN is
			// what RedisplayBook searches for.
			Transform objPageTemp = (Instantiate (objPageTempBase) as Transform);
			objPageTemp.parent = objBookBoard;
			objPageTemp.localScale = scalePageTemp;
			objPageTemp.name = "Page" + i;

			InitializeBookPage(objPageTemp, i);
		}
		Destroy (objPageTempBase.gameObject);

		UIGrid componentUIGrid = objBookBoard.GetComponent<UIGrid>();
		componentUIGrid.repositionNow = true;
		componentUIGrid.Reposition();
	}

	private void InitializeBookPage(Transform page, int pageNum)
	{
		UISprite componentPageBg = page.Find("ImagePageBG").GetComponent<UISprite>();
		// The page index is shifted by one to pick the room, so page 0 uses room value 1 in its
		// background sprite name.
		RoomData.RoomID nowRoomId = (RoomData.RoomID)(pageNum + 1);
		if(componentPageBg != null)
		{
			componentPageBg.spriteName = string.Format(ResourcesConst.SpriteBookPageBG, ((int)nowRoomId).ToString());
			CSTransform.SetLocalScaleX(componentPageBg.transform, (CSUISprite.GetOuterWidth(componentPageBg) * 1.333333f));
			CSTransform.SetLocalScaleY(componentPageBg.transform, (CSUISprite.GetOuterHeight(componentPageBg) * 1.333333f));
		}

		Transform objButtonTempBase = page.Find("ButtonTemp").transform;
		Vector3 scaleButtonTemp = objButtonTempBase.localScale;
		for(int i = 0; i < AppConst.MaxPageButtonNum; i++)
		{
			Transform objButtonTemp = (Instantiate (objButtonTempBase) as Transform);
			objButtonTemp.parent = page;
			objButtonTemp.localScale = scaleButtonTemp;
		    // Slots 0 to 2 form the top row at y 100 and slots 3 to 5 the bottom row at y -150,
		    // with x at -177, 0 and 177. Any slot past 5 keeps the template's position. The z
		    // value comes from the clone's world z.
		    switch(i)
		    {
		    case 0:
                objButtonTemp.localPosition = new Vector3(-177, 100, objButtonTemp.position.z);
		        break;
		    case 1:
                objButtonTemp.localPosition = new Vector3(0, 100, objButtonTemp.position.z);
		        break;
		    case 2:
                objButtonTemp.localPosition = new Vector3(177, 100, objButtonTemp.position.z);
		        break;
		    case 3:
                objButtonTemp.localPosition = new Vector3(-177, -150, objButtonTemp.position.z);
		        break;
		    case 4:
                objButtonTemp.localPosition = new Vector3(0, -150, objButtonTemp.position.z);
		        break;
		    case 5:
                objButtonTemp.localPosition = new Vector3(177, -150, objButtonTemp.position.z);
		        break;
		    default:
		        break;
		    }

			InitializeBookPageButton(objButtonTemp, pageNum, i);
		}
		Destroy (objButtonTempBase.gameObject);
	}

	private void InitializeBookPageButton(Transform button, int pageNum, int buttonNum)
	{
		// This runs both at build time and from RedisplayBook, so each call sets every shown
		// value, including the name, from current save data.
		int ojisanId = OjisanData.GetPageOjisan(pageNum, buttonNum);
		button.name = "Button" + buttonNum;

		//チュートリアル中は1ページ目の1番目のボタンだけ押せるようにする.
		if(!AppDataManager.IsCompleteTutorial() && (pageNum == 0) && (buttonNum == 0) && (AppDataManager.GetTutorialProgress() == TutorialManager.Tutorial.Book1Start))
		{
			// Only page 0 slot 0, and only during the Book1Start tutorial step, gets its collider
			// switched on and dragging switched off. This method changes neither component on any
			// other button.
			BoxCollider boxCollider = button.gameObject.GetComponent<BoxCollider>();
			if(boxCollider != null) boxCollider.enabled = true;
			UIDragPanelContents uiDragPanelContents = button.gameObject.GetComponent<UIDragPanelContents>();
			if(uiDragPanelContents != null) uiDragPanelContents.enabled = false;
		}

		button.GetComponent<OjisanButtonBehaviour>().SetButtonOjisan(ojisanId);//おじさんボタンの設定

		//ぼたん部品の表示切替
		UISprite uiSpriteImageNewOjisan = button.Find("ImageNewOjisan").GetComponent<UISprite>();
		UISprite uiSpriteImageMini = button.Find("ImageMini").GetComponent<UISprite>();
		// For ids up to 54, the id 54 higher is also checked. For example, if id 3 has id 57
		// caught, ImageMini shows and New follows 57's status. If 57 is not caught, ImageMini is
		// hidden and New follows id 3. Ids above 54 never show ImageMini.
		if(ojisanId <= 54)
		{
			//ノーマルおじさんの場合、バリアントが捕獲した事がある場合にはバリアントを表示する
			if(AppDataManager.IsCaughtOjisan(ojisanId + 54))
			{
					if(OjisanData.IsNewOjisan(ojisanId + 54))
					{
						//trueならばNew表示
						uiSpriteImageNewOjisan.enabled = true;
						uiSpriteImageMini.enabled = true;
					}
					else
					{
						uiSpriteImageNewOjisan.enabled = false;
						uiSpriteImageMini.enabled = true;
					}
		     }
		     else
		     {
					if(OjisanData.IsNewOjisan(ojisanId))
					{
						//trueならばNew表示
						uiSpriteImageNewOjisan.enabled = true;
						uiSpriteImageMini.enabled = false;
					}
					else
					{
						uiSpriteImageNewOjisan.enabled = false;
						uiSpriteImageMini.enabled = false;
					}
		     }
		}
		else
		{
			if(OjisanData.IsNewOjisan(ojisanId))
	        {
				//trueならばNew表示
				uiSpriteImageNewOjisan.enabled = true;
				uiSpriteImageMini.enabled = false;
	        }
	        else
	        {
				uiSpriteImageNewOjisan.enabled = false;
				uiSpriteImageMini.enabled = false;
	        }
		}

		// The sprite, the label and the white or black tint depend only on whether this id itself
		// was caught, not the id 54 higher.
		UISlicedSprite spriteImage = button.Find("SpriteImage").GetComponent<UISlicedSprite>();
		spriteImage.spriteName = string.Format(ResourcesConst.SpriteBookCharacter, ojisanId);
		//捕まえた事のあるおじさんならば、黒いおじさん画像を変更し名前を表示する
		if(AppDataManager.IsCaughtOjisan(ojisanId))
		{
			// Param.ojisan is a Dictionary, so an id missing from it throws here.
			button.Find("LabelName").GetComponent<UILabel>().text = Param.ojisan[ojisanId].nameText;
			if(spriteImage.color != Color.white)
			{
				spriteImage.color = Color.white;
			}
		}
		else
		{
			button.Find("LabelName").GetComponent<UILabel>().text = "???";
			if(spriteImage.color != Color.black)
			{
				spriteImage.color = Color.black;
			}
		}

		// Sizes the sprite's transform to the atlas sprite's outer width and height and keeps the
		// existing z scale.
		spriteImage.transform.localScale = new Vector3(spriteImage.GetAtlasSprite().outer.width, spriteImage.GetAtlasSprite().outer.height, spriteImage.transform.localScale.z);
	}

	//おじさんを捕獲後に呼び出され、おじさんブックを再表示する
	public void RedisplayBook()
	{
		// bookPageNum is still the count from Awake, so pages unlocked since then are not added.
		// Tutorial collider changes are not undone either.
		for(int i = 0; i < bookPageNum; i++)
		{
			Transform page = GameObject.Find("Page" + i).transform;
			for(int j = 0; j < AppConst.MaxPageButtonNum; j++)
			{
				Transform button = page.Find("Button" + j).transform;
				InitializeBookPageButton (button, i, j);
			}
		}
	}
}
