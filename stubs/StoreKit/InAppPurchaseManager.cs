// Stand-in for the iOS StoreKit plugin's InAppPurchaseManager: a store where nothing gets bought unless a test says so.
//
// Test hook: InAppPurchaseManager.Bought = true makes buyProduct report the product bought.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

public class InAppPurchaseManager : MonoBehaviour
{
	/// <summary>
	/// When true, buying a loaded product succeeds; otherwise every purchase fails.
	/// </summary>
	public static bool Bought;

	static InAppPurchaseManager s_Instance;

	readonly List<string> m_ProductIds = new List<string> ();
	bool m_Loaded;

	public static InAppPurchaseManager instance {
		get { return s_Instance; }
	}

	void Awake ()
	{
		s_Instance = this;
	}

	public void addProductId (string productId)
	{
		m_ProductIds.Add (productId);
	}

	public void loadStore ()
	{
		m_Loaded = true;
	}

	/// <summary>
	/// The store answers on the next frame with onProductBought(productId) or onTransactionFailed, sent to this object.
	/// </summary>
	public void buyProduct (string productId)
	{
		bool bought = Bought && m_Loaded && m_ProductIds.Contains (productId);
		Debug.Log ("StoreKit: buy " + productId + (bought ? " bought" : " failed"));
		Engine.Post (() => {
			if (!this) {
				return;
			}
			if (bought) {
				SendMessage ("onProductBought", productId);
			} else {
				SendMessage ("onTransactionFailed", SendMessageOptions.DontRequireReceiver);
			}
		});
	}

	/// <summary>
	/// Nothing was ever bought for real, so there is nothing to restore.
	/// </summary>
	public void onRestore ()
	{
	}
}
