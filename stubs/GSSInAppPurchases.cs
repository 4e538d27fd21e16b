// Stand-in for the GSS in-app billing service, which can't be had here. It answers unpaid: every
// purchase fails, and there is nothing bought to restore.
namespace UnityEngine.Purchasing
{
    public interface IGSSInAppPurchases
    {
        void PurchaseSuccessful(string Id);
        void PurchaseFailed(string Id);
    }

    public class SKU
    {
        public string ID;
    }

    public class GSSInAppPurchases : MonoBehaviour
    {
        public SKU[] SKUS;
        public static void PurchaseItem(string id, IGSSInAppPurchases listener) => listener.PurchaseFailed(id);
        public static void restorePurchases(IGSSInAppPurchases listener) { }
    }
}
