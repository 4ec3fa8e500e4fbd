/*
 * Verifies a stored receipt by POSTing it as Base64 JSON to Apple's production endpoint, and
 * retries once against the sandbox endpoint when status 21007 comes back. Callers pass the receipt
 * to SetReciept, run VerifyReciept as a coroutine and poll runningHttp until it is false. They
 * then read httpError, status, parseError and productID. A status of 0 with a readable product id
 * is the only outcome that leaves parseError false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// iOSのレシート.
/// ストアに渡して検証してもらう.
/// </summary>
public class AppStoreReciept :ScriptableObject {

	/// <summary>
	/// レシートのText.
	/// </summary>
	public string reciept;
	
	/// <summary>
	/// 返すhttpレスポンスのText.
	/// </summary>
	public string json_reciept;
	
	/// <summary>
	/// httpの通信機会を取得しているか.
	/// </summary>
	public bool runningHttp;
	
	public int status;
	
	public string productID;
	public string purchaseDate;
	
	
	public bool parseError;
	
	
	
	private string url;
	public bool httpError;
	
	
	// レシートを受け渡す
	public void SetReciept(string orgReciept){
		this.reciept = orgReciept;
		json_reciept = null;
	}
	
	/// <summary>
	/// Null or empty gives an empty string. Otherwise ASCII bytes are Base64-encoded, so "ab"
	/// becomes "YWI=".
	/// </summary>
	private string GetBase64Reciept(){
		if(reciept == null || reciept == string.Empty)
			return string.Empty;
		
		byte[] recAry = Encoding.ASCII.GetBytes(reciept);
		
		return System.Convert.ToBase64String(recAry);
	}
	
	public IEnumerator VerifyReciept(){
		runningHttp = true;
		httpError = false;
		
		string b64reciept = GetBase64Reciept();
		// Base64 output contains no quotes or backslashes, so plain concatenation yields valid
		// JSON.
		string json = "{\"receipt-data\":\"" + b64reciept + "\"}";
		
		byte[] rawreciept = System.Text.Encoding.ASCII.GetBytes(json);
		
		WWW www = null;
		
		
		
		Debug.Log("verify start");
		www = new WWW("https://buy.itunes.apple.com/verifyReceipt", rawreciept);
		
		yield return www;
		
		Debug.Log("verify end");
		
		// On a transport error runningHttp is cleared, so pollers stop waiting, and status keeps
		// its previous value.
		if(www.error != null)
		{	
			httpError = true;
			runningHttp = false;
			yield return null;
			yield break;
		}
		
		json_reciept = www.text;
		parseError = false;
		IDictionary response = (IDictionary)MiniJSON.Json.Deserialize(json_reciept);
		IDictionary rec = (IDictionary)response["receipt"];
		
		
		// A reply with fewer than two keys is flagged, but processing still goes on to read the
		// status.
		if(response.Count < 2){
			parseError = true;
			Debug.Log("www.text: " + www.text);
		}
		
		
		// A missing status becomes null + "" = "", which fails to parse and is stored as -1.
		if(!int.TryParse(response["status"] + string.Empty , out status)){
			status = -1;
		}
		
		Debug.Log("status = " + status);
		
		// SandBoxの検証
		if(status == 21007){
			Debug.Log("sandbox verify start");
			
			parseError = false;
			
			www = new WWW("https://sandbox.itunes.apple.com/verifyReceipt", rawreciept);
			yield return www;
			
			if(www.error != null)
			{	
				Debug.Log("sandbox http error");
				httpError = true;
				runningHttp = false;
				yield return null;
				yield break;
			}
			
			json_reciept = www.text;
			response = (IDictionary)MiniJSON.Json.Deserialize(json_reciept);
			rec = (IDictionary)response["receipt"];
			
			if(!int.TryParse(response["status"] + string.Empty , out status)){
				status = -1;
			}
			
			
			Debug.Log("sandbox status = " + status);
		}
		
		
		
		// Any non-zero status counts as a parse failure. For status 0, a null receipt dictionary
		// raises NullReferenceException here, which sets the error flag.
		if(status != 0){
			parseError = true;
		}else{
			try{
				productID = (string)rec["product_id"];
			}catch(System.NullReferenceException){
				Debug.Log("product_id is null");
				productID = null;
				parseError = true;
			}
		}
		
		
		// Cleared last, so pollers only see false after every result field has been written.
		runningHttp = false;
		yield return null;
		
	}
	
	
}
