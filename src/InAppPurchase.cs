/*
 * Bridges a fixed list of six store product IDs to InAppPurchaseManager. Awake registers each ID
 * and then loads the store. BuyIndex turns a list position into a purchase request.
 * onProductBought maps a bought ID back to its position and reports that position to PayManager.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class InAppPurchase : MonoBehaviour {
    [DllImport("__Internal", EntryPoint = "_showMessage")]
    extern static private void _showMessage(String title, String message, String ok);

    static string[] nProductIDs;
    static InAppPurchase _instance = null;
    public static InAppPurchase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("InAppPurchase").AddComponent<InAppPurchase>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        // Lets an instance placed in a scene become the singleton, rather than the accessor
        // creating another one.
        _instance = this;
        DontDestroyOnLoad(this);

        this.gameObject.AddComponent<InAppPurchaseManager>();

        nProductIDs = new string[] 
        {
            "com.evvarix.SmashCar.GetGold0",
            "com.evvarix.SmashCar.GetGold1",
            "com.evvarix.SmashCar.GetGold2",
            "com.evvarix.SmashCar.GetGold3",
            "com.evvarix.SmashCar.GetGold4",
            "com.evvarix.SmashCar.GetGold5",
        };
        
        for (int i=0; i<nProductIDs.Length; i++)
        {
            InAppPurchaseManager.instance.addProductId(nProductIDs[i]);
        }
        InAppPurchaseManager.instance.loadStore();
       
    }
    public void BuyIndex(uint index)
    {
        // Valid positions run from 0 to 5 and anything larger is ignored; the unsigned type rules
        // out negatives.
        if (index >= nProductIDs.Length)
        {
            return;
        }
        InAppPurchaseManager.instance.buyProduct(nProductIDs[index]);
    }
	
	public void OnRestore()
	{
        InAppPurchaseManager.instance.onRestore();
    }
    
    void onProductBought(string id)
    {
        string strid = (string)id;
        for (int i = 0; i < nProductIDs.Length; i++)
        {
            if (nProductIDs[i].Equals(strid))
            {
                // The position is passed as a decimal string, so the third ID reports "2". An ID
                // that is not in the list reports nothing.
                PayManager.instance.payScuccess_callback(string.Empty + i);
                break;
            }
        }
    }
    
    static void onTransactionFailed()
    {
    }
}
