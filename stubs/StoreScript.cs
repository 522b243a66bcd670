// Stand-in for the in-app store's plug-in: a purchase request is printed and answered unpaid, so
// OnSuccessfullPurchase_Event is raised only by a test's own call of the store's callback.
using System;
using UnityEngine;

public class StoreScript : MonoBehaviour {
	public event Action<string> OnSuccessfullPurchase_Event;
	public void PurchaseProduct (string productId) => Console.WriteLine ("StoreScript: purchase " + productId + " asked; unpaid");
	public void onPurchaseSucceeded (string productId) => OnSuccessfullPurchase_Event?.Invoke (productId);
}
