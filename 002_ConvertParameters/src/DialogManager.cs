/*
 * Runs one persistent modal dialog that every scene uses through static methods. Awake keeps the
 * first instance and caches its child transforms and UI label and sprite components by hierarchy
 * path. The static properties then read those cached fields back from that instance, so every
 * static call needs a DialogManager to have woken first. Callers open the dialog, choose the OK
 * button or the Yes/No pair, and fill in either the text or the food info panel. They also
 * register a receiver object and method names, and the button handlers play a sound and forward
 * the click to that receiver with SendMessage.
 */
using System;
using UnityEngine;

public class DialogManager : MonoBehaviour
{
	/// <summary>
	/// The first instance to wake. Every static property and method dereferences it.
	/// </summary>
	private static DialogManager _instance;

	/// <summary>
	/// The object that receives click callbacks. While it is null, clicks are not forwarded.
	/// </summary>
	private GameObject _receiver;

	/// <summary>
	/// The method names sent to the receiver on Yes and on OK. An empty string turns off that
	/// forward.
	/// </summary>
	private string _callWhenClickYes;

	private string _callWhenClickOK;

	private Transform _dialog;

	private Transform _dialogWindow;

	private Transform _labelDialog;

	private Transform _btnDialogOK;

	private Transform _btnDialogYes;

	private Transform _btnDialogNo;

	private UILabel _labelDialogText;

	private Transform _infoFood;

	private UILabel _labelIntervalCaption;

	private UILabel _labelDuration;

	private UILabel _labelCost;

	private UISprite _imageCoin;

	private UISprite _imageSmile;

	private UISprite _imageCanMessage;

	private UISprite _imageCan;

	private UISprite _imageCanPay;

	public static DialogManager Instance
	{
		get
		{
			return DialogManager._instance;
		}
	}

	private static GameObject receiver
	{
		get
		{
			return DialogManager._instance._receiver;
		}
	}

	private static string callWhenClickYes
	{
		get
		{
			return DialogManager._instance._callWhenClickYes;
		}
	}

	private static string callWhenClickOK
	{
		get
		{
			return DialogManager._instance._callWhenClickOK;
		}
	}

	public static Transform dialog
	{
		get
		{
			return DialogManager._instance._dialog;
		}
	}

	private static Transform dialogWindow
	{
		get
		{
			return DialogManager._instance._dialogWindow;
		}
	}

	private static Transform labelDialog
	{
		get
		{
			return DialogManager._instance._labelDialog;
		}
	}

	private static Transform btnDialogOK
	{
		get
		{
			return DialogManager._instance._btnDialogOK;
		}
	}

	private static Transform btnDialogYes
	{
		get
		{
			return DialogManager._instance._btnDialogYes;
		}
	}

	private static Transform btnDialogNo
	{
		get
		{
			return DialogManager._instance._btnDialogNo;
		}
	}

	private static UILabel labelDialogText
	{
		get
		{
			return DialogManager._instance._labelDialogText;
		}
	}

	private static Transform infoFood
	{
		get
		{
			return DialogManager._instance._infoFood;
		}
	}

	private static UILabel labelIntervalCaption
	{
		get
		{
			return DialogManager._instance._labelIntervalCaption;
		}
	}

	private static UILabel labelDuration
	{
		get
		{
			return DialogManager._instance._labelDuration;
		}
	}

	private static UILabel labelCost
	{
		get
		{
			return DialogManager._instance._labelCost;
		}
	}

	private static UISprite imageCoin
	{
		get
		{
			return DialogManager._instance._imageCoin;
		}
	}

	private static UISprite imageSmile
	{
		get
		{
			return DialogManager._instance._imageSmile;
		}
	}

	private static UISprite imageCanMessage
	{
		get
		{
			return DialogManager._instance._imageCanMessage;
		}
	}

	private static UISprite imageCan
	{
		get
		{
			return DialogManager._instance._imageCan;
		}
	}

	private static UISprite imageCanPay
	{
		get
		{
			return DialogManager._instance._imageCanPay;
		}
	}

