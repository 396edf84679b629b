// Stand-in for the UMeng Unity analytics SDK (Umeng.Analytics), headless: events are only logged.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Umeng
{
    /// <summary>Headless stand-in: nothing is sent anywhere; each call is logged as one line.</summary>
    public static class Analytics
    {
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            StringBuilder line = new StringBuilder("Umeng.Analytics.Event(").Append(eventId);
            if (attributes != null)
            {
                foreach (KeyValuePair<string, string> pair in attributes)
                {
                    line.Append(", ").Append(pair.Key).Append('=').Append(pair.Value);
                }
            }
            Debug.Log(line.Append(')').ToString());
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Umeng.Analytics.StartWithAppKeyAndChannelId(" + appKey + ", " + channelId + ")");
        }
    }
}
