/*
 * Offers a static purchase interface whose Android half works by calling Java methods by name on
 * the current Unity activity. The activity is looked up lazily and cached in static fields, so
 * every Android call first makes sure it exists. Several queries are answered locally with fixed
 * values instead of reaching Java. Purchase state comes back as a raw condition string, which
 * IsEnable scans for failure markers.
 */
using UnityEngine;

public static class AppStorePurchase{
	/// <summary>
	/// Both cached once and then reused by every later call for the life of the app.
	/// </summary>
	private static AndroidJavaClass unityPlayer;
	private static AndroidJavaObject mActivity;

	private static string reciept = null;
	
	// ***********************************************************
	// public methods.
	// ***********************************************************
	public static void Install(string recieveObjName, string callbackName){
		Debug.Log("Purchase INSTALL");
		InstallPlatform(recieveObjName, callbackName);
	}
	
	/// <summary>
	/// Reads the condition string from Java. "NOT SUPPORT" or "CANT CONNECT" anywhere in it gives
	/// false, and any other text gives true.
	/// </summary>
	public static bool IsEnable(){
		return IsPurchaseEnable();
	}
	
	public static bool StartTransaction(string itemId){
		return PurchasePlatform(itemId);
	}
	
	public static string GetReciept(){
		return ASPGetReciept();
	}
	
	public static int GetError(){
		return PurchaseErrorPlatform();
	}

	public static void Restore(){
	}

	public static int GetStat(){
		return ASPGetStatPlatform();
	}
	
	public static string PurchaseState(){
		return PurchaseStatePlatform();
	}
	
	public static void ShowNativeDialog(string str){
		ASPShowNativeDialog(str);
	}
	
	public static string PurchaseSignedData(){
		return PurchaseSignedPlatform();
	}
	
	public static void ClearState(){
		ClearPurchaseState();
	}

	// ***********************************************************
	// platform calls.
	// ***********************************************************
	private static void ASPShowNativeDialog(string str){
	}

	/// <summary>
	/// GetStat and GetError always receive -1 from these helpers, and GetReciept always receives
	/// null.
	/// </summary>
	private static int ASPGetStatPlatform(){
		return -1;
	}
	
	private static string ASPGetReciept(){
		return null;
	}

	private static int PurchaseErrorPlatform(){
		return -1;
	}

	// ***********************************************************
	// android specific methods.
	// ***********************************************************
	private static void InstallPlatform(string recieveObjName, string callbackName){
		InstallPlatform();
	}
	
	/// <summary>
	/// Each null check lets repeated calls reuse the cached objects, so only the first call looks
	/// anything up.
	/// </summary>
	private static void InstallPlatform(){
		if(unityPlayer == null){
			unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		}
		if(mActivity == null){
			mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	private static bool IsPurchaseEnable(){
		if(mActivity == null){
			InstallPlatform();
		}
		
		string str = mActivity.Call<string>("GetPurchaseCondition");
		
		// IndexOf is case-sensitive, so only these exact upper-case markers count as failure.
		if(str.IndexOf("CANT CONNECT") >= 0 || str.IndexOf("NOT SUPPORT") >= 0){
			return false;
		}
		
		return true;
	}
	
	private static bool PurchasePlatform(string itemId){
		if(mActivity == null){
			InstallPlatform();
		}
		
		// The purchase type is fixed as "inapp". The bool comes straight from the Java method.
		bool result = mActivity.Call<bool>("PurchaseExecute", itemId, "inapp");
		return result;
	}
	
	private static string PurchaseStatePlatform(){
		if(mActivity == null){
			InstallPlatform();
		}

		string str = mActivity.Call<string>("GetPurchaseCondition");
		
		return str;
	}
	
	private static string PurchaseSignedPlatform(){
		if(mActivity == null){
			InstallPlatform();
		}
		
		// The Java method name is passed as written and must match the Android side exactly.
		string str = mActivity.Call<string>("GetSingedData");
		return str;
	}
	
	private static void ClearPurchaseState(){
		if(mActivity == null){
			InstallPlatform();
		}
		
		// Invokes a static Java method through the activity object, not an instance method.
		mActivity.CallStatic("ResetAllPurchaseData");
	}
}
