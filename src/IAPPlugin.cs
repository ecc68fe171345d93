/*
 * Wraps a Java in-app billing singleton on Android. Awake connects it with the public key and this
 * object's name as callback target, and Start registers the configured products, then requests
 * owned purchases. Static methods forward inventory, purchase, restore and debug calls, returning
 * early in the Windows and macOS editors. The Java side reports a completed purchase by calling
 * PurchaseSuccessfullEvent, which passes the SKU on to static subscribers such as GooglePlugin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IAPPlugin : MonoBehaviour {


    public 	string 			Base64Key				= string.Empty; 
	public 	List<string> 	skuList					= new List<string>();
	public 	List<PurchaseTypeEnum> purchaseType		= new List<PurchaseTypeEnum>();

    //Variables
    private AndroidJavaClass pluginClass;
	/// <summary>
	/// Static so the static forwarding methods can use it; it is set only in Awake on Android.
	/// </summary>
	private static AndroidJavaObject pluginObject;
	public	static bool isInitialized				= false;
	
	public enum PurchaseTypeEnum{
		Consumable=0,
		NonConsumable,
		None
	}

	public static event Action<string> onPurchaseSuccessfullEvent;

	void Awake(){
		if(Application.platform == RuntimePlatform.Android		){
			pluginClass = new AndroidJavaClass("com.google.inapp.AndroidInAppBilling");
			pluginObject = pluginClass.CallStatic<AndroidJavaObject> ("getInstance");
			pluginObject.Call ("SetUnityCallbackListener", transform.name);
			pluginObject.Call("initInApp",Base64Key);
			isDebugEnabled(false);
		}
	}


	/// <summary>
	/// Start runs after this object's Awake, so the Java object is set before products are added
	/// and purchases are restored.
	/// </summary>
	void Start () {
		AddProduct ();
		RestorePurchases ();
	}

    public void SetCallbackListener(string callbackName){
		pluginObject.Call("SetUnityCallbackListener",callbackName);
	}

	public  void AddProduct(){
		if (Application.platform == RuntimePlatform.OSXEditor		||
		    Application.platform == RuntimePlatform.WindowsEditor	){
			return;
		}
		// skuList and purchaseType are parallel lists: entry i of each describes one product, so
		// purchaseType needs at least as many entries as skuList. None entries are skipped; the
		// others are sent lowercased, so NonConsumable becomes "nonconsumable".
		for (int i = 0; i < skuList.Count; i++) {
			if(purchaseType[i] != PurchaseTypeEnum.None){
				if(purchaseType[i].ToString ().Trim () != string.Empty){
					pluginObject.Call ("AddProduct", skuList[i], purchaseType[i].ToString().ToLower());
				}
			}
		}		
	}
   
	//to get the list of the products purchased
	public  static void QueryInventory(){
		if (Application.platform == RuntimePlatform.OSXEditor		||
		    Application.platform == RuntimePlatform.WindowsEditor	){
			return;
		}
		pluginObject.Call("QueryInventory");
	}
    
	//to purchase the product 
	public  static void BuyProduct(string skuId){
		if (Application.platform == RuntimePlatform.OSXEditor		||
		    Application.platform == RuntimePlatform.WindowsEditor	){
			return;
		}
		pluginObject.Call("LaunchPurchase",skuId);
	}

	//to restore the purchase
	public  static void RestorePurchases () {
		if (Application.platform == RuntimePlatform.OSXEditor		||
		    Application.platform == RuntimePlatform.WindowsEditor	){
			return;
		}
		pluginObject.Call("getPurchases");
	}

	public static void isDebugEnabled(bool isEnabled){
		if (Application.platform == RuntimePlatform.OSXEditor		||
		    Application.platform == RuntimePlatform.WindowsEditor	){
			return;
		}
		pluginObject.Call("isDebugEnabled",isEnabled);
	}

	public void PurchaseSuccessfullEvent(string skuId){
		if(onPurchaseSuccessfullEvent != null){
			onPurchaseSuccessfullEvent (skuId);
		}
	}
}
