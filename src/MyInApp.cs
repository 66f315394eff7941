/*
 * Store test screen that registers three product ids one second after it is enabled. It shows a
 * running log of purchase and restore results, and offers a buy button for the first product and a
 * restore button. Each callback appends a line to _data, which OnGUI draws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyInApp : MonoBehaviour
{
	
	/// <summary>
	/// Starts as null, which string concatenation treats as empty, so the first log line is
	/// appended without error.
	/// </summary>
	string _data;
	
    void Start ()
    {

    }
	
	void OnGUI()
	{
		GUI.Box(new Rect(20,20, 700, 400), "Logs:\n"+_data);
		// The buttons are placed from the raw screen height rather than a scaled canvas, so they
		// stay 150 pixels above the bottom edge.
		if(GUI.Button(new Rect(50, Screen.height-150, 300, 50), "Buy"))
		{
			KTInApp.SharedController().Purchase("com.fentefen.gravitydefied.100emer");

		}

		if(GUI.Button(new Rect(370, Screen.height-150, 300, 50), "Restore"))
		{
			KTInApp.SharedController().RestorePurchases();
		}
	}

	void OnEnable ()
	{
		StartCoroutine(SetupInAppIds());
	}
	
	IEnumerator SetupInAppIds ()
	{
		yield return new WaitForSeconds(1f);
		string[] inappIds = {"com.fentefen.gravitydefied.100emer", "com.fentefen.gravitydefied.220emer", "com.fentefen.gravitydefied.560emer"};
		string[] names = {"100emer", "220emer", "560emer"};
		// The ids and names match by position, and this registration must come before Purchase or
		// RestorePurchases can refer to these products.
		KTInApp.SharedController().InitializeInApps(inappIds, names, true , true);
		KTInApp.SharedController().KTPurchaseSuccessful += PurchaseSuccessful;
		KTInApp.SharedController().KTPurchaseFailed += PurchaseFailed;
		KTInApp.SharedController().KTRestorePurchaseSuccessful += RestoreSuccessful;
		KTInApp.SharedController().KTRestorePurchaseFailed += RestoreFailed;
		print("Inicialization");
	}

	/// <summary>
	/// The log only grows; nothing here clears it.
	/// </summary>
	void PurchaseSuccessful (string productId)
	{
		_data+="\nPurchase ProductId:"+productId.ToString();
	}

	void PurchaseFailed (string error)
	{
		_data+="\nPurchase Error:"+error.ToString();
		
	}

	void RestoreFailed (string error)
	{
		_data+="\nRestore Error:"+error.ToString();
	}

	void RestoreSuccessful (string productId)
	{
		print ("restore success of " + productId);
		_data+="\nRestore ProductId"+productId.ToString();
		
		
	}

}
