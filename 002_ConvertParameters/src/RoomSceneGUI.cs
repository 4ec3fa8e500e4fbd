/*
 * Drives a room scene's food panel and its confirmation dialogs. The food button checks a cooldown
 * and the room state before opening a scaled-in panel. Each food button then checks happy points
 * and opens the shared DialogManager dialog, storing its type in nowDialogType. Yes answers are
 * handled by OnClickBtnDialogYes, which dispatches on that type to apply free food, start a paid
 * purchase, or reopen the panel. Paid purchases go through TicketPurchase, whose completion and
 * error callbacks hide the loading display, remove the input blocker and save.
 */
using System;
using UnityEngine;

public class RoomSceneGUI : MonoBehaviour
{
	public TicketPurchase ticketPurchase;

	public RoomScene roomScene;
	public Transform panelFood;
	public Transform foodWindow;
	public Transform disableAll;
	/// <summary>
	/// Set to false in Awake and to true on the first Update, when this object registers itself
	/// with DialogManager.
	/// </summary>
	public bool isStart;

	/// <summary>
	/// The type of the dialog last opened by OpenDialog. OnClickBtnDialogYes branches on it.
	/// </summary>
	public RoomSceneGUI.DialogType nowDialogType;

	public enum DialogType
	{
		None,
		ConfirmUseFoodFreeS,
		ConfirmUseFoodFreeM,
		ConfirmUseFoodFreeL,
		ConfirmUseFoodPay,
		ConditionUseFood,
		ConfirmRemovePayFood,
		ThankPurchase,
		PurchaseErrorDefault
	}

	private void Awake()
	{
		this.isStart = false;
	}

	/// <summary>
	/// Finds scene objects by name, so RoomScene, TicketPurchase, PanelFood and DisableAll must
	/// exist in the scene. The food button labels get each food's point cost with a pt suffix and
	/// its duration text.
	/// </summary>
	private void Start()
	{
		this.nowDialogType = RoomSceneGUI.DialogType.None;
		this.roomScene = GameObject.Find("RoomScene").GetComponent<RoomScene>();
		this.ticketPurchase = (GameObject.Find("TicketPurchase") as GameObject).GetComponent<TicketPurchase>();
		if (DebugManager.IsSandbox())
		{
			this.ticketPurchase.Initialize("jp.co.dc.youseiojisan.kan1", new TicketPurchase.OnComplete(this.PurchaseComplete), new TicketPurchase.OnError(this.PurchaseError));
		}
		else
		{
			this.ticketPurchase.Initialize("jp.co.dc.youseiojisan.kan1", new TicketPurchase.OnComplete(this.PurchaseComplete), new TicketPurchase.OnError(this.PurchaseError));
		}
		this.panelFood = GameObject.Find("PanelFood").transform;
		this.foodWindow = this.panelFood.Find("FoodWindow").transform;
		(this.foodWindow.Find("BtnFoodFreeS/LabelFoodHappyPoint").gameObject.GetComponent("UILabel") as UILabel).text = FoodData.GetCost(this.roomScene.roomID, FoodData.FoodID.FreeS).ToString() + "pt";
		(this.foodWindow.Find("BtnFoodFreeS/LabelFoodDuration").gameObject.GetComponent("UILabel") as UILabel).text = this.GetFoodDurationText(FoodData.FoodID.FreeS);
		(this.foodWindow.Find("BtnFoodFreeM/LabelFoodHappyPoint").gameObject.GetComponent("UILabel") as UILabel).text = FoodData.GetCost(this.roomScene.roomID, FoodData.FoodID.FreeM).ToString() + "pt";
		(this.foodWindow.Find("BtnFoodFreeM/LabelFoodDuration").gameObject.GetComponent("UILabel") as UILabel).text = this.GetFoodDurationText(FoodData.FoodID.FreeM);
		(this.foodWindow.Find("BtnFoodFreeL/LabelFoodHappyPoint").gameObject.GetComponent("UILabel") as UILabel).text = FoodData.GetCost(this.roomScene.roomID, FoodData.FoodID.FreeL).ToString() + "pt";
		(this.foodWindow.Find("BtnFoodFreeL/LabelFoodDuration").gameObject.GetComponent("UILabel") as UILabel).text = this.GetFoodDurationText(FoodData.FoodID.FreeL);
		(this.foodWindow.Find("BtnFoodPay/LabelFoodHappyPoint").gameObject.GetComponent("UILabel") as UILabel).text = "￥99";
		(this.foodWindow.Find("BtnFoodPay/LabelFoodDuration").gameObject.GetComponent("UILabel") as UILabel).text = this.GetFoodDurationText(FoodData.FoodID.Pay);
		// The panel starts closed through the animated path, whose callback deactivates it when
		// the scale-down ends. The input blocker starts hidden.
		this.ClosePanelFood(true);
		this.disableAll = GameObject.Find("DisableAll").transform;
		this.SetDisalbeAll(false);
	}

