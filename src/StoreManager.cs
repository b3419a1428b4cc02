/*
 * Credits gems after an in-app purchase by adding to the stored Gem balance according to the
 * product id. A null product is ignored, and an unrecognized id is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class StoreManager : MonoBehaviour
{
    public void OnPurchaseComplete(Product product)
    {
        if (product != null)
            switch (product.definition.id)
            {
                // Example: a stored balance of 100 becomes 1100.
                case "gem.1000":
                    PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + 1000);
                    break;
                case "gem.2000":
                    PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + 2000);
                    break;
                case "gem.5000":
                    PlayerPrefs.SetInt("Gem", PlayerPrefs.GetInt("Gem") + 5000);
                    break;
                default:
                    Debug.Log("Sorry,Product is undefined");
                    break;
            }
    }
}
