/*
 * Buys the coin product through InAppPurchaseInGame's static API and grants 10000 coins when its
 * success event fires. A purchase first checks for a working connection, then initializes the
 * store if needed and waits until it is ready before calling BuyLicense.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
public class BuyApp : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Inititial();
    }

    void Inititial()
    {
        InAppPurchaseInGame.IAPOnPurchaseFailed += OnPurchaseFail;
        InAppPurchaseInGame.IAPOnPurchaseSuccess += OnPurchaseSuccess;
    }

    // The events are static, so each visit's handlers must go with its shop.
    void OnDestroy()
    {
        InAppPurchaseInGame.IAPOnPurchaseFailed -= OnPurchaseFail;
        InAppPurchaseInGame.IAPOnPurchaseSuccess -= OnPurchaseSuccess;
    }


    #region BuyApp

    //Mua app
    public void BuyAppInGame()
    {
        StartCoroutine(CheckInternet());
    }

    /// <summary>
    /// Only a reply with no network or HTTP error goes on to the purchase; otherwise the coroutine
    /// ends with nothing further done.
    /// </summary>
    IEnumerator CheckInternet()
    {
        UnityWebRequest www = UnityWebRequest.Get("https://www.google.com.vn/");
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {

        }
        else
        {
            
            StartCoroutine(BuyAppOnline());
        }
    }


    public IEnumerator BuyAppOnline()
    {
        if (InAppPurchaseInGame.IsInitialized() == false)
        {
            InAppPurchaseInGame.InitIAP();
            // WaitUntil polls IsInitialized each frame, so BuyLicense is not called before
            // OnInitialized has stored the controller.
            yield return new WaitUntil(InAppPurchaseInGame.IsInitialized);
        }

        InAppPurchaseInGame.BuyLicense();
    }

    

    //mua that bai
    void OnPurchaseFail()
    {
       
    }


    //mua thanh cong
    void OnPurchaseSuccess()
    {
        Database.instance.SetCoin(10000);
    }

    #endregion
}