	/// <summary>
	/// Runs its body once per component lifetime. From then on, the dialog's receiver is this
	/// GameObject and its Yes callback name is the AppConst method name.
	/// </summary>
	private void Update()
	{
		if (!this.isStart)
		{
			this.isStart = true;
			DialogManager.SetReceiver(base.gameObject);
			DialogManager.SetCallWhenClickYes(AppConst.MethodNameOnClickBtnDialogYes);
		}
	}

	public bool IsOpenPanelFood()
	{
		return this.panelFood.gameObject.active;
	}

	public void OpenPanelFood(bool isAnimation = true)
	{
		this.panelFood.gameObject.SetActiveRecursively(true);
		if (isAnimation)
		{
			this.OpenScaleWindow();
		}
	}

	/// <summary>
	/// With animation, the panel is deactivated only in the callback after the 0.15 s scale-down,
	/// so IsOpenPanelFood still returns true during it.
	/// </summary>
	public void ClosePanelFood(bool isAnimation = true)
	{
		if (isAnimation)
		{
			this.CloseScaleWindow(delegate
			{
				this.panelFood.gameObject.SetActiveRecursively(false);
			});
		}
		else
		{
			this.panelFood.gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Scales the food window from 1% to full size over 0.15 s in a coroutine on this component.
	/// </summary>
	public void OpenScaleWindow()
	{
		Vector3 startSize = new Vector3(0.01f, 0.01f, 1f);
		Vector3 endSize = new Vector3(1f, 1f, 1f);
		float time = 0.15f;
		base.StartCoroutine(LoopUtil.ScaleWindowLoop(this.foodWindow, startSize, endSize, time, null));
	}

	public void CloseScaleWindow(System.Action action)
	{
		Vector3 startSize = new Vector3(1f, 1f, 1f);
		Vector3 endSize = new Vector3(0.01f, 0.01f, 1f);
		float time = 0.15f;
		base.StartCoroutine(LoopUtil.ScaleWindowLoop(this.foodWindow, startSize, endSize, time, action));
	}

	public void SetDisalbeAll(bool isEnable)
	{
		this.disableAll.gameObject.SetActiveRecursively(isEnable);
	}

	/// <summary>
	/// A click is ignored while the open-cooldown time lies in the future, while the fusuma is
	/// fully closed, or while auto-close is on and any ojisan data exists.
	/// </summary>
	public void OnClickBtnFood()
	{
		if (this.roomScene.nextEnableFoodOpen > 0f && this.roomScene.nextEnableFoodOpen > Time.time)
		{
			return;
		}
		if (this.roomScene.IsFusumaFullyClose())
		{
			return;
		}
		if (this.roomScene.isAutoClose && this.roomScene.ojisanDatas.Count > 0)
		{
			return;
		}
		TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnFood);
		// If the last food placed in this room was paid and its effect is still active, a
		// confirmation dialog replaces the panel. Yes on that dialog reopens the panel.
		if (FoodData.GetType(this.roomScene.roomID, AppDataManager.GetLastFood(this.roomScene.roomID)) == FoodData.FoodType.Pay)
		{
			AudioManager.PlaySe(AudioManager.SE.Puff);
			if (this.roomScene.IsEffectiveFood())
			{
				this.OpenDialog(RoomSceneGUI.DialogType.ConfirmRemovePayFood);
				return;
			}
		}
		else
		{
			AudioManager.PlaySe(AudioManager.SE.DecideFoodFree);
		}
		this.OpenPanelFood(true);
	}

	/// <summary>
	/// Only the four confirm types map to a food; any other type yields FoodID.None.
	/// </summary>
	public FoodData.FoodID GetFoodIDByDialogType(RoomSceneGUI.DialogType dialogType)
	{
		FoodData.FoodID result;
		switch (dialogType)
		{
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeS:
			result = FoodData.FoodID.FreeS;
			break;
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeM:
			result = FoodData.FoodID.FreeM;
			break;
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeL:
			result = FoodData.FoodID.FreeL;
			break;
		case RoomSceneGUI.DialogType.ConfirmUseFoodPay:
			result = FoodData.FoodID.Pay;
			break;
		default:
			result = FoodData.FoodID.None;
			break;
		}
		return result;
	}

	/// <summary>
	/// In the After area the second happy-point counter is compared, otherwise the first. A balance
	/// below the cost, for example 20 points against a cost of 30, opens the shortage dialog
	/// instead.
	/// </summary>
	public void OpenDialogByFood(RoomSceneGUI.DialogType dialogType)
	{
		FoodData.FoodID foodID = this.GetFoodIDByDialogType(dialogType);
		if (AppDataManager.GetArea() == AppDataManager.Area.After)
		{
			if (AppDataManager.GetHappyPoint2nd() < FoodData.GetCost(this.roomScene.roomID, foodID))
			{
				this.OpenDialog(RoomSceneGUI.DialogType.ConditionUseFood);
				return;
			}
		}
		else if (AppDataManager.GetHappyPoint() < FoodData.GetCost(this.roomScene.roomID, foodID))
		{
			this.OpenDialog(RoomSceneGUI.DialogType.ConditionUseFood);
			return;
		}
		this.OpenDialog(dialogType);
	}

	public void OnClickBtnFoodFreeS()
	{
		AudioManager.PlaySe(AudioManager.SE.Decide);
		this.OpenDialogByFood(RoomSceneGUI.DialogType.ConfirmUseFoodFreeS);
	}

	public void OnClickBtnFoodFreeM()
	{
		TutorialManager.NextStepTutorialByEvent(TutorialManager.Event.BtnFoodFreeM);
		AudioManager.PlaySe(AudioManager.SE.Decide);
		this.OpenDialogByFood(RoomSceneGUI.DialogType.ConfirmUseFoodFreeM);
	}

	public void OnClickBtnFoodFreeL()
	{
		AudioManager.PlaySe(AudioManager.SE.Decide);
		this.OpenDialogByFood(RoomSceneGUI.DialogType.ConfirmUseFoodFreeL);
	}

	public void OnClickBtnFoodPay()
	{
		AudioManager.PlaySe(AudioManager.SE.Decide);
		this.OpenDialogByFood(RoomSceneGUI.DialogType.ConfirmUseFoodPay);
	}

	public void OnClickBtnDialogClose()
	{
		AudioManager.PlaySe(AudioManager.SE.Decide);
		this.ClosePanelFood(true);
	}

	public void OnClickBtnFusumaClose()
	{
		if (this.roomScene.ReCloseFusuma())
		{
			AudioManager.PlaySe(AudioManager.SE.FusumaOpen);
		}
	}

	/// <summary>
	/// DialogManager.OpenDialog hides the food info panel, so the text-only cases show the label,
	/// while the food cases turn the panel back on.
	/// </summary>
	public void OpenDialog(RoomSceneGUI.DialogType dialogType)
	{
		DialogManager.OpenDialog();
		this.nowDialogType = dialogType;
		switch (dialogType)
		{
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeS:
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeM:
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeL:
		case RoomSceneGUI.DialogType.ConfirmUseFoodPay:
		{
			DialogManager.EnableBtnDialogYesNo();
			DialogManager.SetInfoFoodEnable(true);
			FoodData.FoodID foodID = this.GetFoodIDByDialogType(dialogType);
			// Paid food shows the fixed yen price with the coin icon. Free food shows its point
			// cost with the smile icon.
			if (FoodData.GetType(this.roomScene.roomID, foodID) == FoodData.FoodType.Pay)
			{
				DialogManager.SetImageCanMessageSprite(ResourcesConst.SpriteCanMessageBuy);
				DialogManager.SetTextCost("￥99");
				DialogManager.EnableInfoCostCoin();
			}
			else
			{
				DialogManager.SetImageCanMessageSprite(ResourcesConst.SpriteCanMessageUse);
				DialogManager.SetTextCost(FoodData.GetCost(this.roomScene.roomID, foodID).ToString() + "pt");
				DialogManager.EnableInfoCostSmile();
			}
			DialogManager.SetImageCanSprite(this.roomScene.roomID, foodID);
			DialogManager.SetTextIntervalCaption(FoodData.GetIntervalCaption(this.roomScene.roomID, foodID));
			DialogManager.SetTextDuration(this.GetFoodDurationText(foodID));
			break;
		}
		case RoomSceneGUI.DialogType.ConfirmRemovePayFood:
			DialogManager.EnableBtnDialogYesNo();
			DialogManager.SetText("有料缶詰の効果が\r\n残っていますが、\r\n新しい缶詰を置きますか？");
			break;
		case RoomSceneGUI.DialogType.ConditionUseFood:
			DialogManager.EnableBtnDialogOK();
			DialogManager.SetText("ハッピーポイントが足りません。");
			break;
		case RoomSceneGUI.DialogType.ThankPurchase:
			DialogManager.EnableBtnDialogOK();
			DialogManager.SetText("ご購入ありがとうございました。");
			break;
		case RoomSceneGUI.DialogType.PurchaseErrorDefault:
		{
			DialogManager.EnableBtnDialogOK();
			string text = "アイテムの購入が\r\nできませんでした。";
			// A non-empty error message from TicketPurchase replaces the default text.
			if (this.ticketPurchase.errorMsg != string.Empty)
			{
				text = this.ticketPurchase.errorMsg;
			}
			DialogManager.SetText(text);
			break;
		}
		}
	}

	/// <summary>
	/// The duration is in seconds. For example, 5400 seconds is 90 minutes, which takes the hours
	/// branch with 1.5, while 1800 seconds gives 30 in the minutes branch.
	/// </summary>
	public string GetFoodDurationText(FoodData.FoodID foodID)
	{
		string text = string.Empty;
		int duration = FoodData.GetDuration(this.roomScene.roomID, foodID);
		float minutes = duration / 60f;
		if (minutes >= 60f)
		{
			text = CommonUtil.ToRoundDown(minutes / 60f, 1).ToString() + "時間";
		}
		else
		{
			text = CommonUtil.ToRoundDown(minutes, 1).ToString() + "分";
		}
		return text;
	}

	/// <summary>
	/// Free foods close the panel only if SelectFood accepts them. A refusal leaves the panel open,
	/// but the dialog is closed at the end anyway.
	/// </summary>
	public void OnClickBtnDialogYes()
	{
		switch (this.nowDialogType)
		{
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeS:
			if (this.roomScene.SelectFood(FoodData.FoodID.FreeS))
			{
				this.ClosePanelFood(true);
			}
			break;
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeM:
			if (this.roomScene.SelectFood(FoodData.FoodID.FreeM))
			{
				this.ClosePanelFood(true);
			}
			break;
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeL:
			if (this.roomScene.SelectFood(FoodData.FoodID.FreeL))
			{
				this.ClosePanelFood(true);
			}
			break;
		case RoomSceneGUI.DialogType.ConfirmUseFoodPay:
			// Paid food closes the panel, shows the loading display and starts the purchase. The
			// food itself is applied later, in PurchaseComplete.
			this.ClosePanelFood(true);
			ScreenFader.SetDisplayLoading(true, true);
			this.PurchaseStart();
			GoogleAnalytics.TrackPageView("/fusuma/can_buy/buy_premium_fusuma" + (int)this.roomScene.roomID, false);
			break;
		case RoomSceneGUI.DialogType.ConfirmRemovePayFood:
			this.OpenPanelFood(true);
			break;
		}
		// Only free-food confirmations save here; the paid path saves in PurchaseComplete or
		// PurchaseError.
		switch (this.nowDialogType)
		{
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeS:
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeM:
		case RoomSceneGUI.DialogType.ConfirmUseFoodFreeL:
			AppDataManager.Save();
			break;
		}
		DialogManager.CloseDialog();
	}

	/// <summary>
	/// Skipped while a purchase call is in progress. Otherwise the DisableAll blocker is shown and
	/// stays until PurchaseComplete or PurchaseError hides it.
	/// </summary>
	public void PurchaseStart()
	{
		if (this.ticketPurchase.progress == TicketPurchase.PurchaseProgress.Calling)
		{
			return;
		}
		this.SetDisalbeAll(true);
		this.ticketPurchase.Purchase();
	}

	/// <summary>
	/// Applies the paid food, closing the panel only if SelectFood accepts it. It then hides the
	/// loading display, removes the blocker, clears the store purchase state and saves.
	/// </summary>
	public void PurchaseComplete()
	{
		Debug.Log("purchase success " + TimeManager.GetNowString());
		if (this.roomScene.SelectFood(FoodData.FoodID.Pay))
		{
			this.ClosePanelFood(true);
		}
		ScreenFader.SetDisplayLoading(false, false);
		this.SetDisalbeAll(false);
		AppStorePurchase.ClearState();
		AppDataManager.Save();
	}

	/// <summary>
	/// The one fixed message compared here opens no dialog. Any other error opens the error dialog
	/// after 0.2 s, through a coroutine on this component.
	/// </summary>
	public void PurchaseError()
	{
		Debug.Log("purchase error " + TimeManager.GetNowString());
		ScreenFader.SetDisplayLoading(false, false);
		this.SetDisalbeAll(false);
		AppDataManager.Save();
		if (this.ticketPurchase.errorMsg != "購入処理がキャンセルされました。")
		{
			base.StartCoroutine(LoopUtil.DelayLoop(0.2f, delegate
			{
				this.OpenDialog(RoomSceneGUI.DialogType.PurchaseErrorDefault);
			}));
		}
	}
}
