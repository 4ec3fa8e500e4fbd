/*
 * Debug screen for TicketPurchase. Start finds the purchaser, registers this object's success and
 * error handlers, and shows a not-run status. A button click starts a purchase unless one is
 * already running, and each handler writes its status and the current time to the label.
 */
using UnityEngine;

public class DebugPurchase : MonoBehaviour {
	/// <summary>
	/// {0} takes the status text and {1} the current time string.
	/// </summary>
	public const string TextResult = "課金結果 : " +"{0}\n{1}";
	private TicketPurchase ticketPurchase;

	public UILabel labelResult;

	void Awake()
	{
		if (DebugManager.IsDebug() == false)
		{
			enabled = false;
			return;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		ticketPurchase = GameObject.Find ("TicketPurchase").GetComponent<TicketPurchase>();
		// PurchaseComplete and PurchaseError are the handlers TicketPurchase calls when the
		// purchase ends.
		ticketPurchase.Initialize ("YOUR_PRODUCT_ID", PurchaseComplete, PurchaseError);

		labelResult = GameObject.Find ("LabelResult").GetComponent<UILabel>();
		labelResult.text = string.Format (TextResult, "未実行", TimeManager.GetNowString ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickButtonFood()
	{
		// progress stays Calling until TicketPurchase finishes, so this blocks a second purchase
		// from starting in the meantime.
		if (ticketPurchase.progress != TicketPurchase.PurchaseProgress.Calling)
		{
			Debug.Log ("before! " + TimeManager.GetNowString ());
			labelResult.text = string.Format(TextResult, "処理中", TimeManager.GetNowString ());
			// Purchase returns right after starting its coroutines, so the log on the next line
			// runs before the result is known.
			ticketPurchase.Purchase ();
			Debug.Log ("after!! " + TimeManager.GetNowString ());
		}
		else
		{
			Debug.Log ("now calling " + TimeManager.GetNowString ());
		}
	}

	public void PurchaseComplete()
	{
		labelResult.text = string.Format (TextResult, "成功", TimeManager.GetNowString ());
		Debug.Log ("success " + TimeManager.GetNowString ());
	}

	public void PurchaseError()
	{
		labelResult.text = string.Format (TextResult, "エラー", TimeManager.GetNowString ());
		Debug.Log ("error! " + TimeManager.GetNowString ());
	}
}
