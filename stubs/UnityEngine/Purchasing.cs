// Stand-in of Unity IAP (UnityEngine.Purchasing): the product and failure types the purchase callbacks take, and the
// codeless IAPButton. There is no store, so a purchase always fails with PurchasingUnavailable: nothing is ever paid,
// unless a test's own call sets storePays.
using UnityEngine.UI;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
		UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id) { this.id = id; }
		public string id { get; }
	}

	public class Product
	{
		public Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; }
	}

	// A click on the object's Button buys productId; the result goes, as the inspector wires it, to the
	// OnPurchaseComplete(Product) / OnPurchaseFailed(Product, PurchaseFailureReason) of the components beside it.
	[RequireComponent(typeof(Button))]
	public class IAPButton : MonoBehaviour
	{
		public string productId;

		// Set only by a test's own call.
		public static bool storePays;

		void Start() { GetComponent<Button>().onClick.AddListener(PurchaseProduct); }

		void PurchaseProduct()
		{
			var product = new Product(new ProductDefinition(productId));
			if (storePays) Send("OnPurchaseComplete", product);
			else Send("OnPurchaseFailed", product, PurchaseFailureReason.PurchasingUnavailable);
		}

		void Send(string method, params object[] args)
		{
			foreach (MonoBehaviour m in gameObject.GetComponents<MonoBehaviour>())
				m.GetType().GetMethod(method, System.Array.ConvertAll(args, a => a.GetType()))?.Invoke(m, args);
		}
	}
}
