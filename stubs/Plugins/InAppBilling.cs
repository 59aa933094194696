// Stand-in for the in-app billing service: nobody pays here, so a purchase is cancelled (success false) unless a
// test's own SucceedNextPurchase() call came just before; products bought that way are owned for this run.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class InAppBilling
{
	static readonly List<string> owned = new List<string>();
	static bool succeedNext;

	public static void Purchase(string productId, Action<string, bool> onResult)
	{
		bool ok = succeedNext;
		succeedNext = false;
		if (ok && !owned.Contains(productId)) owned.Add(productId);
		Debug.Log("InAppBilling purchase " + productId + (ok ? ": bought" : ": cancelled"));
		if (onResult != null) onResult(productId, ok);
	}

	public static void RestorePurchases(Action<string[]> onRestored)
	{
		if (onRestored != null) onRestored(owned.ToArray());
	}

	public static void SucceedNextPurchase() { succeedNext = true; }
}
