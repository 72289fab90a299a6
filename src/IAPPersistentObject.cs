/*
 * Passes purchase and restore requests to the store billing service, naming its own object as the
 * one to answer, and relays each answer to the MainMenu object as a broadcast message.
 */
using UnityEngine;

[System.Serializable]
public class IAPPersistentObject : MonoBehaviour
{
    public virtual void TryToPurchaseProduct(string productId)
    {
        Debug.Log("################ IAP TryToPurchaseProduct() called: " + productId);
        StoreBilling.purchaseProduct(productId, gameObject.name);
    }

    public virtual void TryToRestorePurchases()
    {
        Debug.Log("################ IAP TryToRestorePurchases() called");
        StoreBilling.restorePurchases(gameObject.name);
    }

    // The store's answers
    public virtual void PurchaseSucceeded(string productId)
    {
        // Only the removeads product counts as a success; any other product id, such as one from a
        // restore, is reported to the menu like a failure.
        if (productId == "removeads")
            GameObject.Find("MainMenu").BroadcastMessage("DoPurchaseSuccessfulImplementation");
        else GameObject.Find("MainMenu").BroadcastMessage("DoThingsWhenIAPUnsuccessfulOrCancelled");
    }

    public virtual void PurchaseFailed(string reason)
    {
        GameObject.Find("MainMenu").BroadcastMessage("DoThingsWhenIAPUnsuccessfulOrCancelled");
    }
}
