// Stand-ins for the GameAnalytics SDK and Firebase Analytics: nothing is sent; each event that would
// be sent is printed.
using System;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source, Sink }

    public enum GAProgressionStatus { Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("Analytics: design " + eventName);
        }

        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Console.WriteLine($"Analytics: business {currency} {amount} {itemType} {itemId} {cartType}");
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Console.WriteLine($"Analytics: resource {flowType} {currency} {amount} {itemType} {itemId}");
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>
    /// Named in a using of MenuManager; nothing is called on it.
    /// </summary>
    public static class FirebaseAnalytics
    {
    }
}
