// Stand-in for the KTInApp billing plugin (billing, not rebuilt): knows the ids it was given, answers every purchase unpaid and every restore with nothing bought, a frame later as a store's dialog does; test-only hook: KTInApp.MarkPaid(productId).
using System;
using System.Collections.Generic;
using UnityEngine;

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
			Answer(() => KTPurchaseFailed?.Invoke("Unknown product " + productId));
		}
		else if (!paid.Contains(productId))
		{
			Answer(() => KTPurchaseFailed?.Invoke("Payment not completed for " + productId));
		}
		else
		{
			Answer(() => KTPurchaseSuccessful?.Invoke(productId));
		}
	}

	public void RestorePurchases()
	{
		Answer(() => KTRestorePurchaseFailed?.Invoke("No purchases to restore"));
	}

	// The store answers on the next frame, after the caller has finished its own work.
	private static void Answer(Action answer)
	{
		new GameObject("KTInApp answer").AddComponent<StoreAnswer>().answer = answer;
	}

	private class StoreAnswer : MonoBehaviour
	{
		public Action answer;

		void Update()
		{
			answer();
			Destroy(gameObject);
		}
	}
}
