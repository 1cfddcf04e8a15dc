// Stand-in for the phone's payment SDK, a billing service: it answers unpaid.
// Only a test's own call may set paid.
using System;

public static class PaySdk
{
    public static bool paid;

    public static void Pay(string item, Action<bool> done) { done(paid); }
}