	/// <summary>
	/// Initialize runs for duplicates too, after they are marked for destruction. Waking a second
	/// copy therefore resets the kept instance's receiver, callback names and can atlas, and closes
	/// its dialog.
	/// </summary>
	private void Awake()
	{
		if (DialogManager._instance == null)
		{
			DialogManager._instance = this;
			this.InitializeLoad();
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		DialogManager.Initialize();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Every path here is fixed. If a child is missing, Find returns null and the following
	/// .transform or GetComponent access throws, so the prefab hierarchy must match these names.
	/// </summary>
	private void InitializeLoad()
	{
		this._dialog = base.transform.Find("Dialog").transform;
		this._dialogWindow = this._dialog.Find("DialogWindow").transform;
		this._labelDialog = this._dialogWindow.Find("LabelDialog").transform;
		this._labelDialogText = (this._labelDialog.gameObject.GetComponent("UILabel") as UILabel);
		this._btnDialogOK = this._dialogWindow.Find("BtnDialogOK").transform;
		this._btnDialogYes = this._dialogWindow.Find("BtnDialogYes").transform;
		this._btnDialogNo = this._dialogWindow.Find("BtnDialogNo").transform;
		this._infoFood = this._dialogWindow.Find("InfoFood").transform;
		this._labelIntervalCaption = (this._infoFood.Find("InfoIntervalCaption/LabelIntervalCaption").gameObject.GetComponent("UILabel") as UILabel);
		this._labelDuration = (this._infoFood.Find("InfoDuration/LabelDuration").gameObject.GetComponent("UILabel") as UILabel);
		this._labelCost = (this._infoFood.Find("InfoCost/LabelCost").gameObject.GetComponent("UILabel") as UILabel);
		this._imageCoin = (this._infoFood.Find("InfoCost/ImageCoin").gameObject.GetComponent("UISprite") as UISprite);
		this._imageSmile = (this._infoFood.Find("InfoCost/ImageSmile").gameObject.GetComponent("UISprite") as UISprite);
		this._imageCanMessage = (this._infoFood.Find("ImageCanMessage").gameObject.GetComponent("UISprite") as UISprite);
		this._imageCan = (this._infoFood.Find("ImageCan").gameObject.GetComponent("UISprite") as UISprite);
		this._imageCanPay = (this._infoFood.Find("ImageCanPay").gameObject.GetComponent("UISprite") as UISprite);
	}

	public static void Initialize()
	{
		DialogManager._instance._receiver = null;
		DialogManager._instance._callWhenClickYes = string.Empty;
		DialogManager._instance._callWhenClickOK = string.Empty;
		// Copying the pay atlas onto imageCan marks it as holding no room atlas yet.
		// SetImageCanSprite detects this by comparing atlas names and then loads the room's atlas.
		DialogManager._instance._imageCan.atlas = DialogManager._instance._imageCanPay.atlas;
		if (DialogManager.dialog == null)
		{
			return;
		}
		DialogManager.CloseDialog();
	}

	public static void SetReceiver(GameObject receiver)
	{
		DialogManager._instance._receiver = receiver;
	}

	public static void SetCallWhenClickYes(string call)
	{
		DialogManager._instance._callWhenClickYes = call;
	}

	public static void SetCallWhenClickOK(string call)
	{
		DialogManager._instance._callWhenClickOK = call;
	}

	public static void CloseDialog()
	{
		DialogManager.dialog.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Activating recursively also turns InfoFood on, so it is hidden again here. Callers that need
	/// the food panel call SetInfoFoodEnable(true) afterwards.
	/// </summary>
	public static void OpenDialog()
	{
		DialogManager.dialog.gameObject.SetActiveRecursively(true);
		DialogManager.SetInfoFoodEnable(false);
	}

	/// <summary>
	/// Reads the root dialog object's own active flag.
	/// </summary>
	public static bool IsOpen()
	{
		return DialogManager.dialog.gameObject.active;
	}

	public static void SetText(string text)
	{
		DialogManager.labelDialogText.text = text;
	}

	public static void SetTextIntervalCaption(string text)
	{
		DialogManager.labelIntervalCaption.text = text;
	}

	public static void SetTextDuration(string text)
	{
		DialogManager.labelDuration.text = text;
	}

	public static void SetTextCost(string text)
	{
		DialogManager.labelCost.text = text;
	}

	/// <summary>
	/// The OK button and the Yes/No pair are mutually exclusive: each of these two methods shows
	/// one set and hides the other.
	/// </summary>
	public static void EnableBtnDialogOK()
	{
		DialogManager.btnDialogOK.gameObject.SetActiveRecursively(true);
		DialogManager.btnDialogYes.gameObject.SetActiveRecursively(false);
		DialogManager.btnDialogNo.gameObject.SetActiveRecursively(false);
	}

	public static void EnableBtnDialogYesNo()
	{
		DialogManager.btnDialogOK.gameObject.SetActiveRecursively(false);
		DialogManager.btnDialogYes.gameObject.SetActiveRecursively(true);
		DialogManager.btnDialogNo.gameObject.SetActiveRecursively(true);
	}

	public static void EnableInfoCostCoin()
	{
		DialogManager.imageCoin.gameObject.SetActiveRecursively(true);
		DialogManager.imageSmile.gameObject.SetActiveRecursively(false);
	}

	public static void EnableInfoCostSmile()
	{
		DialogManager.imageCoin.gameObject.SetActiveRecursively(false);
		DialogManager.imageSmile.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// The dialog closes before the message is sent, so a handler that opens the dialog again is
	/// not undone by this close. DontRequireReceiver makes an unmatched method name a silent no-op.
	/// </summary>
	public void OnClickBtnDialogOK()
	{
		AudioManager.PlaySe(AudioManager.SE.OK);
		DialogManager.CloseDialog();
		if (DialogManager.receiver != null && DialogManager.callWhenClickOK != string.Empty)
		{
			DialogManager.receiver.SendMessage(DialogManager.callWhenClickOK, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Unlike OK and No, Yes does not close the dialog; closing is left to the receiver, and
	/// RoomSceneGUI's Yes handler does it at its end. The tutorial event fires even when no
	/// receiver is set.
	/// </summary>
	public void OnClickBtnDialogYes()
	{
		TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnDialogYes);
		AudioManager.PlaySe(AudioManager.SE.OK);
		if (DialogManager.receiver != null && DialogManager.callWhenClickYes != string.Empty)
		{
			DialogManager.receiver.SendMessage(DialogManager.callWhenClickYes, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnClickBtnDialogNo()
	{
		AudioManager.PlaySe(AudioManager.SE.Cancel);
		DialogManager.CloseDialog();
	}

	/// <summary>
	/// The food info panel and the plain text label are shown alternately: true shows the panel and
	/// disables the label, and false does the reverse.
	/// </summary>
	public static void SetInfoFoodEnable(bool enable)
	{
		DialogManager.infoFood.gameObject.SetActiveRecursively(enable);
		DialogManager.labelDialogText.enabled = !enable;
	}

	/// <summary>
	/// After the sprite name changes, the transform scale is set to the sprite's outer width and
	/// height, so the image is sized through its scale.
	/// </summary>
	public static void SetImageCanMessageSprite(string sprite)
	{
		DialogManager.imageCanMessage.spriteName = sprite;
		CSTransform.SetLocalScaleX(DialogManager.imageCanMessage.transform, CSUISprite.GetOuterWidth(DialogManager.imageCanMessage));
		CSTransform.SetLocalScaleY(DialogManager.imageCanMessage.transform, CSUISprite.GetOuterHeight(DialogManager.imageCanMessage));
	}

	/// <summary>
	/// Paid food shows the dedicated pay image. Any other type shows imageCan, loads the room's
	/// atlas if needed, and picks the sprite by size.
	/// </summary>
	public static void SetImageCanSprite(RoomData.RoomID roomID, FoodData.FoodID foodID)
	{
		if (FoodData.GetType(roomID, foodID) == FoodData.FoodType.Pay)
		{
			DialogManager.imageCan.gameObject.active = false;
			DialogManager.imageCanPay.gameObject.active = true;
		}
		else
		{
			DialogManager.imageCan.gameObject.active = true;
			DialogManager.imageCanPay.gameObject.active = false;
			// Once a room atlas has been assigned, the names differ, so nothing more is loaded
			// until Initialize copies the pay atlas back, even if roomID changes.
			if (DialogManager.imageCan.atlas.name == DialogManager.imageCanPay.atlas.name)
			{
				// In the After area, room IDs are shifted down by 9 to index the atlas resources.
				// For example, a room ID of value 12 there loads index 3; otherwise the ID is used
				// as is.
				int roomIDOffset = 0;
				if (AppDataManager.GetArea() == AppDataManager.Area.After)
				{
					roomIDOffset = 9;
				}
				GameObject objAtlas = Resources.Load(string.Format(ResourcesConst.PathAtlasRoom, ((int)roomID - roomIDOffset).ToString())) as GameObject;
				if (objAtlas != null)
				{
					UIAtlas atlas = objAtlas.GetComponent<UIAtlas>();
					DialogManager.imageCan.atlas = atlas;
				}
				else
				{
					// No atlas resource exists for this room, so the can image stays hidden.
					DialogManager.imageCan.gameObject.active = false;
				}
			}
			// Only the three free sizes have sprites here. Any other food ID hides imageCan,
			// although the scale below is still recalculated.
			if (foodID != FoodData.FoodID.FreeS)
			{
				if (foodID != FoodData.FoodID.FreeM)
				{
					if (foodID != FoodData.FoodID.FreeL)
					{
						DialogManager.imageCan.gameObject.active = false;
					}
					else
					{
						DialogManager.imageCan.spriteName = ResourcesConst.SpriteCanFreeL;
					}
				}
				else
				{
					DialogManager.imageCan.spriteName = ResourcesConst.SpriteCanFreeM;
				}
			}
			else
			{
				DialogManager.imageCan.spriteName = ResourcesConst.SpriteCanFreeS;
			}
			DialogManager.imageCan.transform.localScale = new Vector3(CSUISprite.GetOuterWidth(DialogManager.imageCan), CSUISprite.GetOuterHeight(DialogManager.imageCan), DialogManager.imageCan.transform.localScale.z);
		}
	}
}
