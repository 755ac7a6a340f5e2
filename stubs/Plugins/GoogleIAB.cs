// Stand-in for the store billing plug-in: set-up calls are logged, and a purchase is never paid (it is logged as not
// completed and nothing is granted).
using UnityEngine;

public static class GoogleIAB
{
    public static void init(string publicKey)
    {
        Debug.Log("[Billing] store billing set up");
    }

    public static void enableLogging(bool shouldEnable)
    {
    }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("[Billing] purchase of " + sku + " was not completed: there is no store here, nothing is paid");
    }
}
