// Stands in for the GSS Android billing plugin: no purchase is ever paid here.
using System;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string SKU);
    }

    public static class AndroidInAppPurchases
    {
        public static void PurchaseItem(string sku, IinAppPurchaseEvents listener)
        {
            Console.WriteLine("purchase: " + sku + " not paid");
        }
    }
}
