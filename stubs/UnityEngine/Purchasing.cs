// Stand-in for Unity IAP's Product. There is no store here: nothing completes a purchase, as the
// billing side answers unpaid. Only a test's own call hands a Product to the game.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;

        public Product(string id) => definition = new ProductDefinition { id = id };
    }
}
