// Stand-in for com.unity3d.player.UnityPlayer, the app's Java ads bridge (an ad service: a plain
// stand-in, no network): a requested ad is loaded at once, and a shown one answers at once by
// UnitySendMessage to the GameObject "MyAdsManager", as the bridge does on Android.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly HashSet<int> loaded = new HashSet<int>();

        public static bool requestAds(int type)
        {
            Debug.Log("[UnityPlayer] ad " + type + " loaded");
            loaded.Add(type);
            return true;
        }

        public static bool isAdsAvailable(int type)
        {
            return loaded.Contains(type);
        }

        public static void showAds(int type)
        {
            if (loaded.Remove(type))
            {
                Debug.Log("[UnityPlayer] ad " + type + " shown");
                UnitySendMessage("MyAdsManager", "OnAdsCompleted", type.ToString());
            }
            else
            {
                UnitySendMessage("MyAdsManager", "OnAdsRejected", type.ToString());
            }
        }

        public static void hideAds(int type)
        {
            Debug.Log("[UnityPlayer] ad " + type + " hidden");
        }

        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(gameObjectName);
            if (target != null)
            {
                // Delivered at once inside the call; Unity's Java UnitySendMessage arrives later
                // on the main thread.
                target.SendMessage(methodName, message);
            }
        }
    }
}
