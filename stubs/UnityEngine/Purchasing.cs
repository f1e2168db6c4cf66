// Stand-in of Unity IAP (UnityEngine.Purchasing): product types only; there is no store, so nothing is ever paid.
namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
		UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; storeSpecificId = id; }
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
	}

	public class Product
	{
		public Product(ProductDefinition definition) { this.definition = definition; }
		public ProductDefinition definition { get; }
		public bool hasReceipt => false;
		public string receipt => null;
		public string transactionID => null;
	}
}
