// Stand-in for the KTInApp billing plugin (billing, not rebuilt): knows the ids it was given, answers every purchase unpaid and every restore with nothing bought; test-only hook: KTInApp.MarkPaid(productId).
using System;
using System.Collections.Generic;

public class KTInApp
{
	private static KTInApp controller;
	private static readonly HashSet<string> paid = new HashSet<string>();

	private string[] productIds = new string[0];

	public event Action<string> KTPurchaseSuccessful;
	public event Action<string> KTPurchaseFailed;
#pragma warning disable CS0067 // a restore finds nothing bought, so this is never raised
	public event Action<string> KTRestorePurchaseSuccessful;
#pragma warning restore CS0067
	public event Action<string> KTRestorePurchaseFailed;

	public static KTInApp SharedController()
	{
		if (controller == null)
		{
			controller = new KTInApp();
		}
		return controller;
	}

	/// <summary>
	/// Test-only: the next purchases of productId are paid. Nothing in the game or the host calls this.
	/// </summary>
	public static void MarkPaid(string productId)
	{
		paid.Add(productId);
	}

	public void InitializeInApps(string[] ids, string[] names, bool option1, bool option2)
	{
		productIds = ids;
	}

	public void Purchase(string productId)
	{
		if (Array.IndexOf(productIds, productId) < 0)
		{
			KTPurchaseFailed?.Invoke("Unknown product " + productId);
		}
		else if (!paid.Contains(productId))
		{
			KTPurchaseFailed?.Invoke("Payment not completed for " + productId);
		}
		else
		{
			KTPurchaseSuccessful?.Invoke(productId);
		}
	}

	public void RestorePurchases()
	{
		KTRestorePurchaseFailed?.Invoke("No purchases to restore");
	}
}
