// Stand-in for the in-app billing service: answers unpaid; only a test's own call sets answerPaid.
public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public static class PELDERIXInAppPurchases
{
    internal static bool answerPaid;

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        if (answerPaid) listener.PurchaseSuccessful(id);
        else listener.PurchaseFailed(id);
    }
}
