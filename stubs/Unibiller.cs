// Stand-in for the Unibill billing plug-in (Unibiller, PurchasableItem, UnibillState): answers at once
// and unpaid — a purchase fails, a restore brings nothing — unless a test itself sets
// Unibiller.paidForTesting; then a purchase completes and a restore returns what was bought.
using System;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable CS0067 // onPurchaseCancelled: nobody cancels here, so it is never raised

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id;
	public string name;
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete, onPurchaseCancelled, onPurchaseFailed;
	public static event Action<bool> onTransactionsRestored;

	/// <summary>Set only by a test's own call; nothing in the game or the start sets it.</summary>
	public static bool paidForTesting;

	static readonly Dictionary<string, PurchasableItem> items = new Dictionary<string, PurchasableItem>();
	static readonly Dictionary<PurchasableItem, int> counts = new Dictionary<PurchasableItem, int>();

	public static void Initialise()
	{
		Debug.Log("[Unibiller] Initialise");
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		PurchasableItem item;
		if (!items.TryGetValue(id, out item)) items[id] = item = new PurchasableItem { Id = id, name = id };
		return item;
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int n;
		return counts.TryGetValue(item, out n) ? n : 0;
	}

	public static void initiatePurchase(PurchasableItem item)
	{
		Debug.Log("[Unibiller] initiatePurchase " + item.Id + (paidForTesting ? " (paid)" : " (unpaid)"));
		if (!paidForTesting)
		{
			if (onPurchaseFailed != null) onPurchaseFailed(item);
			return;
		}
		counts[item] = GetPurchaseCount(item) + 1;
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}

	public static void restoreTransactions()
	{
		Debug.Log("[Unibiller] restoreTransactions");
		foreach (PurchasableItem item in new List<PurchasableItem>(counts.Keys))
		{
			if (onPurchaseComplete != null) onPurchaseComplete(item);
		}
		if (onTransactionsRestored != null) onTransactionsRestored(true);
	}
}
