// Stand-in for the app store's purchase and trial managers (outside service; a plain stand-in, see README).
using System.Collections.Generic;

namespace Stores
{
    public static class IAPInventoryManager
    {
        private static readonly HashSet<string> purchased = new HashSet<string>();

        // No product is bought here unless a test marks it.
        public static bool HasPurchasedProductWithID(string productId) => productId != null && purchased.Contains(productId);

        internal static void SetPurchased(string productId, bool purchased)
        {
            if (purchased) IAPInventoryManager.purchased.Add(productId);
            else IAPInventoryManager.purchased.Remove(productId);
        }
    }

    public static class IAPTrialManager
    {
        // There is no store here, so no trial is ever valid.
        public static bool IsTrialForProductStillValid(string productId) => false;
    }
}
