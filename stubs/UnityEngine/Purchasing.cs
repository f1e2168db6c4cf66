// Stand-in of Unity IAP (UnityEngine.Purchasing): the product and failure types the purchase callbacks take; there is no store, so nothing is ever paid.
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
}
