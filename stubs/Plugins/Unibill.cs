// Stands in for the Unibill in-app billing plug-in: the catalogue (PurchasableItem) and Unibiller.
// There is no payment service here, so every purchase is answered unpaid: onPurchaseFailed with the
// reason, about a second later on the frame loop. Only a test's own call (CompletePurchaseForTest)
// raises onPurchaseCompleted; no setting, key or start option does.
using System;
using UnityEngine;

public class PurchasableItem
{
	public string Id { get; private set; }

	internal PurchasableItem(string id)
	{
		Id = id;
	}

	public override string ToString()
	{
		return Id;
	}
}

public static class Unibiller
{
	/// <summary>Why every purchase here fails.</summary>
	public const string UnpaidReason = "payment not completed: no billing service on this device";

	static readonly PurchasableItem[] items = {
		new PurchasableItem("coins.pack1"),
		new PurchasableItem("coins.pack2"),
		new PurchasableItem("coins.pack3"),
		new PurchasableItem("coins.pack4"),
		new PurchasableItem("coins.pack5"),
		new PurchasableItem("coins.pack6"),
		new PurchasableItem("coins.pack7"),
		new PurchasableItem("coins.pack8"),
		new PurchasableItem("theme.christmas"),
		new PurchasableItem("potions.big"),
		new PurchasableItem("potions.small"),
		new PurchasableItem("theme.pirate"),
	};

	public static event Action<PurchasableItem> onPurchaseCompleted;
	/// <summary>(item, reason)</summary>
	public static event Action<PurchasableItem, string> onPurchaseFailed;

	/// <summary>The catalogue: 8 coin packs, Christmas pack, big and small potion packs, pirate pack.</summary>
	public static PurchasableItem[] AllPurchasableItems { get { return items; } }

	/// <summary>Starts a purchase; the answer (always unpaid here) comes about a second later.</summary>
	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Debug.Log("Unibiller: purchase of " + item + " started");
		GameObject go = new GameObject("UnibillerPurchase");
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<UnibillerPurchase>().item = item;
	}

	internal static void Fail(PurchasableItem item, string reason)
	{
		Debug.Log("Unibiller: purchase of " + item + " failed: " + reason);
		if (onPurchaseFailed != null) onPurchaseFailed(item, reason);
	}

	/// <summary>FOR TESTS ONLY: completes a purchase of item as paid, raising onPurchaseCompleted.
	/// The game never calls it.</summary>
	public static void CompletePurchaseForTest(PurchasableItem item)
	{
		Debug.Log("Unibiller: purchase of " + item + " completed (test)");
		if (onPurchaseCompleted != null) onPurchaseCompleted(item);
	}
}

/// <summary>One pending purchase: after a second of frames it is answered unpaid and removed.</summary>
public class UnibillerPurchase : MonoBehaviour
{
	public PurchasableItem item;
	float waited;

	void Update()
	{
		waited += Time.deltaTime;
		if (waited < 1f) return;
		Destroy(gameObject);
		Unibiller.Fail(item, Unibiller.UnpaidReason);
	}
}
