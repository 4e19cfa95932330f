// Stand-in for the Umeng analytics SDK and its JSON parser; parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace Umeng
{
    /// <summary>
    /// Every call here only prints through SdkLog, whereas the real Umeng SDK records the event for
    /// upload.
    /// </summary>
    public class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            SdkLog.Print("Umeng", "StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void Event(string eventId)
        {
            SdkLog.Print("Umeng", "Event", eventId);
        }

        public static void Event(string eventId, string label)
        {
            SdkLog.Print("Umeng", "Event", eventId, label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            SdkLog.Print("Umeng", "Event", eventId, attributes);
        }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            Paypal
        }

        public static void StartLevel(string level)
        {
            SdkLog.Print("Umeng", "GA.StartLevel", level);
        }

        public static void FailLevel(string level)
        {
            SdkLog.Print("Umeng", "GA.FailLevel", level);
        }

        public static void FinishLevel(string level)
        {
            SdkLog.Print("Umeng", "GA.FinishLevel", level);
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
            SdkLog.Print("Umeng", "GA.Pay", cash, source, coin);
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return new JSONNode(JsonDocument.Parse(text).RootElement);
        }
    }

    public class JSONNode
    {
        private readonly JsonElement _element;

        public JSONNode(JsonElement element)
        {
            _element = element;
        }

        public JSONNode this[string key] =>
            new JSONNode(_element.ValueKind == JsonValueKind.Object && _element.TryGetProperty(key, out JsonElement value) ? value : default);

        public static implicit operator string(JSONNode node)
        {
            switch (node._element.ValueKind)
            {
                case JsonValueKind.Undefined:
                    return null;
                case JsonValueKind.String:
                    return node._element.GetString();
                default:
                    return node._element.GetRawText();
            }
        }
    }
}
