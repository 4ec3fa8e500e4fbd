/*
 * Runs one in-app purchase as a chain of coroutines. Initialize stores the product id and the two
 * callbacks, and must run before Purchase. Purchase checks network reachability, sets progress to
 * Calling and starts the transaction. Polling then checks the purchase state once a second until
 * it is canceled, has failed or is purchased. A purchased result goes to receipt verification,
 * which retries network or parse failures. Every path that finishes sets progress back to None and
 * calls onComplete or onError.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TicketPurchase : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait between receipt verification attempts.
    /// </summary>
    private const float WaitVerifyReceiptLoop = 5f;

    public delegate void OnComplete();
    public delegate void OnError();

    public enum PurchaseProgress
    {
        None = 0,
        Calling,
    }

    private string productID;
    /// <summary>
    /// Public so callers such as DebugPurchase can refuse a new purchase while this is Calling.
    /// </summary>
    public PurchaseProgress progress;

    // AppStoreReciept
    private AppStoreReciept reciept;
    public OnComplete onComplete;
    public OnError onError;
    public string errorMsg = string.Empty;
    /// <summary>
    /// Signed purchase data saved by the polling step for VerifyReceiptLoop to check.
    /// </summary>
    private string keyResponse = string.Empty;

    public void Initialize(string productID, OnComplete onComplete, OnError onError)
    {
        progress = PurchaseProgress.None;

        this.errorMsg = string.Empty;

        this.productID = productID;
        this.onComplete = onComplete;
        this.onError = onError;
    }

    public void Purchase()
    {
        this.errorMsg = string.Empty;
        // With no network, the error is reported right away and no transaction is started.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorMsg = "通信エラーです。";
            progress = PurchaseProgress.None;

            onError();
            return ;
        }

        progress = PurchaseProgress.Calling;
        StartCoroutine(WaitTransactionLoop());
    }

    public IEnumerator WaitTransactionLoop()
    {
        // Registers the "TicketPurchase" object name and the callback method name.
        // PurchaseCallback is empty, so results are read by polling instead.
        AppStorePurchase.Install("TicketPurchase", "PurchaseCallback");

        // If the transaction cannot start, progress goes back to None before onError is called.
        if(!AppStorePurchase.StartTransaction (productID))
        {
            progress = PurchaseProgress.None;
            onError();
            yield break;
        }

        StartCoroutine( PurchasePolling() );

        yield return null;
    }

    public IEnumerator PurchasePolling()
    {
        // wait
        float waitPolling = 1.00f;
        string msg = string.Empty;

        while(true)
        {
            yield return new WaitForSeconds(waitPolling);

            // Leaves the loop if progress was reset elsewhere; the error path below then runs.
            if(progress == PurchaseProgress.None) break;

            msg = AppStorePurchase.PurchaseState();

            Debug.Log("polling msg = "+msg);

            // Matching is by substring in the order CANCELED, FAILED, PURCHASED, so a state
            // holding more than one keyword takes the first match.
            if (msg.IndexOf ("CANCELED") >= 0)
            {
                Debug.Log ("Android Purchase CANCELED");
                break;
            }
            else if (msg.IndexOf ("FAILED") >= 0)
            {
                Debug.Log ("Android Purchase FAILED");
                break;
            }
            else if (msg.IndexOf ("PURCHASED") >= 0)
            {
                string response = AppStorePurchase.PurchaseSignedData();

                Debug.Log ("Android Purchase PURCHASED : "+response);
                keyResponse = response;

                // Verification reports success or error by itself, so the yield break that follows
                // skips the error path below.
                yield return StartCoroutine( VerifyReceiptLoop() );

                yield break;
            }
        }

        // Reached after a cancel, a failure or an outside reset of progress.
        progress = PurchaseProgress.None;
        this.onError();
        yield return null;
    }

    public void PurchaseCallback(string param)
    {
    }

    private IEnumerator VerifyReceiptLoop()
    {
        Debug.Log("[Check Reciept Start]"+keyResponse);

        reciept = ScriptableObject.CreateInstance<AppStoreReciept>();
        reciept.SetReciept(keyResponse);

        bool isError = false;
        int retry = 0;
        // Up to five verification attempts. The fifth failure raises retry to 5, which is above 4,
        // so the loop ends after four 5-second waits.
        while(true)
        {
            yield return StartCoroutine( reciept.VerifyReciept() );

            if(!reciept.httpError && !reciept.parseError)
            {
                break;
            }else
            {
                Debug.Log("HTTP ERROR or PARSE ERROR");
                ++retry;

                if(retry > 4)
                {
                    errorMsg = "通信エラーです。";
                    Debug.Log("通信エラーです。");
                    isError = true;
                    break;
                }

                yield return new WaitForSeconds(WaitVerifyReceiptLoop);
            }
        }

        Debug.Log("[Check Reciept End]");

        // Any leftover failure picks its message from AppStorePurchase.GetError(): 3 gives the
        // cancellation text, and any other value gives the failure text.
        if(reciept.httpError || reciept.parseError || isError)
        {
            isError = true;

            if(AppStorePurchase.GetError() == 3)
            {
                errorMsg = "購入処理がキャンセルされました。";
            }else
            {
                errorMsg = "購入処理が失敗しました。";
            }
            //error message
            Debug.Log("購入処理が失敗しました。");
            Debug.Log("[Verify Error]");
        }
        else
        {
            isError = false;

            string productId = reciept.productID;

            //success
            Debug.Log("purchase success productID : "+productId);
            // onComplete runs while progress is still Calling and before the receipt object is
            // destroyed.
            this.onComplete();
        }

        // The receipt object was made with CreateInstance, so it is destroyed here on both the
        // success and error paths.
        Destroy(reciept);

        // progress is reset before onError, so the error handler sees None and can start a new
        // purchase.
        progress = PurchaseProgress.None;

        if(isError)
        {
            this.onError();
        }

        yield return null;
    }
}
