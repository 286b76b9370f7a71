// Stands in for the phone platform's native plugin: analytics, the store rating page and in-app
// billing, none of which is rebuilt here. Each request prints one line. A purchase is answered
// the way the plugin answers an engine object: SendMessage("OnPlatformResponse", "type|id|status")
// to the GameObject named by the caller. Every purchase is answered "false" (unpaid) unless a test
// calls SetPurchasesPaidForTests(true).
using UnityEngine;

namespace NativeServices
{
    public static class NativePlatform
    {
        private static bool mPurchasesPaid = false;

        /// <summary>
        /// For tests only: makes every later purchase answer "true" (paid), or "false" again.
        /// </summary>
        public static void SetPurchasesPaidForTests(bool argPaid)
        {
            mPurchasesPaid = argPaid;
        }

        public static void TrackScreen(string argScreenName)
        {
            Debug.Log("[platform] analytics screen: " + argScreenName);
        }

        public static void TrackEvent(string argEventName)
        {
            Debug.Log("[platform] analytics event: " + argEventName);
        }

        public static void RateApplication()
        {
            Debug.Log("[platform] store rating request");
        }

        /// <summary>
        /// Answers at once. The request type is the caller's own tag, sent back as it came.
        /// </summary>
        public static void Purchase(string argReceiver, string argRequestType, string argProductId)
        {
            string lStatus = mPurchasesPaid ? "true" : "false";
            Debug.Log("[platform] purchase request: " + argProductId + ", answer: " + lStatus);
            GameObject.Find(argReceiver).SendMessage("OnPlatformResponse", argRequestType + "|" + argProductId + "|" + lStatus);
        }
    }
}
