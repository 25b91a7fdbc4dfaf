/*
 * Registers the game's store products with InAppPurchaseManager and starts the store load.
 * BuyIndex buys by slot number, and onProductBought maps a bought id back to its slot for
 * PayManager. The order of nProductIDs is therefore the shared numbering between purchase requests
 * and success handling, and reordering it changes which reward each purchase grants.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ProductTemplate
{
    public string id;
    public string title;
    public string description;
    public string price;
    public string localizedPrice;
}


public class InAppPurchase : MonoBehaviour
{
    static string[] nProductIDs;
    
    static InAppPurchase _instance;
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

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(this);
                
        // The manager sits on this same persistent object. Every id is added before loadStore is
        // called.
        gameObject.AddComponent<InAppPurchaseManager>();
        
        // Slot numbers 0 to 6 here are the indexes BuyIndex accepts and payScuccess_callback
        // receives.
        nProductIDs = new string[7];
        
        nProductIDs[0] = "com.evvarix.Parking3DLimoCN.RewindTime";
        nProductIDs[1] = "com.evvarix.Parking3DLimoCN.UnLockKids";
        nProductIDs[2] = "com.evvarix.Parking3DLimoCN.UnLockFun";
        nProductIDs[3] = "com.evvarix.Parking3DLimoCN.UnLockBaby";
        nProductIDs[4] = "com.evvarix.Parking3DLimoCN.UnLockAllLevels";
        nProductIDs[5] = "com.evvarix.Parking3DLimoCN.UnLockAll";
        nProductIDs[6] = "com.evvarix.Parking3DLimoCN.RemoveAds";
        
        for (int i = 0; i < nProductIDs.Length; i++)
        {
            InAppPurchaseManager.instance.addProductId(nProductIDs[i]);
        }
        
        InAppPurchaseManager.instance.loadStore();
    }

    
    public void BuyIndex(uint index)
    {
        // index is unsigned, so the only invalid input is 7 or above, which is ignored.
        if (index >= nProductIDs.Length)
            return;
        
        InAppPurchaseManager.instance.buyProduct(nProductIDs[index]);
    }
    
    public void OnRestore()
    {
        InAppPurchaseManager.instance.onRestore();
    }
    
    [DllImport("__Internal")]
    private static extern void _showMessage(string title, string message, string ok);
    
    private void onProductBought(string id)
    {
        string purchaseorderid = id;
        
        // A linear, case-sensitive search: the id in slot 4 calls payScuccess_callback(4). An
        // unknown id does nothing, and only the first match is used.
        for (int i = 0; i < nProductIDs.Length; i++)
        {
            if(nProductIDs[i].Equals(purchaseorderid))
            {
                PayManager.instance.payScuccess_callback(i);
                break;
            }
        }      
    }
    
    private static void onTransactionFailed()
    {
    }   
}
