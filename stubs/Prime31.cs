// Stand-in for the Prime31 Google billing plug-in (Prime31): there is no store here. Every
// purchase answers unpaid; only a test's own call may set testPays to let it pay.
namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;

        internal static void Answer(string sku)
        {
            if (GoogleIAB.testPays) purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
            else purchaseFailedEvent?.Invoke("Purchase not paid: " + sku, 1);
        }
    }

    public static class GoogleIAB
    {
        public static bool testPays;

        public static void purchaseProduct(string sku) => GoogleIABManager.Answer(sku);
    }
}
