// Stand-in for the store's billing (the app store's in-app purchase): a plain stand-in, no store is reached.
// It answers unpaid; only a test's own call to SetPaid makes it answer paid.
using UnityEngine;

public static class Billing
{
    static bool _paid;
    public static string asked;

    static Billing()
    {
        EngineLoop.ResetHooks += () =>
        {
            _paid = false;
            asked = null;
        };
    }

    public static void SetPaid(bool paid)
    {
        _paid = paid;
    }

    public static bool Buy(string productId)
    {
        asked = productId;
        return _paid;
    }
}
