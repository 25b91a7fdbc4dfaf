// Stands in for the in-app purchase plug-in's InAppPurchaseManager: the store never reports a payment.
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseManager : MonoBehaviour {
	private static InAppPurchaseManager _instance;
	public static InAppPurchaseManager instance{
		get{ return _instance; }
	}

	public List<string> productIds = new List<string>();

	void Awake(){
		_instance = this;
	}

	public void addProductId(string productId){
		productIds.Add(productId);
	}

	public void loadStore(){
	}

	// Prints the request; no purchase result ever comes back.
	public void buyProduct(string productId){
		EngineHost.Print("store: buy " + productId);
	}

	public void onRestore(){
		EngineHost.Print("store: restore");
	}
}
