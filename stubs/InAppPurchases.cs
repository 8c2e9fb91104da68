// Stand-in for the in-app purchase layer and its listener interface. The billing answers unpaid:
// the listener hears PurchaseCanceled. Only a test's own call sets paysForTests, to reach the paid branch.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseCanceled(string id);
}

public class PELDERIXInAppPurchases
{
    public static bool paysForTests;

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        if (paysForTests)
        {
            Engine.Print("purchase paid");
            listener.PurchaseSuccessful(id);
        }
        else
        {
            Engine.Print("purchase not paid");
            listener.PurchaseCanceled(id);
        }
    }
}
