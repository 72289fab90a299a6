// Stand-in for the store's in-app billing service: no store is asked. It answers unpaid: a purchase
// fails as cancelled and a restore finds nothing owned, unless a test's own call sets answerPaid.
// The answer comes a second later (the store's dialog), as a message to the listener object.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreBilling
{
    // Only a test sets it; nothing in the example, a setting or an argument does.
    public static bool answerPaid;
    static readonly List<string> owned = new List<string>();

    internal static void Reset()
    {
        answerPaid = false;
        owned.Clear();
    }

    public static void purchaseProduct(string productId, string listener)
    {
        Console.WriteLine("StoreBilling: purchase of " + productId + " asked");
        if (!answerPaid)
        {
            Answer(listener, "PurchaseFailed", "cancelled");
            return;
        }
        owned.Add(productId);
        Answer(listener, "PurchaseSucceeded", productId);
    }

    public static void restorePurchases(string listener)
    {
        Console.WriteLine("StoreBilling: restore asked");
        if (owned.Count == 0) Answer(listener, "PurchaseFailed", "nothing owned");
        foreach (var productId in owned) Answer(listener, "PurchaseSucceeded", productId);
    }

    static void Answer(string listener, string message, string value) =>
        Engine.Later(1, () =>
        {
            Console.WriteLine("StoreBilling: " + message + " " + value);
            GameObject.Find(listener).BroadcastMessage(message, value);
        }, null);
}
